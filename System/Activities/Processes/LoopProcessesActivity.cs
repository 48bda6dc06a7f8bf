/*
 * Ties the process loop step to ProcessesAction, with LoopProcessesBinder holding its values,
 * through its Activity attribute.
 */
using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Binders.Processes;

namespace BelveNex.Plugins.SystemPlugin.Activities.Processes
{
    [Activity(Action = typeof(ProcessesAction), Binder = typeof(LoopProcessesBinder))]
    public class LoopProcessesActivity
    {
    }
}
