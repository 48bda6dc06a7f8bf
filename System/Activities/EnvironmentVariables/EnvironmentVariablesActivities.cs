using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Binders.EnvironmentVariables;

namespace BelveNex.Plugins.SystemPlugin.Activities.EnvironmentVariables
{
	/// <summary>Appends a text to an environment variable and puts the result into a variable.</summary>
	[Activity(Action = typeof(EnvironmentVariablesAction), Binder = typeof(AppendBinder))]
	public class AppendActivity { }

	/// <summary>Deletes an environment variable.</summary>
	[Activity(Action = typeof(EnvironmentVariablesAction), Binder = typeof(DeleteBinder))]
	public class DeleteActivity { }

	/// <summary>Reads an environment variable into a variable.</summary>
	[Activity(Action = typeof(EnvironmentVariablesAction), Binder = typeof(GetBinder))]
	public class GetActivity { }

	/// <summary>Lists the environment variables of a scope into a dataset.</summary>
	[Activity(Action = typeof(EnvironmentVariablesAction), Binder = typeof(ListBinder))]
	public class ListActivity { }

	/// <summary>Sets an environment variable.</summary>
	[Activity(Action = typeof(EnvironmentVariablesAction), Binder = typeof(SetBinder))]
	public class SetActivity { }
}
