using System.Collections.ObjectModel;

namespace BelveNex.Plugins.SystemPlugin.Binders.WMI
{
    /// <summary>
    /// Loads and saves a WMI query step: the namespace, the WQL query, the dataset that receives the
    /// results and the computer it runs on. The machine, domain, user and password belong to a
    /// remote scope only and are saved only for it.
    /// </summary>
    public class WMIQueryBinder : MachineBinder
    {
        #region fields

        /// <summary>The namespace of a step that names none; most classes live there.</summary>
        public const string DefaultNamespace = @"root\cimv2";

        private string mNamespace;
        private ObservableCollection<string> mNamespaces;
        private string mQuery;
        private string mDataset;

        #endregion

        #region constructors

        public WMIQueryBinder(AmlParam parameters)
            : base(parameters)
        {
            mNamespace = parameters.Has("NAMESPACE") ? parameters.GetString("NAMESPACE") : DefaultNamespace;
            mNamespaces = new ObservableCollection<string>();
            mQuery = parameters.GetString("QUERY");
            mDataset = parameters.GetString("DATASET");
        }

        #endregion

        #region properties

        /// <summary>The WMI namespace the query runs in, e.g. root\cimv2.</summary>
        public string Namespace
        {
            get { return mNamespace; }
            set { SetProperty(ref mNamespace, value); }
        }

        /// <summary>The namespaces the query builder found, offered by the namespace combo. Not saved.</summary>
        public ObservableCollection<string> Namespaces
        {
            get { return mNamespaces; }
            set { SetProperty(ref mNamespaces, value); }
        }

        /// <summary>The WQL query.</summary>
        public string Query
        {
            get { return mQuery; }
            set { SetProperty(ref mQuery, value); }
        }

        /// <summary>The dataset that receives the results.</summary>
        public string Dataset
        {
            get { return mDataset; }
            set { SetProperty(ref mDataset, value); }
        }

        #endregion

        #region methods

        public override void Save(AmlParam parameters, object pane)
        {
            parameters.Set("NAMESPACE", Namespace);
            parameters.Set("QUERY", Query);
            parameters.Set("DATASET", Dataset);
            SaveMachine(parameters);
        }

        #endregion
    }
}
