namespace BelveNex.Plugins.SystemPlugin.Binders.Computer
{
    /// <summary>
    /// Binder of the Hibernate step.
    /// </summary>
    public class HibernateBinder : WakeUpBinder
    {
        public HibernateBinder(AmlParam parameters)
            : base(parameters)
        {
        }
    }
}
