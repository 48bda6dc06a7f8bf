namespace BelveNex.Plugins.SystemPlugin.Binders.Registry
{
    /// <summary>Loads and saves the parameters of the LoopValues registry step.</summary>
    public class LoopValuesBinder : RegistryBinder
    {
        string mResultVar;

        public LoopValuesBinder(AmlParam parameters)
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
