using BelveNex.Plugins.SystemPlugin.Actions;

namespace BelveNex.Plugins.SystemPlugin.Binders.Printer
{
    /// <summary>
    /// Loads and saves a Get step: where the printers go and which computer's printers they are.
    /// The machine, domain, user and password belong to a remote scope only and are saved only for it.
    /// </summary>
    public class GetBinder : ActivityBinder
    {
        #region fields

        private string mVariable;
        private string mDataset;
        private MachineScopes mMachineScopes;
        private string mMachineName;
        private string mDomainName;
        private string mUsername;
        private string mPassword;

        #endregion

        #region constructors

        public GetBinder(AmlParam parameters)
        {
            mVariable = parameters.GetString("VARIABLE");
            mDataset = parameters.GetString("DATASET");
            mMachineScopes = parameters.GetEnum<MachineScopes>("MACHINESCOPE", true);
            mMachineName = parameters.GetString("MACHINENAME");
            mDomainName = parameters.GetString("DOMAINNAME");
            mUsername = parameters.GetString("USERNAME");
            mPassword = parameters.GetString("PASSWORD");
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
            parameters.Set("VARIABLE", Variable);
            parameters.Set("DATASET", Dataset, false);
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
