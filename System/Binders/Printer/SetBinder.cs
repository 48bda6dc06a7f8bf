namespace BelveNex.Plugins.SystemPlugin.Binders.Printer
{
    /// <summary>
    /// Loads and saves the printer a Set step makes the default one.
    /// </summary>
    public class SetBinder : ActivityBinder
    {
        #region fields

        private string mPrinterName;

        #endregion

        #region constructors

        public SetBinder(AmlParam parameters)
        {
            mPrinterName = parameters.GetString("PRINTERNAME");
        }

        #endregion

        #region properties

        /// <summary>The printer to make the default one.</summary>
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
