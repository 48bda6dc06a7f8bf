/*
 * Only passes its parameters to ServiceControlBinder, which holds every field this step saves.
 */
namespace BelveNex.Plugins.SystemPlugin.Binders.Services
{
    /// <summary>
    /// Resumes a service.
    /// </summary>
    public class ResumeBinder : ServiceControlBinder
    {
        public ResumeBinder(AmlParam parameters)
            : base(parameters)
        {
        }
    }
}
