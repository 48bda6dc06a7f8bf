/*
 * Ties the Lock step to ComputerAction through its Activity attribute, naming no binder.
 */
using BelveNex.Plugins.SystemPlugin.Actions;

namespace BelveNex.Plugins.SystemPlugin.Activities.Computer
{
    [Activity(Action = typeof(ComputerAction))]
    public class LockActivity
    {
    }
}
