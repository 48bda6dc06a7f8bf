using System.Collections.Generic;
using BelveNex.Plugins.SystemPlugin.ServiceManagers;

namespace BelveNex.Plugins.SystemPlugin.Binders.Services
{
    /// <summary>
    /// A service binder whose step acts on one named service, chosen from the list of the
    /// target computer's services.
    /// </summary>
    public abstract class ServiceControlBinder : ServiceBinder
    {
        #region Fields

        string mServiceName;
        bool mShowDevices;
        List<string> mServices;

        #endregion

        protected ServiceControlBinder(AmlParam parameters)
            : base(parameters)
        {
            mServiceName = parameters.GetString("SERVICENAME");
            mShowDevices = parameters.GetBoolean("SHOWDEVICES");
        }

        #region Properties

        public string ServiceName
        {
            get { return mServiceName; }
            set { SetProperty(ref mServiceName, value); }
        }

        /// <summary>The service list holds the device drivers too.</summary>
        public bool ShowDevices
        {
            get { return mShowDevices; }
            set { SetProperty(ref mShowDevices, value); }
        }

        /// <summary>The service-name combo's list, filled by RebuildServiceList.</summary>
        public List<string> Services
        {
            get { return mServices; }
            set { SetProperty(ref mServices, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Lists the services of this computer or, when remote, of the machine with the account
        /// now held.
        /// </summary>
        public void RebuildServiceList()
        {
            using (SystemManager manager = UseRemote
                ? (SystemManager)new RemoteManager(RemoteMachine, RemoteDomain, RemoteUsername, RemotePassword)
                : new LocalManager())
            {
                manager.Connect();
                Services = manager.FindAllServices(ShowDevices);
            }
        }

        public override void Save(AmlParam parameters, object pane)
        {
            base.Save(parameters, pane);
            parameters.Set("SERVICENAME", ServiceName, false);
            parameters.Set("SHOWDEVICES", ShowDevices);
        }

        #endregion
    }
}
