/*
 * Binds the settings of a service install step on top of ServiceBinder. The constructor reads each
 * setting from its own key. Save calls the base first and then writes every setting back, so the
 * three enum choices are stored explicitly even when they came from defaults.
 */
using System.ServiceProcess;
using BelveNex.Plugins.SystemPlugin.Actions.Services;

namespace BelveNex.Plugins.SystemPlugin.Binders.Services
{
    /// <summary>
    /// Installs a service: its program, name, account, type, start mode and error control.
    /// The service password box is not bound; the editor copies it into ServicePassword.
    /// </summary>
    public class InstallBinder : ServiceBinder
    {
        #region Fields

        /// <summary>
        /// The service's program, stored as SERVICEPATH.
        /// </summary>
        string mServicePath;
        string mDisplayName;
        string mServiceUsername;
        /// <summary>
        /// Written by Save under SERVICEPASSWORD, in the same way as the account name.
        /// </summary>
        string mServicePassword;
        ServiceErrorControl mErrorControl;
        ServiceType mServiceType;
        ServiceStartMode mStartMode;
        bool mInteractive;

        #endregion

        /// <summary>A new step installs an own-process service that starts automatically, with normal error control.</summary>
        public InstallBinder(AmlParam parameters)
            : base(parameters)
        {
            mServicePath = parameters.GetString("SERVICEPATH");
            mDisplayName = parameters.GetString("DISPLAYNAME");
            mServiceUsername = parameters.GetString("SERVICEUSERNAME");
            mServicePassword = parameters.GetString("SERVICEPASSWORD");
            // Has guards each enum read, so an absent key gives the chosen default rather than
            // whatever GetEnum would return for a missing key.
            mErrorControl = parameters.Has("ERRORCONTROL") ? parameters.GetEnum<ServiceErrorControl>("ERRORCONTROL", true) : ServiceErrorControl.Normal;
            mServiceType = parameters.Has("SERVICETYPE") ? parameters.GetEnum<ServiceType>("SERVICETYPE", true) : ServiceType.Win32OwnProcess;
            mStartMode = parameters.Has("STARTMODE") ? parameters.GetEnum<ServiceStartMode>("STARTMODE", true) : ServiceStartMode.Automatic;
            // INTERACTIVE has no explicit default here; a missing key gives whatever GetBoolean
            // returns for it.
            mInteractive = parameters.GetBoolean("INTERACTIVE");
        }

        #region Properties

        public string ServicePath
        {
            get { return mServicePath; }
            set { SetProperty(ref mServicePath, value); }
        }

        public string DisplayName
        {
            get { return mDisplayName; }
            set { SetProperty(ref mDisplayName, value); }
        }

        public string ServiceUsername
        {
            get { return mServiceUsername; }
            set { SetProperty(ref mServiceUsername, value); }
        }

        public string ServicePassword
        {
            get { return mServicePassword; }
            set { SetProperty(ref mServicePassword, value); }
        }

        public ServiceErrorControl ErrorControl
        {
            get { return mErrorControl; }
            set { SetProperty(ref mErrorControl, value); }
        }

        /// <summary>
        /// The property shares its name with the ServiceType enum it returns. C# resolves the name
        /// to the enum in type positions and to the property in expressions, as in Save.
        /// </summary>
        public ServiceType ServiceType
        {
            get { return mServiceType; }
            set { SetProperty(ref mServiceType, value); }
        }

        public ServiceStartMode StartMode
        {
            get { return mStartMode; }
            set { SetProperty(ref mStartMode, value); }
        }

        /// <summary>The service may interact with the desktop.</summary>
        public bool Interactive
        {
            get { return mInteractive; }
            set { SetProperty(ref mInteractive, value); }
        }

        #endregion

        public override void Save(AmlParam parameters, object pane)
        {
            base.Save(parameters, pane);
            parameters.Set("SERVICEPATH", ServicePath, false);
            parameters.Set("DISPLAYNAME", DisplayName, false);
            parameters.Set("SERVICEUSERNAME", ServiceUsername, false);
            parameters.Set("SERVICEPASSWORD", ServicePassword, false);
            // The three enums are written on every save, so a step that relied on the defaults
            // stores them explicitly. On reload, they then go through the GetEnum branch instead
            // of the default.
            parameters.Set("ERRORCONTROL", ErrorControl);
            parameters.Set("SERVICETYPE", ServiceType);
            parameters.Set("STARTMODE", StartMode);
            // INTERACTIVE is written whether it is true or false.
            parameters.Set("INTERACTIVE", Interactive);
        }
    }
}
