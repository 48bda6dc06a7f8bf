using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Binders.Run;

namespace BelveNex.Plugins.SystemPlugin.Activities.Run
{
    /// <summary>
    /// Runs a program; presented by RunEditor and by the split view RunOverview / RunDetail.
    /// </summary>
    [Activity(Action = typeof(RunAction), Binder = typeof(RunBinder))]
    public class RunActivity
    {
    }
}
