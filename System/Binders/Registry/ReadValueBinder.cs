namespace BelveNex.Plugins.SystemPlugin.Binders.Registry
{
    /// <summary>Loads and saves the parameters of the ReadValue registry step.</summary>
    public class ReadValueBinder : RegistryBinder
    {
        string mValueName;
        string mVarName;

        public ReadValueBinder(AmlParam parameters)
            : base(parameters)
        {
            mValueName = parameters.GetString(VALUENAME);
            mVarName = parameters.GetString(VARNAME);
        }

        /// <summary>Name of the value (valueName).</summary>
        public string ValueName
        {
            get { return mValueName; }
            set { SetProperty(ref mValueName, value); }
        }

        /// <summary>Variable that receives the value (cmbVarName).</summary>
        public string VarName
        {
            get { return mVarName; }
            set { SetProperty(ref mVarName, value); }
        }

        public override void Save(AmlParam parameters, object pane)
        {
            base.Save(parameters, pane);
            parameters.Set(VALUENAME, mValueName);
            parameters.Set(VARNAME, mVarName);
        }
    }
}
