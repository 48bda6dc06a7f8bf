/*
 * Adds nothing to ServiceControlBinder, which loads and saves the service, computer and account.
 */
namespace BelveNex.Plugins.SystemPlugin.Binders.Services
{
    /// <summary>
    /// Pauses a service.
    /// </summary>
    public class PauseBinder : ServiceControlBinder
    {
        public PauseBinder(AmlParam parameters)
            : base(parameters)
        {
        }
    }
}
