using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Binders.WMI;

namespace BelveNex.Plugins.SystemPlugin.Activities.WMI
{
    /// <summary>Runs a WQL query on this or another computer and puts the results into a dataset.</summary>
    [Activity(Action = typeof(WMIAction), Binder = typeof(WMIQueryBinder))]
    public class WMIQueryActivity { }
}
