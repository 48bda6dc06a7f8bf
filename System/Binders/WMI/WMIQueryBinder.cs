using System.Collections.ObjectModel;
using BelveNex.Plugins.SystemPlugin.Actions;

namespace BelveNex.Plugins.SystemPlugin.Binders.WMI
{
    /// <summary>
    /// Loads and saves a WMI query step: the namespace, the WQL query, the dataset that receives the
    /// results and the computer it runs on. The machine, domain, user and password belong to a
    /// remote scope only and are saved only for it.
    /// </summary>
    public class WMIQueryBinder : ActivityBinder
    {
        #region fields

        /// <summary>The namespace of a step that names none; most classes live there.</summary>
        public const string DefaultNamespace = @"root\cimv2";

        private string mNamespace;
        private ObservableCollection<string> mNamespaces;
        private string mQuery;
        private string mDataset;
        private MachineScopes mMachineScopes;
        private string mMachineName;
        private string mDomainName;
        private string mUsername;
        private string mPassword;

        #endregion

        #region constructors

        public WMIQueryBinder(AmlParam parameters)
        {
            mNamespace = parameters.Has("NAMESPACE") ? parameters.GetString("NAMESPACE") : DefaultNamespace;
            mNamespaces = new ObservableCollection<string>();
            mQuery = parameters.GetString("QUERY");
            mDataset = parameters.GetString("DATASET");
            mMachineScopes = parameters.GetEnum<MachineScopes>("MACHINESCOPE", true);
            mMachineName = parameters.GetString("MACHINENAME");
            mDomainName = parameters.GetString("DOMAINNAME");
            mUsername = parameters.GetString("USERNAME");
            mPassword = parameters.GetString("PASSWORD");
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

        /// <summary>This computer (the default) or a remote one.</summary>
        public MachineScopes MachineScopes
        {
            get { return mMachineScopes; }
            set
            {
                if (mMachineScopes == value)
                    return;
                mMachineScopes = value;
                OnPropertyChanged();
                OnPropertyChanged("IsLocal");
                OnPropertyChanged("IsRemote");
            }
        }

        /// <summary>The local radio button; checking it chooses this computer.</summary>
        public bool IsLocal
        {
            get { return MachineScopes == MachineScopes.Local; }
            set { if (value) MachineScopes = MachineScopes.Local; }
        }

        /// <summary>The remote radio button; checking it chooses a remote computer.</summary>
        public bool IsRemote
        {
            get { return MachineScopes == MachineScopes.Remote; }
            set { if (value) MachineScopes = MachineScopes.Remote; }
        }

        public string MachineName
        {
            get { return mMachineName; }
            set { SetProperty(ref mMachineName, value); }
        }

        public string DomainName
        {
            get { return mDomainName; }
            set { SetProperty(ref mDomainName, value); }
        }

        public string Username
        {
            get { return mUsername; }
            set { SetProperty(ref mUsername, value); }
        }

        /// <summary>Copied by the editor to and from its password box, so never null.</summary>
        public string Password
        {
            get { return mPassword; }
            set { SetProperty(ref mPassword, value ?? string.Empty); }
        }

        #endregion

        #region methods

        public override void Save(AmlParam parameters, object pane)
        {
            parameters.Set("NAMESPACE", Namespace);
            parameters.Set("QUERY", Query);
            parameters.Set("DATASET", Dataset);
            parameters.Set("MACHINESCOPE", MachineScopes);
            if (MachineScopes == MachineScopes.Remote)
            {
                parameters.Set("MACHINENAME", MachineName);
                parameters.Set("DOMAINNAME", DomainName);
                parameters.Set("USERNAME", Username);
                parameters.Set("PASSWORD", Password);
            }
        }

        #endregion
    }
}
