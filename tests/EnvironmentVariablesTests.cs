using System;
using System.Collections.Generic;
using System.Linq;
using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Activities.EnvironmentVariables;
using BelveNex.Plugins.SystemPlugin.Binders.EnvironmentVariables;
using Xunit;

namespace BelveNex.Plugins.SystemPlugin.Tests
{
	public class EnvironmentVariablesTests
	{
		static AmlParam SaveTwice(ActivityBinder binder)
		{
			AmlParam saved = new AmlParam();
			binder.Save(saved, null);
			binder.Save(saved, null);
			return saved;
		}

		[Theory]
		[InlineData(typeof(AppendActivity), typeof(AppendBinder))]
		[InlineData(typeof(DeleteActivity), typeof(DeleteBinder))]
		[InlineData(typeof(GetActivity), typeof(GetBinder))]
		[InlineData(typeof(ListActivity), typeof(ListBinder))]
		[InlineData(typeof(SetActivity), typeof(SetBinder))]
		public void ActivitiesNameTheActionAndTheirBinder(Type activity, Type binder)
		{
			ActivityAttribute attribute = (ActivityAttribute)Attribute.GetCustomAttribute(activity, typeof(ActivityAttribute));
			Assert.Equal(typeof(EnvironmentVariablesAction), attribute.Action);
			Assert.Equal(binder, attribute.Binder);
		}

		[Fact]
		public void AppendEditorSavesScopeNameTextAndResultVariable()
		{
			AmlParam parameters = new AmlParam();
			parameters.Set("SCOPE", EnvironmentVariableTarget.Machine);
			parameters.Set("VARIABLENAME", "PATH");
			AppendBinder binder = new AppendBinder(parameters);
			Assert.Equal(EnvironmentVariableTarget.Machine, binder.Scope);
			binder.Scope = EnvironmentVariableTarget.User;
			binder.AppendText = ";C:\\Tools";
			binder.ResultVariable = "newPath";

			AmlParam saved = SaveTwice(binder);
			Assert.Equal("User", saved.GetString("SCOPE"));
			Assert.Equal("PATH", saved.GetString("VARIABLENAME"));
			Assert.Equal(";C:\\Tools", saved.GetString("APPENDTEXT"));
			Assert.Equal("newPath", saved.GetString("RESULTVARIABLE"));
		}

		[Fact]
		public void DeleteEditorSavesScopeAndName()
		{
			DeleteBinder binder = new DeleteBinder(new AmlParam());
			binder.Scope = EnvironmentVariableTarget.User;
			binder.VariableName = "TEMPVAR";

			DeleteBinder loaded = new DeleteBinder(SaveTwice(binder));
			Assert.Equal(EnvironmentVariableTarget.User, loaded.Scope);
			Assert.Equal("TEMPVAR", loaded.VariableName);
		}

		[Fact]
		public void GetEditorSavesNameAndResultVariable()
		{
			GetBinder binder = new GetBinder(new AmlParam());
			binder.VariableName = "HOME";
			binder.ResultVariable = "home";

			AmlParam saved = SaveTwice(binder);
			Assert.Equal("HOME", saved.GetString("VARIABLENAME"));
			Assert.Equal("home", saved.GetString("RESULTVARIABLE"));
			Assert.Equal("Process", saved.GetString("SCOPE"));
		}

		[Fact]
		public void ListEditorSavesScopeAndDataset()
		{
			ListBinder binder = new ListBinder(new AmlParam());
			Assert.Equal(EnvironmentVariableTarget.Process, binder.Scope);
			binder.Scope = EnvironmentVariableTarget.Machine;
			binder.Dataset = "vars";

			ListBinder loaded = new ListBinder(SaveTwice(binder));
			Assert.Equal(EnvironmentVariableTarget.Machine, loaded.Scope);
			Assert.Equal("vars", loaded.Dataset);
		}

		[Fact]
		public void SetEditorSavesValueAndOverwriteBothWays()
		{
			AmlParam parameters = new AmlParam();
			parameters.Set("OVERWRITE", true);
			SetBinder binder = new SetBinder(parameters);
			Assert.True(binder.Overwrite);
			binder.VariableName = "MODE";
			binder.NewValue = "fast";
			binder.Overwrite = false;

			SetBinder loaded = new SetBinder(SaveTwice(binder));
			Assert.Equal("MODE", loaded.VariableName);
			Assert.Equal("fast", loaded.NewValue);
			Assert.False(loaded.Overwrite);
		}

		[Fact]
		public void VariablesListsTheScopeAfreshSorted()
		{
			GetBinder binder = new GetBinder(new AmlParam());
			string name = "AAA_MISCTESTS_" + Guid.NewGuid().ToString("N");
			Assert.DoesNotContain(name, binder.Variables);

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
