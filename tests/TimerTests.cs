/*
 * Checks that the timer start, stop and read binders, each loaded through Host.Load with its
 * activity, keep the session, result variable and time scale when saved. TimeScaleType comes from
 * the same namespace as the run step's timeout scale.
 */
using BelveNex.Plugins.SystemPlugin.Actions.Run;
using BelveNex.Plugins.SystemPlugin.Activities.Timer;
using BelveNex.Plugins.SystemPlugin.Binders.Timer;
using Xunit;

namespace BelveNex.Plugins.SystemPlugin.Tests
{
	public class TimerTests
	{
		[Fact]
		public void StartEditorSavesTheSession()
		{
			StartBinder binder = Host.Load<StartBinder>(typeof(StartActivity), new AmlParam());
			binder.Session = "build";
			Assert.Equal("build", new StartBinder(Host.Save(binder)).Session);
		}

		[Fact]
		public void StopEditorSavesVariableScaleAndSession()
		{
			// SESSION comes only from the loaded parameters and is never set, so finding it in the
			// saved output shows loaded values are kept.
			StopBinder binder = Host.Load<StopBinder>(typeof(StopActivity), Host.Params("SESSION", "build"));
			binder.VariableName = "elapsed";
			binder.TimeScale = TimeScaleType.Seconds;

			AmlParam saved = Host.Save(binder);
			Assert.Equal("elapsed", saved.GetString("RESULTVARIABLE"));
			// The scale is saved as the plain enum name Seconds.
			Assert.Equal("Seconds", saved.GetString("TIMESCALE"));
			Assert.Equal("build", saved.GetString("SESSION"));
		}

		[Fact]
		public void ReadEditorLoadsWhatItSaved()
		{
			ReadBinder binder = Host.Load<ReadBinder>(typeof(ReadActivity), new AmlParam());
			binder.VariableName = "soFar";
			binder.TimeScale = TimeScaleType.Milliseconds;
			binder.Session = "build";

			ReadBinder loaded = new ReadBinder(Host.Save(binder));
			Assert.Equal("soFar", loaded.VariableName);
			Assert.Equal(TimeScaleType.Milliseconds, loaded.TimeScale);
			Assert.Equal("build", loaded.Session);
		}
	}
}
