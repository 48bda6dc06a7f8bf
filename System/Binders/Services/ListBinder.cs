/*
 * Binds a service list step: the dataset that receives the list and whether device drivers are
 * included. Both are read in the constructor and written by Save after the base service settings.
 */
namespace BelveNex.Plugins.SystemPlugin.Binders.Services
{
    /// <summary>
    /// Lists the services, and the device drivers when asked, into a dataset.
    /// </summary>
    public class ListBinder : ServiceBinder
    {
        /// <summary>
        /// Name of the dataset that receives the list, stored as DATASET.
        /// </summary>
        string mDataset;
        bool mListDevices;

        public ListBinder(AmlParam parameters)
            : base(parameters)
        {
            mDataset = parameters.GetString("DATASET");
            mListDevices = parameters.GetBoolean("LISTDEVICES");
        }

        public string Dataset
        {
            get { return mDataset; }
            set { SetProperty(ref mDataset, value); }
        }

        public bool ListDevices
        {
            get { return mListDevices; }
            set { SetProperty(ref mListDevices, value); }
        }

        public override void Save(AmlParam parameters, object pane)
        {
            base.Save(parameters, pane);
            parameters.Set("DATASET", Dataset, false);
            // LISTDEVICES is written on every save, whether it is true or false.
            parameters.Set("LISTDEVICES", ListDevices);
        }
    }
}
