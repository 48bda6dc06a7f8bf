/*
 * Exercises the computer-control step binders by loading each one from step parameters through
 * Host.Load, changing it as the editor would, saving it through Host.Save and reading the result
 * back. Results are read either as raw parameter names or through a new binder. Several tests
 * check that values belonging to an option that was not chosen are left out of the save. Others
 * check that radio-style properties raise notifications and keep their choice when the group
 * unchecks the other button.
 */
using System;
using System.Collections.Generic;
using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Actions.Run;
using BelveNex.Plugins.SystemPlugin.Activities.Computer;
using BelveNex.Plugins.SystemPlugin.Binders.Computer;
using Xunit;

namespace BelveNex.Plugins.SystemPlugin.Tests
{
    public class ComputerTests
    {
        [Fact]
        public void DisplayModeRoundTrips()
        {
            // Every display value is loaded, but only width and height change, so the reload shows
            // that the untouched device, colour depth and frequency survive a save.
            DisplayBinder binder = Host.Load<DisplayBinder>(typeof(DisplayActivity),
                Host.Params("DEVICE", @"\\.\DISPLAY1", "COLORDEPTH", "32", "FREQUENCY", "60", "WIDTH", "800", "HEIGHT", "600"));
            binder.DisplayWidth = "1024";
            binder.DisplayHeight = "768";

            DisplayBinder saved = new DisplayBinder(Host.Save(binder));
            Assert.Equal(@"\\.\DISPLAY1", saved.DisplayDevice);
            Assert.Equal("32", saved.ColorDepth);
            Assert.Equal("60", saved.Frequency);
            Assert.Equal("1024", saved.DisplayWidth);
            Assert.Equal("768", saved.DisplayHeight);
        }

        [Fact]
        public void HibernateWakesUpAfterDelay()
        {
            // The binder starts from empty parameters, so every value checked after the reload
            // comes from the properties set here; Force is never set and reads back false.
            HibernateBinder binder = Host.Load<HibernateBinder>(typeof(HibernateActivity), new AmlParam());
            binder.IsWakeUp = true;
            binder.IsDelay = true;
            binder.Time = "5";
            binder.TimeScale = TimeScaleType.Seconds;
            binder.IgnoreStep = true;

            // A delay was chosen, so no WAKEUPTIME is written; the delay reloads as
            // TimePickerType.TimeDelay with its time and scale.
            AmlParam parameters = Host.Save(binder);
            Assert.False(parameters.Has("WAKEUPTIME"));
            HibernateBinder saved = new HibernateBinder(parameters);
            Assert.True(saved.IsWakeUp);
            Assert.Equal(TimePickerType.TimeDelay, saved.TimePickerType);
            Assert.Equal("5", saved.Time);
            Assert.Equal(TimeScaleType.Seconds, saved.TimeScale);
            Assert.True(saved.IgnoreStep);
            Assert.False(saved.Force);
        }

        [Fact]
        public void SuspendWakesUpAtTime()
        {
            SuspendBinder binder = Host.Load<SuspendBinder>(typeof(SuspendActivity),
                Host.Params("WAKEUP", "True", "TIMEPICKER", "Delay", "TIME", "10"));
            // Records each PropertyChanged name so the test can confirm IsDelay was notified when
            // the picker moved to a fixed time.
            List<string> changed = new List<string>();
            binder.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            DateTime at = new DateTime(2030, 5, 6, 7, 8, 9, DateTimeKind.Local);

            // The user picks rdbtime: the group unchecks rdbDelay, which must not switch back.
            binder.IsTime = true;
            binder.IsDelay = false;
            binder.WakeUpTime = at;
            binder.Force = true;
            // IsDelay appears among the notified names, raised either by setting IsTime or by
            // clearing IsDelay.
            Assert.Contains("IsDelay", changed);

            AmlParam parameters = Host.Save(binder);
            // With a fixed time chosen the delay TIME is not saved, and the wake-up DateTime
            // reloads equal to the one set.
            Assert.False(parameters.Has("TIME"));
            SuspendBinder saved = new SuspendBinder(parameters);
            Assert.True(saved.IsTime);
            Assert.False(saved.IsDelay);
            Assert.Equal(at, saved.WakeUpTime);
            Assert.True(saved.Force);
        }

        [Fact]
        public void WakeUpValuesAreLeftOutWithoutWakeUp()
        {
            // Built directly rather than through Host.Load; turning wake-up off drops both
            // TIMEPICKER and TIME even though the loaded parameters held them.
            SuspendBinder binder = new SuspendBinder(Host.Params("WAKEUP", "True", "TIMEPICKER", "Delay", "TIME", "10"));
            binder.IsWakeUp = false;
            AmlParam parameters = Host.Save(binder);
            Assert.False(parameters.Has("TIMEPICKER"));
            Assert.False(parameters.Has("TIME"));
            Assert.False(new SuspendBinder(parameters).IsWakeUp);
        }

        [Fact]
        public void LogOffForceRoundTrips()
        {
            // ForceLogoff starts from empty parameters, so the round trip shows that true is
            // written and read back.
            LogOffBinder binder = Host.Load<LogOffBinder>(typeof(LogOffActivity), new AmlParam());
            binder.ForceLogoff = true;
            Assert.True(new LogOffBinder(Host.Save(binder)).ForceLogoff);
        }

        [Fact]
        public void RestartRemoteMachineRoundTrips()
        {
            // From empty parameters the restart binder starts on the local machine; setting
            // IsRemoteMachine makes the saved scope MachineScopes.Remote.
            RestartBinder binder = Host.Load<RestartBinder>(typeof(RestartActivity), new AmlParam());
            Assert.True(binder.IsLocalMachine);
            binder.IsRemoteMachine = true;
            binder.RemoteMachine = "server01";
            binder.Logoff = true;
            binder.Time = "2";
            binder.TimeScale = TimeScaleType.Hours;
            binder.Message = "Saving your work";
            binder.Force = true;
            // A message warns the user first, so the editor then asks for the delay.
            Assert.True(binder.IsPrompt);

            RestartBinder saved = new RestartBinder(Host.Save(binder));
            Assert.Equal(MachineScopes.Remote, saved.MachineScopes);
            Assert.Equal("server01", saved.RemoteMachine);
            Assert.True(saved.Logoff);
            Assert.Equal("2", saved.Time);
            Assert.Equal(TimeScaleType.Hours, saved.TimeScale);
            Assert.Equal("Saving your work", saved.Message);
            Assert.True(saved.IsPrompt);
            Assert.True(saved.Force);
        }

        [Fact]
        public void ShutdownOnLocalMachineDropsRemoteName()
        {
            // Either name of the remote member reads back as the one ShutdownEditor compares with.
            ShutdownBinder binder = Host.Load<ShutdownBinder>(typeof(ShutdownActivity),
                Host.Params("MACHINESCOPE", "RemoteMachine", "REMOTEMACHINE", "server01", "MESSAGE", "Bye"));
            // The stored text RemoteMachine reads back as MachineScopes.RemoteMachine and still
            // checks IsRemoteMachine.
            Assert.Equal(MachineScopes.RemoteMachine, binder.MachineScopes);
            Assert.True(binder.IsRemoteMachine);

            // Switching to local and clearing the message turns IsPrompt off. The save then omits
            // REMOTEMACHINE, and TimeScale reads back as Minutes even though no scale was set.
            binder.IsLocalMachine = true;
            binder.Message = string.Empty;
            Assert.False(binder.IsPrompt);

            AmlParam parameters = Host.Save(binder);
            Assert.False(parameters.Has("REMOTEMACHINE"));
            ShutdownBinder saved = new ShutdownBinder(parameters);
            Assert.Equal(MachineScopes.Local, saved.MachineScopes);
            Assert.False(saved.IsRemoteMachine);
            Assert.Equal(TimeScaleType.Minutes, saved.TimeScale);
        }

        [Fact]
        public void SetDateAndTimeSavesTheChosenSource()
        {
            // Starts on SetTimeTo with a date, a server and a port, then switches source twice to
            // check that each save keeps only the values of the source chosen.
            SetDateAndTimeBinder binder = Host.Load<SetDateAndTimeBinder>(typeof(SetDateAndTimeActivity),
                Host.Params("TIMESOURCE", "SetTimeTo", "DATETIME", "2030-01-01 10:00", "TIMESERVER", "time.example.org", "PORT", "123"));
            Assert.True(binder.IsSetTimeTo);

            // Internet time: the server is kept, the date and time is not.
            binder.IsInternetTime = true;
            binder.SetTimeServer = true;
            AmlParam parameters = Host.Save(binder);
            Assert.False(parameters.Has("DATETIME"));
            SetDateAndTimeBinder saved = new SetDateAndTimeBinder(parameters);
            Assert.Equal(SetDateAndTimeType.InternetTime, saved.SetDateAndTimeType);
            Assert.True(saved.SetTimeServer);
            Assert.Equal("time.example.org", saved.TimeServer);
            Assert.Equal("123", saved.Port);

            // Set time to: the expression the editor copies in is written.
            saved.IsSetTimeTo = true;
            saved.ExpressionValue = "2031-02-03 04:05";
            // A second round trip: the reloaded binder is saved again and rebuilt from that
            // output.
            saved = new SetDateAndTimeBinder(Host.Save(saved));
            Assert.Equal(SetDateAndTimeType.SetTimeTo, saved.SetDateAndTimeType);
            Assert.Equal("2031-02-03 04:05", saved.ExpressionValue);
        }
    }
}
