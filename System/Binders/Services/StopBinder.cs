/*
 * Adds one flag to ServiceControlBinder. The flag is read from STOPDEPENDENTS when the binder is
 * built and written after the base fields on Save.
 */
namespace BelveNex.Plugins.SystemPlugin.Binders.Services
{
    /// <summary>
    /// Stops a service, and the services that depend on it when asked.
    /// </summary>
    public class StopBinder : ServiceControlBinder
    {
        bool mStopDependents;

        public StopBinder(AmlParam parameters)
            : base(parameters)
        {
            mStopDependents = parameters.GetBoolean("STOPDEPENDENTS");
        }

        public bool StopDependents
        {
            get { return mStopDependents; }
            set { SetProperty(ref mStopDependents, value); }
        }

        public override void Save(AmlParam parameters, object pane)
        {
            base.Save(parameters, pane);
            // This flag is written on every save, whether true or false, unlike the account
            // fields, which the base class writes only for a remote computer.
            parameters.Set("STOPDEPENDENTS", StopDependents);
        }
    }
}
