/*
 * Ties the service-state step to ServicesAction, with StateBinder holding its values, through its
 * Activity attribute.
 */
using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Binders.Services;

namespace BelveNex.Plugins.SystemPlugin.Activities.Services
{
    [Activity(Action = typeof(ServicesAction), Binder = typeof(StateBinder))]
    public class StateActivity
    {
    }
}
