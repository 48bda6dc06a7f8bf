/*
 * Holds the dataset that receives the process information and whether WMI is used to read it.
 * These sit on top of the settings that ProcessSearchBinder loads and saves.
 */
namespace BelveNex.Plugins.SystemPlugin.Binders.Processes
{
    /// <summary>
    /// Reads the information of one process or of all of them into a dataset.
    /// </summary>
    public class GetInfoBinder : ProcessSearchBinder
    {
        string mDataset;
        bool mUseWmi;

        public GetInfoBinder(AmlParam parameters)
            : base(parameters)
        {
            mDataset = parameters.GetString("DATASET");
            mUseWmi = parameters.GetBoolean("USEWMI");
        }

        public string Dataset
        {
            get { return mDataset; }
            set { SetProperty(ref mDataset, value); }
        }

        public bool UseWmi
        {
            get { return mUseWmi; }
            set { SetProperty(ref mUseWmi, value); }
        }

        public override void Save(AmlParam parameters, object pane)
        {
            // The base keys are written first, and DATASET and USEWMI follow on every save.
            base.Save(parameters, pane);
            parameters.Set("DATASET", Dataset, false);
            parameters.Set("USEWMI", UseWmi);
        }
    }
}
