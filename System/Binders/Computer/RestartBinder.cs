namespace BelveNex.Plugins.SystemPlugin.Binders.Computer
{
    /// <summary>
    /// Binder of the Restart step.
    /// </summary>
    public class RestartBinder : MachinePowerBinder
    {
        public RestartBinder(AmlParam parameters)
            : base(parameters)
        {
        }
    }
}
