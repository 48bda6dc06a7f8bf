namespace BelveNex.Plugins.SystemPlugin.Binders.Registry
{
    /// <summary>Loads and saves the parameters of the DeleteKey registry step: its key only.</summary>
    public class DeleteKeyBinder : RegistryBinder
    {
        public DeleteKeyBinder(AmlParam parameters)
            : base(parameters)
        {
        }
    }
}
