/*
 * Holds a registry key, the name of an existing value in it, and the name to give that value. The
 * constructor reads VALUENAME and NEWNAME after the base reads KEY, and Save writes all three in
 * the same order.
 */
namespace BelveNex.Plugins.SystemPlugin.Binders.Registry
{
    /// <summary>Loads and saves the parameters of the RenameValue registry step.</summary>
    public class RenameValueBinder : RegistryBinder
    {
        string mValueName;
        string mNewName;

        public RenameValueBinder(AmlParam parameters)
            : base(parameters)
        {
            mValueName = parameters.GetString(VALUENAME);
            mNewName = parameters.GetString(NEWNAME);
        }

        /// <summary>Name of the value (valueName).</summary>
        public string ValueName
        {
            get { return mValueName; }
            set { SetProperty(ref mValueName, value); }
        }

        /// <summary>The new name (newName).</summary>
        public string NewName
        {
            get { return mNewName; }
            set { SetProperty(ref mNewName, value); }
        }

        public override void Save(AmlParam parameters, object pane)
        {
            // The base call writes KEY, which the two names below need to locate the value being
            // renamed.
            base.Save(parameters, pane);
            parameters.Set(VALUENAME, mValueName);
            parameters.Set(NEWNAME, mNewName);
        }
    }
}
