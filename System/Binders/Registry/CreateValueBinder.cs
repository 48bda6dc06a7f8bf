/*
 * Adds a value name and its data to the registry key that RegistryBinder holds. Both are read in
 * the constructor through the shared parameter-name constants and written back by Save after the
 * base writes KEY.
 */
namespace BelveNex.Plugins.SystemPlugin.Binders.Registry
{
    /// <summary>Loads and saves the parameters of the CreateValue registry step.</summary>
    public class CreateValueBinder : RegistryBinder
    {
        string mValueName;
        string mValueData;

        public CreateValueBinder(AmlParam parameters)
            : base(parameters)
        {
            mValueName = parameters.GetString(VALUENAME);
            mValueData = parameters.GetString(VALUEDATA);
        }

        /// <summary>Name of the value (valueName).</summary>
        public string ValueName
        {
            get { return mValueName; }
            set { SetProperty(ref mValueName, value); }
        }

        /// <summary>Data of the value (valueData).</summary>
        public string ValueData
        {
            get { return mValueData; }
            set { SetProperty(ref mValueData, value); }
        }

        public override void Save(AmlParam parameters, object pane)
        {
            base.Save(parameters, pane);
            // Both entries are written on every save, whatever their content. The key itself has
            // already been written by the base call above.
            parameters.Set(VALUENAME, mValueName);
            parameters.Set(VALUEDATA, mValueData);
        }
    }
}
