/*
 * Adds a process priority class to the process search binder: the constructor reads PRIORITY,
 * falling back to Normal when the key is absent, and Save writes it after the base's search
 * settings.
 */
using System.Diagnostics;

namespace BelveNex.Plugins.SystemPlugin.Binders.Processes
{
    /// <summary>
    /// Sets the priority of a process found by name or id.
    /// </summary>
    public class SetPriorityBinder : ProcessSearchBinder
    {
        ProcessPriorityClass mPriority;

        public SetPriorityBinder(AmlParam parameters)
            : base(parameters)
        {
            mPriority = parameters.Has("PRIORITY") ? parameters.GetEnum<ProcessPriorityClass>("PRIORITY", true) : ProcessPriorityClass.Normal;
        }

        public ProcessPriorityClass Priority
        {
            get { return mPriority; }
            set { SetProperty(ref mPriority, value); }
        }

        public override void Save(AmlParam parameters, object pane)
        {
            base.Save(parameters, pane);
            // PRIORITY is written on every save, so a step loaded without it is saved back with
            // Normal stored explicitly.
            parameters.Set("PRIORITY", Priority);
        }
    }
}
