namespace BelveNex.Plugins.SystemPlugin.Binders.Registry
{
    /// <summary>Loads and saves the parameters of the RenameKey registry step.</summary>
    public class RenameKeyBinder : RegistryBinder
    {
        string mNewName;

        public RenameKeyBinder(AmlParam parameters)
            : base(parameters)
        {
            mNewName = parameters.GetString(NEWNAME);
        }

        /// <summary>The new name (newName).</summary>
        public string NewName
        {
            get { return mNewName; }
            set { SetProperty(ref mNewName, value); }
        }

        public override void Save(AmlParam parameters, object pane)
        {
            base.Save(parameters, pane);
            parameters.Set(NEWNAME, mNewName);
        }
    }
}
