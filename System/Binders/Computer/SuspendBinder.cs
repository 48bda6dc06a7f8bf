namespace BelveNex.Plugins.SystemPlugin.Binders.Computer
{
    /// <summary>
    /// Binder of the Suspend step.
    /// </summary>
    public class SuspendBinder : WakeUpBinder
    {
        public SuspendBinder(AmlParam parameters)
            : base(parameters)
        {
        }
    }
}
