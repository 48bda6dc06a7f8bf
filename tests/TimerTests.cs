using System;
using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Actions.Run;
using BelveNex.Plugins.SystemPlugin.Activities.Timer;
using BelveNex.Plugins.SystemPlugin.Binders.Timer;
using Xunit;

namespace BelveNex.Plugins.SystemPlugin.Tests
{
	public class TimerTests
	{
		[Theory]
		[InlineData(typeof(StartActivity), typeof(StartBinder))]
		[InlineData(typeof(StopActivity), typeof(StopBinder))]
		[InlineData(typeof(ReadActivity), typeof(ReadBinder))]
		public void ActivitiesNameTheTimerActionAndTheirBinder(Type activity, Type binder)
		{
			ActivityAttribute attribute = (ActivityAttribute)Attribute.GetCustomAttribute(activity, typeof(ActivityAttribute));
			Assert.Equal(typeof(TimerAction), attribute.Action);
			Assert.Equal(binder, attribute.Binder);
		}

		[Fact]
		public void StartEditorSavesTheSession()
		{
			StartBinder binder = new StartBinder(new AmlParam());
			binder.Session = "build";
			AmlParam saved = new AmlParam();
			binder.Save(saved, null);
			Assert.Equal("build", new StartBinder(saved).Session);
		}

		[Fact]
		public void StopEditorSavesVariableScaleAndSession()
		{
			AmlParam parameters = new AmlParam();
			parameters.Set("SESSION", "build");
			StopBinder binder = new StopBinder(parameters);
			binder.VariableName = "elapsed";
			binder.TimeScale = TimeScaleType.Seconds;

			AmlParam saved = new AmlParam();
			binder.Save(saved, null);
			binder.Save(saved, null);
			Assert.Equal("elapsed", saved.GetString("RESULTVARIABLE"));
			Assert.Equal("Seconds", saved.GetString("TIMESCALE"));
			Assert.Equal("build", saved.GetString("SESSION"));
		}

		[Fact]
		public void ReadEditorLoadsWhatItSaved()
		{
			ReadBinder binder = new ReadBinder(new AmlParam());
			binder.VariableName = "soFar";
			binder.TimeScale = TimeScaleType.Milliseconds;
			binder.Session = "build";
			AmlParam saved = new AmlParam();
			binder.Save(saved, null);

			ReadBinder loaded = new ReadBinder(saved);
			Assert.Equal("soFar", loaded.VariableName);
			Assert.Equal(TimeScaleType.Milliseconds, loaded.TimeScale);
			Assert.Equal("build", loaded.Session);
		}

		[Theory]
		[InlineData("", TimeScaleType.Minutes)]
		[InlineData("hours", TimeScaleType.Hours)]
		[InlineData("fortnights", TimeScaleType.Minutes)]
		public void StoredTimeScaleLoadsIgnoringCaseWithMinutesAsDefault(string stored, TimeScaleType expected)
		{
			AmlParam parameters = new AmlParam();
			parameters.Set("TIMESCALE", stored);
			Assert.Equal(expected, new StopBinder(parameters).TimeScale);
		}
	}
}
