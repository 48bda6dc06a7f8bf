namespace BelveNex.Plugins.SystemPlugin.Binders.Registry
{
    /// <summary>
    /// Base of the registry binders: every registry step names its key by its full path,
    /// e.g. HKEY_LOCAL_MACHINE\SOFTWARE\...
    /// </summary>
    public abstract class RegistryBinder : ActivityBinder
    {
        #region "Parameter names"
        protected const string KEY = "KEY";
        protected const string VALUENAME = "VALUENAME";
        protected const string VALUEDATA = "VALUEDATA";
        protected const string NEWNAME = "NEWNAME";
        protected const string RESULTVAR = "RESULTVAR";
        protected const string VARNAME = "VARNAME";
        #endregion

        string mKey;

        protected RegistryBinder(AmlParam parameters)
        {
            mKey = parameters.GetString(KEY);
        }

        /// <summary>Full path of the registry key (txtKey).</summary>
        public string Key
        {
            get { return mKey; }
            set { SetProperty(ref mKey, value); }
        }

        public override void Save(AmlParam parameters, object pane)
        {
            parameters.Set(KEY, mKey);
        }
    }
}
