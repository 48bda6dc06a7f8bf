/*
 * Holds how a process is ended and whether it is first asked to close. These two settings sit on
 * top of those that ProcessSearchBinder loads and saves, and its Save runs before these two keys
 * are written.
 */
using BelveNex.Plugins.SystemPlugin.Actions.Processes;

namespace BelveNex.Plugins.SystemPlugin.Binders.Processes
{
    /// <summary>
    /// Ends a process found by name or id.
    /// </summary>
    public class EndBinder : ProcessSearchBinder
    {
        TerminationType mTerminationType;
        bool mSendClose;

        public EndBinder(AmlParam parameters)
            : base(parameters)
        {
            mTerminationType = parameters.GetEnum<TerminationType>("TERMINATIONTYPE", true);
            mSendClose = parameters.GetBoolean("SENDCLOSE");
        }

        public TerminationType TerminationType
        {
            get { return mTerminationType; }
            set { SetProperty(ref mTerminationType, value); }
        }

        /// <summary>Asks the process to close before it is ended.</summary>
        public bool SendClose
        {
            get { return mSendClose; }
            set { SetProperty(ref mSendClose, value); }
        }

        /// <summary>
        /// Both keys are written on every save, whatever TerminationType and SendClose hold.
        /// </summary>
        public override void Save(AmlParam parameters, object pane)
        {
            base.Save(parameters, pane);
            parameters.Set("TERMINATIONTYPE", TerminationType);
            parameters.Set("SENDCLOSE", SendClose);
        }
    }
}
