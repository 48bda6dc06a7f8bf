namespace BelveNex.Plugins.SystemPlugin.Binders.Registry
{
    /// <summary>Loads and saves the parameters of the CreateKey registry step: its key only.</summary>
    public class CreateKeyBinder : RegistryBinder
    {
        public CreateKeyBinder(AmlParam parameters)
            : base(parameters)
        {
        }
    }
}
