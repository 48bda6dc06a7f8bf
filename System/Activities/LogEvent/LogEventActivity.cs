using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Binders.LogEvent;

namespace BelveNex.Plugins.SystemPlugin.Activities.LogEvent
{
	/// <summary>Writes a message to the event log.</summary>
	[Activity(Action = typeof(LogEventAction), Binder = typeof(LogEventBinder))]
	public class LogEventActivity { }
}
