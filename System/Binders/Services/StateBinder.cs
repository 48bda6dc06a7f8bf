/*
 * Adds a variable name to ServiceControlBinder. The name is read from VARIABLE when the binder is
 * built and written back after the base fields on Save.
 */
namespace BelveNex.Plugins.SystemPlugin.Binders.Services
{
    /// <summary>
    /// Reads a service's state into a variable.
    /// </summary>
    public class StateBinder : ServiceControlBinder
    {
        string mVariableName;

        public StateBinder(AmlParam parameters)
            : base(parameters)
        {
            mVariableName = parameters.GetString("VARIABLE");
        }

        public string VariableName
        {
            get { return mVariableName; }
            set { SetProperty(ref mVariableName, value); }
        }

        public override void Save(AmlParam parameters, object pane)
        {
            base.Save(parameters, pane);
            // Without the base call, the service name, device flag and remote account would not be
            // saved.
            parameters.Set("VARIABLE", VariableName, false);
        }
    }
}
