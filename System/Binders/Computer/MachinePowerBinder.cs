/*
 * Holds the values that Restart and Shutdown steps share while a step is edited. The constructor
 * reads each value from the step's parameters, the properties expose and change them, and Save
 * writes them back. The scope has two views: MachineScopes itself, and the paired booleans
 * IsLocalMachine and IsRemoteMachine that the radio buttons bind to. These are kept in step by
 * change notifications from the scope setter. IsPrompt is computed from Message rather than
 * stored.
 */
using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Actions.Run;

namespace BelveNex.Plugins.SystemPlugin.Binders.Computer
{
    /// <summary>
    /// The values shared by the Restart and Shutdown steps: the computer, the delay, the warning
    /// message shown to its user and how forcefully it goes down.
    /// </summary>
    public abstract class MachinePowerBinder : ActivityBinder
    {
        #region Fields

        MachineScopes mMachineScopes;
        string mRemoteMachine;
        bool mLogoff;
        string mTime;
        TimeScaleType mTimeScale;
        string mMessage;
        bool mForce;

        #endregion

        #region Constructor

        protected MachinePowerBinder(AmlParam parameters)
        {
            mMachineScopes = parameters.GetEnum<MachineScopes>("MACHINESCOPE", true);
            // The remote name is read whatever the scope, so switching back to Remote in the
            // editor still shows a name that was saved earlier.
            mRemoteMachine = parameters.GetString("REMOTEMACHINE");
            mLogoff = parameters.GetBoolean("LOGOFF");
            mTime = parameters.GetString("TIME");
            mTimeScale = parameters.GetEnum<TimeScaleType>("TIMESCALE", true);
            mMessage = parameters.GetString("MESSAGE");
            mForce = parameters.GetBoolean("FORCE");
        }

        #endregion

        #region Properties

        public MachineScopes MachineScopes
        {
            get { return mMachineScopes; }
            set
            {
                // IsLocalMachine and IsRemoteMachine have no fields of their own, so they are
                // notified here each time the scope is set, and both radio bindings re-read the
                // new scope.
                SetProperty(ref mMachineScopes, value);
                OnPropertyChanged("IsLocalMachine");
                OnPropertyChanged("IsRemoteMachine");
            }
        }

        /// <summary>rdbLocalMachine.</summary>
        public bool IsLocalMachine
        {
            get { return mMachineScopes == MachineScopes.Local; }
            // Setting false does nothing, so clearing one radio binding never changes the scope;
            // only the binding set to true picks it.
            set { if (value) MachineScopes = MachineScopes.Local; }
        }

        /// <summary>rdbRemoteMachine: the computer named by RemoteMachine.</summary>
        public bool IsRemoteMachine
        {
            get { return mMachineScopes == MachineScopes.Remote; }
            set { if (value) MachineScopes = MachineScopes.Remote; }
        }

        public string RemoteMachine
        {
            get { return mRemoteMachine; }
            set { SetProperty(ref mRemoteMachine, value); }
        }

        public bool Logoff
        {
            get { return mLogoff; }
            set { SetProperty(ref mLogoff, value); }
        }

        public string Time
        {
            get { return mTime; }
            set { SetProperty(ref mTime, value); }
        }

        public TimeScaleType TimeScale
        {
            get { return mTimeScale; }
            set { SetProperty(ref mTimeScale, value); }
        }

        public string Message
        {
            get { return mMessage; }
            set
            {
                // IsPrompt is computed from mMessage, so it is notified each time the message
                // changes.
                SetProperty(ref mMessage, value);
                OnPropertyChanged("IsPrompt");
            }
        }

        /// <summary>The user is warned first when a message is given; the delay gives the warning its time.</summary>
        public bool IsPrompt
        {
            // For example, a null or empty message gives false, while a message of a single space
            // gives true, because only null and empty are checked.
            get { return !string.IsNullOrEmpty(mMessage); }
        }

        public bool Force
        {
            get { return mForce; }
            set { SetProperty(ref mForce, value); }
        }

        #endregion

        #region Save

        /// <summary>Writes the remote computer's name only when the step acts on a remote computer.</summary>
        public override void Save(AmlParam parameters, object pane)
        {
            // The scope is written on every save. With Local chosen, REMOTEMACHINE is not written,
            // so a name held in memory from loading is not saved by this call.
            parameters.Set("MACHINESCOPE", mMachineScopes);
            if (mMachineScopes == MachineScopes.Remote)
                parameters.Set("REMOTEMACHINE", mRemoteMachine, false);
            // Logoff, delay, time scale, message and force are written whatever the scope, even
            // when the message is empty.
            parameters.Set("LOGOFF", mLogoff, false);
            parameters.Set("TIME", mTime, false);
            parameters.Set("TIMESCALE", mTimeScale);
            parameters.Set("MESSAGE", mMessage, false);
            parameters.Set("FORCE", mForce, false);
        }

        #endregion
    }
}
