/*
 * Ties the Shutdown step to ComputerAction, with ShutdownBinder holding its values, through its
 * Activity attribute.
 */
using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Binders.Computer;

namespace BelveNex.Plugins.SystemPlugin.Activities.Computer
{
    [Activity(Action = typeof(ComputerAction), Binder = typeof(ShutdownBinder))]
    public class ShutdownActivity
    {
    }
}
