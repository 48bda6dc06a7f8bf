/*
 * Checks that RunBinder maps a run step's string parameters to typed properties and back, so a
 * step keeps the same keys and values after loading and saving. Each test builds parameters with
 * Host.Params and reads them into a binder, either through Host.Load with RunActivity or through
 * the RunBinder constructor. It then compares Host.Save's output as a key-to-value dictionary or
 * as a sorted key list, so the order of saved keys never matters. The cases cover a fully ticked
 * step, edits made after loading, and which keys are dropped, kept empty or overridden by others.
 */
using System.Collections.Generic;
using System.Linq;
using BelveNex.Plugins.SystemPlugin.Actions.Run;
using BelveNex.Plugins.SystemPlugin.Activities.Run;
using BelveNex.Plugins.SystemPlugin.Binders.Run;
using Xunit;

namespace BelveNex.Plugins.SystemPlugin.Tests
{
    public class RunTests
    {
        [Fact]
        public void StepWrittenByRunEditorLoadsAndSavesTheSame()
        {
            // Every option ticked, as RunEditor's ActivityChanging writes it.
            AmlParam step = Host.Params("FILE", "\"C:\\Tools\\job.bat\" -q", "SINGLEINSTANCE", "True", "COMPAREBYNAME", "True",
                "WINDOWSTARTUP", WindowStateType.MinimizeWindow.GetParameter(), "DEFAULTFOLDER", "C:\\Tools",
                "WAITFOREND", "True", "RESULTVARIABLE", "rc", "TERMINATEAFTERTIMEOUT", "True",
                "TERMINATEAFTERTIMEOUTLENGTH", "30", "TERMINATEAFTERTIMEOUTSCALE", TimeScaleType.Seconds.GetParameter(),
                "PROCESSIDVARIABLE", "pid", "RESULTDATASET", "ds", "WINDOWCLASSVARIABLE", "cls",
                "WINDOWHANDLEVARIABLE", "hwnd", "WINDOWTITLEVARIABLE", "title", "DOS", "True",
                "OUTPUTVARIABLE", "out", "OUTPUTFILE", "out.txt", "OVERWRITEOUTPUTFILE", "True",
                "ERRORVARIABLE", "err", "ERRORFILE", "err.txt", "OVERWRITEERRORFILE", "False");

            // Loads through Host.Load with the activity type rather than through the RunBinder
            // constructor that the later tests use.
            RunBinder binder = Host.Load<RunBinder>(typeof(RunActivity), step);

            // Here WAITFOREND set to True yields WaitForCompletion; the last test shows it also
            // wins over a false WAITFORINPUT.
            Assert.Equal(PostRunAction.WaitForCompletion, binder.PostRun);
            Assert.Equal(ApplicationRunType.WaitForReturn, binder.RunAs);
            // The parameter is stored as MinimizeWindow while the binder exposes Minimized, so the
            // two enums are translated both ways.
            Assert.Equal(WindowStateType.Minimized, binder.WindowState);
            Assert.Equal(TimeScaleType.Seconds, binder.TerminateAfterScale);
            Assert.True(binder.CompareByName && binder.PopulateDataset && binder.CaptureStdErrToFile);
            // Comparing dictionaries checks that every key and value survives the round trip
            // unchanged, whatever order Save emits them in.
            Assert.Equal(step.ToDictionary(p => p.Key, p => p.Value), Host.Save(binder).ToDictionary(p => p.Key, p => p.Value));
        }

        [Fact]
        public void SplitViewEditsAreSaved()
        {
            RunBinder binder = new RunBinder(Host.Params("FILE", "notepad.exe"));
            List<string> changed = new List<string>();
            // Recording property names lets the test confirm that setters called from code raise
            // PropertyChanged, which bindings depend on.
            binder.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            // What RunOverview sets from code and RunDetail through its bindings.
            binder.CommandLine = "\"C:\\Docs\\a.txt\"";
            // WaitForCompletion as RunAs is saved as ASEXPLORER True while WAITFOREND stays False,
            // so RunAs and PostRun are stored under separate keys.
            binder.RunAs = ApplicationRunType.WaitForCompletion;
            binder.StartupFolder = "C:\\Docs";
            binder.WindowState = WindowStateType.Hidden;
            binder.PopulateExitCode = true;
            binder.ExitCodeVariable = "rc";
            binder.TerminateProcess = true;
            // The length is a string and the scale is never set, so the saved
            // TERMINATEAFTERTIMEOUTSCALE shows the default Minutes.
            binder.TerminateAfterLength = "5";
            binder.CaptureStdOutToFile = true;
            binder.StdOutFile = "log.txt";

            Assert.Contains("CommandLine", changed);
            Assert.Contains("RunAs", changed);
            // Exact equality also proves what is absent: FILE holds the new CommandLine instead of
            // notepad.exe, Hidden is stored as HideWindow, and unticked options such as
            // COMPAREBYNAME or error capture write no key.
            Assert.Equal(new Dictionary<string, string>
            {
                { "FILE", "\"C:\\Docs\\a.txt\"" }, { "SINGLEINSTANCE", "False" }, { "WINDOWSTARTUP", WindowStateType.HideWindow.GetParameter() },
                { "DEFAULTFOLDER", "C:\\Docs" }, { "WAITFOREND", "False" }, { "RESULTVARIABLE", "rc" },
                { "TERMINATEAFTERTIMEOUT", "True" }, { "TERMINATEAFTERTIMEOUTLENGTH", "5" },
                { "TERMINATEAFTERTIMEOUTSCALE", TimeScaleType.Minutes.GetParameter() }, { "ASEXPLORER", "True" },
                { "OUTPUTFILE", "log.txt" }, { "OVERWRITEOUTPUTFILE", "False" }
            }, Host.Save(binder).ToDictionary(p => p.Key, p => p.Value));
        }

        [Fact]
        public void ParametersAreWrittenOnlyWhenRunEditorWritesThem()
        {
            // Defaults: only FILE, SINGLEINSTANCE and WAITFOREND are written.
            Assert.Equal(new[] { "FILE", "SINGLEINSTANCE", "WAITFOREND" }, Host.Save(new RunBinder(Host.Params("FILE", "a.exe"))).Select(p => p.Key).OrderBy(k => k));

            // COMPAREBYNAME is read and written only with single instance; WAITFORINPUT only as false;
            // an explicit ShowWindow and Plain are not stored; unticked values are dropped.
            AmlParam saved = Host.Save(new RunBinder(Host.Params("FILE", "a.exe", "COMPAREBYNAME", "True",
                "WAITFORINPUT", "True", "WINDOWSTARTUP", "ShowWindow", "TERMINATEAFTERTIMEOUT", "False",
                "TERMINATEAFTERTIMEOUTLENGTH", "9", "OVERWRITEOUTPUTFILE", "True")));
            // Each extra input key is dropped here: COMPAREBYNAME lacks single instance,
            // WAITFORINPUT is true, ShowWindow is not stored, and the timeout length and overwrite
            // flag belong to unticked options.
            Assert.Equal(new[] { "FILE", "SINGLEINSTANCE", "WAITFOREND" }, saved.Select(p => p.Key).OrderBy(k => k));

            // A false WAITFORINPUT is kept; WAITFOREND wins over it.
            RunBinder noWait = new RunBinder(Host.Params("WAITFORINPUT", "False"));
            // With no WAITFOREND key, a false WAITFORINPUT alone makes the binder not wait.
            Assert.Equal(PostRunAction.DoNotWait, noWait.PostRun);
            Assert.Equal("False", Host.Save(noWait).GetString("WAITFORINPUT"));
            // Adding WAITFOREND True to the same input switches it to WaitForCompletion.
            Assert.Equal(PostRunAction.WaitForCompletion, new RunBinder(Host.Params("WAITFORINPUT", "False", "WAITFOREND", "True")).PostRun);

            // RESULTVARIABLE's presence ticks the option, even empty; the other values tick only when not empty.
            RunBinder empty = new RunBinder(Host.Params("RESULTVARIABLE", "", "PROCESSIDVARIABLE", "", "ASEXPLORER", "True", "DOS", "True"));
            Assert.True(empty.PopulateExitCode);
            Assert.False(empty.PopulateProcessId);
            // ASEXPLORER and DOS are both True, yet RunAs reads as FromDos, so DOS takes
            // precedence when loading.
            Assert.Equal(ApplicationRunType.FromDos, empty.RunAs);
            saved = Host.Save(empty);
            Assert.Contains(new KeyValuePair<string, string>("RESULTVARIABLE", string.Empty), saved);
            // ASEXPLORER is not written back because RunAs became FromDos, and the empty
            // process-id variable left its option unticked.
            Assert.False(saved.Has("PROCESSIDVARIABLE") || saved.Has("ASEXPLORER"));
        }
    }
}
