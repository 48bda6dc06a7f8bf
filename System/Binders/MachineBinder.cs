using BelveNex.Plugins.SystemPlugin.Actions;

namespace BelveNex.Plugins.SystemPlugin.Binders
{
    /// <summary>
    /// The computer a step acts on: this one (the default) or a remote one with its account. The
    /// machine, domain, user and password belong to a remote scope only and are saved only for it.
    /// </summary>
    public abstract class MachineBinder : ActivityBinder
    {
        #region fields

        private MachineScopes mMachineScopes;
        private string mMachineName;
        private string mDomainName;
        private string mUsername;
        private string mPassword;

        #endregion

        #region constructors

        protected MachineBinder(AmlParam parameters)
        {
            mMachineScopes = parameters.GetEnum<MachineScopes>("MACHINESCOPE", true);
            mMachineName = parameters.GetString("MACHINENAME");
            mDomainName = parameters.GetString("DOMAINNAME");
            mUsername = parameters.GetString("USERNAME");
            mPassword = parameters.GetString("PASSWORD");
        }

        #endregion

        #region properties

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

        /// <summary>Writes the scope, and the remote account for a remote scope.</summary>
        protected void SaveMachine(AmlParam parameters)
        {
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
