namespace BelveNex.Plugins.SystemPlugin.Binders.Registry
{
    /// <summary>Loads and saves the parameters of the DeleteValue registry step.</summary>
    public class DeleteValueBinder : RegistryBinder
    {
        string mValueName;

        public DeleteValueBinder(AmlParam parameters)
            : base(parameters)
        {
            mValueName = parameters.GetString(VALUENAME);
        }

        /// <summary>Name of the value (valueName).</summary>
        public string ValueName
        {
            get { return mValueName; }
            set { SetProperty(ref mValueName, value); }
        }

        public override void Save(AmlParam parameters, object pane)
        {
            base.Save(parameters, pane);
            parameters.Set(VALUENAME, mValueName);
        }
    }
}
