using BelveNex.Plugins.SystemPlugin.Actions.Processes;

namespace BelveNex.Plugins.SystemPlugin.Binders.Processes
{
    /// <summary>
    /// The base of the process binders: the computer a step acts on and, for another computer,
    /// the account it connects with. The password box is not bound; the editors copy it into
    /// RemotePassword.
    /// </summary>
    public abstract class ProcessBinder : ActivityBinder
    {
        #region Fields

        ProcessLocality mLocality;
        string mRemoteMachine;
        string mRemoteDomain;
        string mRemoteUsername;
        string mRemotePassword;

        #endregion

        protected ProcessBinder(AmlParam parameters)
        {
            mLocality = parameters.GetEnum<ProcessLocality>("LOCALITY", true);
            mRemoteMachine = parameters.GetString("MACHINENAME");
            mRemoteDomain = parameters.GetString("DOMAIN");
            mRemoteUsername = parameters.GetString("USERNAME");
            mRemotePassword = parameters.GetString("PASSWORD");
        }

        #region Properties

        public ProcessLocality Locality
        {
            get { return mLocality; }
            set
            {
                SetProperty(ref mLocality, value);
                OnPropertyChanged("IsLocal");
                OnPropertyChanged("IsRemote");
            }
        }

        /// <summary>rbLocal: a radio button that is checked sets the locality; one unchecked leaves it to the other.</summary>
        public bool IsLocal
        {
            get { return mLocality == ProcessLocality.Local; }
            set { if (value) Locality = ProcessLocality.Local; }
        }

        /// <summary>rbRemote.</summary>
        public bool IsRemote
        {
            get { return mLocality == ProcessLocality.Remote; }
            set { if (value) Locality = ProcessLocality.Remote; }
        }

        public string RemoteMachine
        {
            get { return mRemoteMachine; }
            set { SetProperty(ref mRemoteMachine, value); }
        }

        public string RemoteDomain
        {
            get { return mRemoteDomain; }
            set { SetProperty(ref mRemoteDomain, value); }
        }

        public string RemoteUsername
        {
            get { return mRemoteUsername; }
            set { SetProperty(ref mRemoteUsername, value); }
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
            parameters.Set("LOCALITY", Locality);
            if (Locality == ProcessLocality.Remote)
            {
                parameters.Set("MACHINENAME", RemoteMachine, false);
                parameters.Set("DOMAIN", RemoteDomain, false);
                parameters.Set("USERNAME", RemoteUsername, false);
                parameters.Set("PASSWORD", RemotePassword, false);
            }
        }
    }
}
