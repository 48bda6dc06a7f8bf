namespace BelveNex.Plugins.SystemPlugin.Binders.Registry
{
    /// <summary>Loads and saves the parameters of the GetValue registry step.</summary>
    public class GetValueBinder : RegistryBinder
    {
        string mResultVar;

        public GetValueBinder(AmlParam parameters)
            : base(parameters)
        {
            mResultVar = parameters.GetString(RESULTVAR);
        }

        /// <summary>Dataset that receives the values (ResultVar).</summary>
        public string ResultVar
        {
            get { return mResultVar; }
            set { SetProperty(ref mResultVar, value); }
        }

        public override void Save(AmlParam parameters, object pane)
        {
            base.Save(parameters, pane);
            parameters.Set(RESULTVAR, mResultVar);
        }
    }
}
