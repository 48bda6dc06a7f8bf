namespace BelveNex.Plugins.SystemPlugin.Binders.Computer
{
    /// <summary>
    /// Binder of the Log off step.
    /// </summary>
    public class LogOffBinder : ActivityBinder
    {
        bool mForceLogoff;

        public LogOffBinder(AmlParam parameters)
        {
            mForceLogoff = parameters.GetBoolean("FORCE");
        }

        /// <summary>chbForceLogoff: closes the user's programs without asking.</summary>
        public bool ForceLogoff
        {
            get { return mForceLogoff; }
            set { SetProperty(ref mForceLogoff, value); }
        }

        public override void Save(AmlParam parameters, object pane)
        {
            parameters.Set("FORCE", mForceLogoff, false);
        }
    }
}
