namespace BelveNex.Plugins.SystemPlugin.Binders.Computer
{
    /// <summary>
    /// Binder of the Shutdown step.
    /// </summary>
    public class ShutdownBinder : MachinePowerBinder
    {
        public ShutdownBinder(AmlParam parameters)
            : base(parameters)
        {
        }
    }
}
