namespace BelveNex.Plugins.SystemPlugin.Binders.Processes
{
    /// <summary>
    /// Sets the processors a process on this computer runs on; its locality stays Local.
    /// </summary>
    public class SetAffinityBinder : ProcessSearchBinder
    {
        string mCpus;

        public SetAffinityBinder(AmlParam parameters)
            : base(parameters)
        {
            mCpus = parameters.GetString("CPUS");
        }

        /// <summary>The processors, as the user lists them.</summary>
        public string Cpus
        {
            get { return mCpus; }
            set { SetProperty(ref mCpus, value); }
        }

        public override void Save(AmlParam parameters, object pane)
        {
            base.Save(parameters, pane);
            parameters.Set("CPUS", Cpus, false);
        }
    }
}
