namespace BelveNex.Plugins.SystemPlugin.Binders.Printer
{
    /// <summary>
    /// Loads and saves a Get step: where the printers go and which computer's printers they are.
    /// The machine, domain, user and password belong to a remote scope only and are saved only for it.
    /// </summary>
    public class GetBinder : MachineBinder
    {
        #region fields

        private string mVariable;
        private string mDataset;

        #endregion

        #region constructors

        public GetBinder(AmlParam parameters)
            : base(parameters)
        {
            mVariable = parameters.GetString("VARIABLE");
            mDataset = parameters.GetString("DATASET");
        }

        #endregion

        #region properties

        /// <summary>The variable that receives the printers.</summary>
        public string Variable
        {
            get { return mVariable; }
            set { SetProperty(ref mVariable, value); }
        }

        /// <summary>The dataset that receives the printers.</summary>
        public string Dataset
        {
            get { return mDataset; }
            set { SetProperty(ref mDataset, value); }
        }

        #endregion

        #region methods

        public override void Save(AmlParam parameters, object pane)
        {
            parameters.Set("VARIABLE", Variable);
            parameters.Set("DATASET", Dataset, false);
            SaveMachine(parameters);
        }

        #endregion
    }
}
