namespace BelveNex.Plugins.SystemPlugin.Binders.Processes
{
    /// <summary>
    /// The binder of the steps that test a process's state: if a process is running, and wait
    /// for a process.
    /// </summary>
    public class ProcessStateBinder : ProcessSearchBinder
    {
        bool mPopulateDataset;
        string mDataset;

        public ProcessStateBinder(AmlParam parameters)
            : base(parameters)
        {
            mPopulateDataset = parameters.GetBoolean("POPULATEDATASET");
            mDataset = parameters.GetString("DATASET");
        }

        public bool PopulateDataset
        {
            get { return mPopulateDataset; }
            set { SetProperty(ref mPopulateDataset, value); }
        }

        public string Dataset
        {
            get { return mDataset; }
            set { SetProperty(ref mDataset, value); }
        }

        /// <summary>The dataset is written only when it is to be filled.</summary>
        public override void Save(AmlParam parameters, object pane)
        {
            base.Save(parameters, pane);
            parameters.Set("POPULATEDATASET", PopulateDataset);
            if (PopulateDataset)
                parameters.Set("DATASET", Dataset, false);
        }
    }
}
