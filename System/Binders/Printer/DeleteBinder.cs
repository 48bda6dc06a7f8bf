namespace BelveNex.Plugins.SystemPlugin.Binders.Printer
{
    /// <summary>
    /// Loads and saves the printer a Delete step removes.
    /// </summary>
    public class DeleteBinder : ActivityBinder
    {
        #region fields

        private string mPrinterName;

        #endregion

        #region constructors

        public DeleteBinder(AmlParam parameters)
        {
            mPrinterName = parameters.GetString("PRINTERNAME");
        }

        #endregion

        #region properties

        /// <summary>The printer to delete, picked from the installed ones or typed in.</summary>
        public string PrinterName
        {
            get { return mPrinterName; }
            set { SetProperty(ref mPrinterName, value); }
        }

        #endregion

        #region methods

        public override void Save(AmlParam parameters, object pane)
        {
            parameters.Set("PRINTERNAME", PrinterName);
        }

        #endregion
    }
}
