namespace BelveNex.Plugins.SystemPlugin.Binders.Services
{
    /// <summary>
    /// The base of the service binders: this computer or another one, and the account that
    /// connects to it. The password box is not bound; the editors copy it into RemotePassword.
    /// </summary>
    public abstract class ServiceBinder : ActivityBinder
    {
        #region Fields

        bool mUseRemote;
        string mRemoteMachine;
        string mRemoteUsername;
        string mRemoteDomain;
        string mRemotePassword;

        #endregion

        protected ServiceBinder(AmlParam parameters)
        {
            mUseRemote = parameters.GetBoolean("REMOTE");
            mRemoteMachine = parameters.GetString("MACHINENAME");
            mRemoteUsername = parameters.GetString("USERNAME");
            mRemoteDomain = parameters.GetString("DOMAIN");
            mRemotePassword = parameters.GetString("PASSWORD");
        }

        #region Properties

        /// <summary>rbRemote: the step acts on another computer.</summary>
        public bool UseRemote
        {
            get { return mUseRemote; }
            set
            {
                SetProperty(ref mUseRemote, value);
                OnPropertyChanged("IsLocal");
            }
        }

        /// <summary>rbLocal: checking it chooses this computer; the group unchecking it leaves the choice to rbRemote.</summary>
        public bool IsLocal
        {
            get { return !mUseRemote; }
            set { if (value) UseRemote = false; }
        }

        public string RemoteMachine
        {
            get { return mRemoteMachine; }
            set { SetProperty(ref mRemoteMachine, value); }
        }

        public string RemoteUsername
        {
            get { return mRemoteUsername; }
            set { SetProperty(ref mRemoteUsername, value); }
        }

        public string RemoteDomain
        {
            get { return mRemoteDomain; }
            set { SetProperty(ref mRemoteDomain, value); }
        }

        public string RemotePassword
        {
            get { return mRemotePassword; }
            set { SetProperty(ref mRemotePassword, value); }
        }

        #endregion

        /// <summary>The account is written only for another computer.</summary>
        public override void Save(AmlParam parameters, object pane)
        {
            parameters.Set("REMOTE", UseRemote);
            if (UseRemote)
            {
                parameters.Set("MACHINENAME", RemoteMachine, false);
                parameters.Set("USERNAME", RemoteUsername, false);
                parameters.Set("DOMAIN", RemoteDomain, false);
                parameters.Set("PASSWORD", RemotePassword, false);
            }
        }
    }
}
