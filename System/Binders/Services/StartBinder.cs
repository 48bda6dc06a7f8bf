/*
 * Forwards its parameters to ServiceControlBinder and keeps no state of its own.
 */
namespace BelveNex.Plugins.SystemPlugin.Binders.Services
{
    /// <summary>
    /// Starts a service.
    /// </summary>
    public class StartBinder : ServiceControlBinder
    {
        public StartBinder(AmlParam parameters)
            : base(parameters)
        {
        }
    }
}
