using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Binders.Timer;

namespace BelveNex.Plugins.SystemPlugin.Activities.Timer
{
	/// <summary>Starts a timer session.</summary>
	[Activity(Action = typeof(TimerAction), Binder = typeof(StartBinder))]
	public class StartActivity { }

	/// <summary>Stops a timer session and puts its elapsed time into a variable.</summary>
	[Activity(Action = typeof(TimerAction), Binder = typeof(StopBinder))]
	public class StopActivity { }

	/// <summary>Puts a running timer session's elapsed time into a variable.</summary>
	[Activity(Action = typeof(TimerAction), Binder = typeof(ReadBinder))]
	public class ReadActivity { }
}
