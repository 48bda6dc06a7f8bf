/*
 * Nothing is added here; ServiceControlBinder loads and saves every value of this step.
 */
namespace BelveNex.Plugins.SystemPlugin.Binders.Services
{
    /// <summary>
    /// Uninstalls a service.
    /// </summary>
    public class UninstallBinder : ServiceControlBinder
    {
        public UninstallBinder(AmlParam parameters)
            : base(parameters)
        {
        }
    }
}
