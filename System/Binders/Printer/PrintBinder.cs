using BelveNex.Plugins.SystemPlugin.Printer;

namespace BelveNex.Plugins.SystemPlugin.Binders.Printer
{
    /// <summary>
    /// Loads and saves a Print step: a document file or a URL, printed on the default printer or on
    /// a named one. The file is saved only for a document, the URL only for a URL and the printer
    /// name only for a named printer.
    /// </summary>
    public class PrintBinder : ActivityBinder
    {
        #region fields

        private PrinterType mPrinterType;
        private string mFileName;
        private string mUrl;
        private PrintOnType mPrintOnType;
        private string mPrinterName;
        private string mCopies;

        #endregion

        #region constructors

        public PrintBinder(AmlParam parameters)
        {
            mPrinterType = parameters.GetEnum<PrinterType>("PRINTERTYPE", true);
            mFileName = parameters.GetString("FILENAME");
            mUrl = parameters.GetString("URL");
            mPrintOnType = parameters.GetEnum<PrintOnType>("PRINTONTYPE", true);
            mPrinterName = parameters.GetString("PRINTERNAME");
            mCopies = parameters.GetString("COPIES");
        }

        #endregion

        #region properties

        /// <summary>A document (the default) or a URL.</summary>
        public PrinterType PrinterType
        {
            get { return mPrinterType; }
            set
            {
                if (mPrinterType == value)
                    return;
                mPrinterType = value;
                OnPropertyChanged();
                OnPropertyChanged("IsDocument");
                OnPropertyChanged("IsUrl");
            }
        }

        /// <summary>The document radio button.</summary>
        public bool IsDocument
        {
            get { return PrinterType == PrinterType.Document; }
            set { if (value) PrinterType = PrinterType.Document; }
        }

        /// <summary>The URL radio button.</summary>
        public bool IsUrl
        {
            get { return PrinterType == PrinterType.Url; }
            set { if (value) PrinterType = PrinterType.Url; }
        }

        public string FileName
        {
            get { return mFileName; }
            set { SetProperty(ref mFileName, value); }
        }

        public string Url
        {
            get { return mUrl; }
            set { SetProperty(ref mUrl, value); }
        }

        /// <summary>The default printer (the default) or the printer named by PrinterName.</summary>
        public PrintOnType PrintOnType
        {
            get { return mPrintOnType; }
            set { SetProperty(ref mPrintOnType, value); }
        }

        public string PrinterName
        {
            get { return mPrinterName; }
            set { SetProperty(ref mPrinterName, value); }
        }

        /// <summary>The number of copies, as typed.</summary>
        public string Copies
        {
            get { return mCopies; }
            set { SetProperty(ref mCopies, value); }
        }

        #endregion

        #region methods

        public override void Save(AmlParam parameters, object pane)
        {
            parameters.Set("PRINTERTYPE", PrinterType);
            if (PrinterType == PrinterType.Document)
                parameters.Set("FILENAME", FileName);
            else
                parameters.Set("URL", Url);
            parameters.Set("PRINTONTYPE", PrintOnType);
            if (PrintOnType == PrintOnType.Specify)
                parameters.Set("PRINTERNAME", PrinterName);
            parameters.Set("COPIES", Copies);
        }

        #endregion
    }
}
