/*
 * Round-trips the environment-variable step binders through Host.Load and Host.Save. The tests
 * check the scope, names, values and result variables each binder saves, and the scope an empty
 * load falls back to. The last test reads the real process environment: it sets a uniquely named
 * variable, checks that GetBinder.Variables sees it in case-insensitive ordinal order, and removes
 * it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelveNex.Plugins.SystemPlugin.Activities.EnvironmentVariables;
using BelveNex.Plugins.SystemPlugin.Binders.EnvironmentVariables;
using Xunit;

namespace BelveNex.Plugins.SystemPlugin.Tests
{
	public class EnvironmentVariablesTests
	{
		[Fact]
		public void AppendEditorSavesScopeNameTextAndResultVariable()
		{
			// Scope is stored as the enum name, so Machine loads as
			// EnvironmentVariableTarget.Machine and User saves as the text User.
			AppendBinder binder = Host.Load<AppendBinder>(typeof(AppendActivity), Host.Params("SCOPE", "Machine", "VARIABLENAME", "PATH"));
			Assert.Equal(EnvironmentVariableTarget.Machine, binder.Scope);
			binder.Scope = EnvironmentVariableTarget.User;
			binder.AppendText = ";C:\\Tools";
			binder.ResultVariable = "newPath";

			AmlParam saved = Host.Save(binder);
			Assert.Equal("User", saved.GetString("SCOPE"));
			Assert.Equal("PATH", saved.GetString("VARIABLENAME"));
			Assert.Equal(";C:\\Tools", saved.GetString("APPENDTEXT"));
			Assert.Equal("newPath", saved.GetString("RESULTVARIABLE"));
		}

		[Fact]
		public void DeleteEditorSavesScopeAndName()
		{
			DeleteBinder binder = Host.Load<DeleteBinder>(typeof(DeleteActivity), new AmlParam());
			binder.Scope = EnvironmentVariableTarget.User;
			binder.VariableName = "TEMPVAR";

			DeleteBinder loaded = new DeleteBinder(Host.Save(binder));
			Assert.Equal(EnvironmentVariableTarget.User, loaded.Scope);
			Assert.Equal("TEMPVAR", loaded.VariableName);
		}

		[Fact]
		public void GetEditorSavesNameAndResultVariable()
		{
			// Nothing sets Scope here, so the SCOPE saved from an empty load is Process.
			GetBinder binder = Host.Load<GetBinder>(typeof(GetActivity), new AmlParam());
			binder.VariableName = "HOME";
			binder.ResultVariable = "home";

			AmlParam saved = Host.Save(binder);
			Assert.Equal("HOME", saved.GetString("VARIABLENAME"));
			Assert.Equal("home", saved.GetString("RESULTVARIABLE"));
			Assert.Equal("Process", saved.GetString("SCOPE"));
		}

		[Fact]
		public void ListEditorSavesScopeAndDataset()
		{
			ListBinder binder = Host.Load<ListBinder>(typeof(ListActivity), new AmlParam());
			Assert.Equal(EnvironmentVariableTarget.Process, binder.Scope);
			binder.Scope = EnvironmentVariableTarget.Machine;
			binder.Dataset = "vars";

			ListBinder loaded = new ListBinder(Host.Save(binder));
			Assert.Equal(EnvironmentVariableTarget.Machine, loaded.Scope);
			Assert.Equal("vars", loaded.Dataset);
		}

		[Fact]
		public void SetEditorSavesValueAndOverwriteBothWays()
		{
			// Overwrite loads as true from the parameters and is then cleared, so the round trip
			// checks that the false value is kept.
			SetBinder binder = Host.Load<SetBinder>(typeof(SetActivity), Host.Params("OVERWRITE", "True"));
			Assert.True(binder.Overwrite);
			binder.VariableName = "MODE";
			binder.NewValue = "fast";
			binder.Overwrite = false;

			SetBinder loaded = new SetBinder(Host.Save(binder));
			Assert.Equal("MODE", loaded.VariableName);
			Assert.Equal("fast", loaded.NewValue);
			Assert.False(loaded.Overwrite);
		}

		[Fact]
		public void VariablesListsTheScopeAfreshSorted()
		{
			GetBinder binder = new GetBinder(new AmlParam());
			// The GUID makes the name unique to this run, so seeing it absent before and after
			// shows that Variables reads the environment again on each call.
			string name = "AAA_MISCTESTS_" + Guid.NewGuid().ToString("N");
			Assert.DoesNotContain(name, binder.Variables);

			// The variable is set in this process, the Process scope a GetBinder uses from empty
			// parameters; finally removes it with null even if an assertion fails.
			Environment.SetEnvironmentVariable(name, "1");
			try
			{
				List<string> names = binder.Variables.ToList();
				Assert.Contains(name, names);
				for (int i = 1; i < names.Count; i++)
					Assert.True(StringComparer.OrdinalIgnoreCase.Compare(names[i - 1], names[i]) <= 0);
			}
			finally
			{
				Environment.SetEnvironmentVariable(name, null);
			}
			Assert.DoesNotContain(name, binder.Variables);
		}
	}
}
