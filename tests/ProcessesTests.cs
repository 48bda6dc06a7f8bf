/*
 * Round-trips the process step binders through Host.Load and Host.Save, checking which parameter
 * names each writes depending on locality, search criteria and option checkboxes. One theory lists
 * the exact saved keys of a ProcessSearchBinder for three cases. The radio test shows that
 * unchecking a button leaves the enum as the checked one set it. The last test connects a
 * LocalManager, lists this machine's processes and checks that this test process appears and the
 * list is ordered by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using BelveNex.Plugins.SystemPlugin.Actions.Processes;
using BelveNex.Plugins.SystemPlugin.Activities.Processes;
using BelveNex.Plugins.SystemPlugin.Binders.Processes;
using BelveNex.Plugins.SystemPlugin.ServiceManagers;
using Xunit;

namespace BelveNex.Plugins.SystemPlugin.Tests
{
    public class ProcessesTests
    {
        [Fact]
        public void CreateSavesTheProgramAndTheRemoteAccount()
        {
            CreateBinder binder = Host.Load<CreateBinder>(typeof(CreateActivity), Host.Params("EXECUTABLE", @"C:\Tools\app.exe", "ARGUMENTS", "/q"));
            // Priority reads as Normal when no priority was stored.
            Assert.Equal(ProcessPriorityClass.Normal, binder.Priority);
            binder.WorkingDirectory = @"C:\Tools";
            binder.Priority = ProcessPriorityClass.High;
            binder.VariableName = "pid";
            // The four remote values are joined with | below so one assertion compares them all.
            binder.IsRemote = true;
            binder.RemoteMachine = "server";
            binder.RemoteDomain = "corp";
            binder.RemoteUsername = "admin";
            binder.RemotePassword = "secret";

            AmlParam saved = Host.Save(binder);
            Assert.Equal(@"C:\Tools\app.exe", saved.GetString("EXECUTABLE"));
            Assert.Equal("/q", saved.GetString("ARGUMENTS"));
            CreateBinder loaded = new CreateBinder(saved);
            Assert.Equal(@"C:\Tools", loaded.WorkingDirectory);
            Assert.Equal(ProcessPriorityClass.High, loaded.Priority);
            Assert.Equal("pid", loaded.VariableName);
            Assert.True(loaded.IsRemote);
            Assert.Equal("server|corp|admin|secret", string.Join("|", loaded.RemoteMachine, loaded.RemoteDomain, loaded.RemoteUsername, loaded.RemotePassword));
        }

        [Fact]
        public void EndSavesTheProcessIdAndHowToEndIt()
        {
            EndBinder binder = Host.Load<EndBinder>(typeof(EndActivity), Host.Params("PROCESSNAME", "notepad"));
            // PROCESSNAME alone makes the binder find by name. After switching to FindById, the
            // saved name is dropped and ProcessName reloads empty.
            Assert.True(binder.FindByName);
            binder.FindById = true;
            binder.ProcessId = "1234";
            binder.TerminationType = TerminationType.ProcessTree;
            binder.SendClose = true;

            EndBinder loaded = new EndBinder(Host.Save(binder));
            Assert.Equal(ProcessCriteria.ByProcessId, loaded.SearchCriteria);
            Assert.Equal("1234", loaded.ProcessId);
            Assert.Equal(string.Empty, loaded.ProcessName);
            Assert.Equal(TerminationType.ProcessTree, loaded.TerminationType);
            Assert.True(loaded.SendClose);
            // No remote machine was chosen, so IsLocal reads true after the reload.
            Assert.True(loaded.IsLocal);
        }

        [Fact]
        public void GetInfoOfAllProcessesSavesNoNameOrId()
        {
            // Loaded with both a name and an id; choosing FindAll keeps both out of the save.
            GetInfoBinder binder = Host.Load<GetInfoBinder>(typeof(GetInfoActivity), Host.Params("PROCESSNAME", "notepad", "PROCESSID", "12"));
            binder.FindAll = true;
            binder.Dataset = "info";
            binder.UseWmi = true;

            AmlParam saved = Host.Save(binder);
            Assert.False(saved.Has("PROCESSNAME"));
            Assert.False(saved.Has("PROCESSID"));
            GetInfoBinder loaded = new GetInfoBinder(saved);
            Assert.True(loaded.FindAll);
            Assert.Equal("info", loaded.Dataset);
            Assert.True(loaded.UseWmi);
        }

        [Theory]
        [InlineData(typeof(IfProcessRunningActivity))]
        [InlineData(typeof(WaitProcessActivity))]
        public void ProcessStateSavesTheNameAndTheDatasetOfIfRunningAndWait(Type activity)
        {
            // One ProcessStateBinder serves both the if-running and the wait activity, and
            // Host.Load checks that each activity names it and the Processes action.
            ProcessStateBinder binder = Host.Load<ProcessStateBinder>(activity, new AmlParam());
            binder.ProcessName = "notepad";
            binder.PopulateDataset = true;
            binder.Dataset = "state";

            ProcessStateBinder loaded = new ProcessStateBinder(Host.Save(binder));
            // With no criteria set, the search reads back as ByStartDisplayName.
            Assert.Equal(ProcessCriteria.ByStartDisplayName, loaded.SearchCriteria);
            Assert.Equal("notepad", loaded.ProcessName);
            Assert.True(loaded.PopulateDataset);
            Assert.Equal("state", loaded.Dataset);

            // Without the dataset option the name typed into it is not saved.
            loaded.PopulateDataset = false;
            Assert.False(Host.Save(loaded).Has("DATASET"));
        }

        [Fact]
        public void LoopProcessesSavesOnlyTheValuesWhoseOptionIsOn()
        {
            // Values are set for options both on and off. The save keeps VariableName and
            // IncludeMask and drops DATASET and EXCLUDEMASK, whose options stay off.
            LoopProcessesBinder binder = Host.Load<LoopProcessesBinder>(typeof(LoopProcessesActivity), new AmlParam());
            binder.PopulateVariable = true;
            binder.VariableName = "proc";
            binder.Dataset = "unused";
            binder.IsIncludeMaskSet = true;
            binder.IncludeMask = "note*";
            binder.ExcludeMask = "unused";
            binder.SortOrder = SortOrder.Descending;

            AmlParam saved = Host.Save(binder);
            Assert.False(saved.Has("DATASET"));
            Assert.False(saved.Has("EXCLUDEMASK"));
            LoopProcessesBinder loaded = new LoopProcessesBinder(saved);
            Assert.True(loaded.PopulateVariable);
            Assert.Equal("proc", loaded.VariableName);
            Assert.False(loaded.PopulateDataset);
            Assert.True(loaded.IsIncludeMaskSet);
            Assert.Equal("note*", loaded.IncludeMask);
            Assert.False(loaded.IsExcludeMaskSet);
            Assert.Equal(SortOrder.Descending, loaded.SortOrder);
        }

        [Fact]
        public void SetAffinitySavesTheProcessAndTheCpus()
        {
            SetAffinityBinder binder = Host.Load<SetAffinityBinder>(typeof(SetAffinityActivity), new AmlParam());
            binder.ProcessName = "notepad";
            binder.Cpus = "0,2";

            SetAffinityBinder loaded = new SetAffinityBinder(Host.Save(binder));
            Assert.Equal("notepad", loaded.ProcessName);
            Assert.Equal("0,2", loaded.Cpus);
            // No locality was set, so it reads back as Local.
            Assert.Equal(ProcessLocality.Local, loaded.Locality);
        }

        [Fact]
        public void SetPrioritySavesThePriority()
        {
            // SEARCHCRITERIA is stored as the enum name ByProcessId, and the id as text.
            SetPriorityBinder binder = Host.Load<SetPriorityBinder>(typeof(SetPriorityActivity), Host.Params("PROCESSID", "42", "SEARCHCRITERIA", "ByProcessId"));
            Assert.Equal(ProcessPriorityClass.Normal, binder.Priority);
            binder.Priority = ProcessPriorityClass.Idle;

            SetPriorityBinder loaded = new SetPriorityBinder(Host.Save(binder));
            Assert.Equal("42", loaded.ProcessId);
            Assert.Equal(ProcessPriorityClass.Idle, loaded.Priority);
        }

        /// <summary>
        /// Each case lists the keys a GetInfoBinder writes when loaded with every remote and search
        /// value. Local drops the machine, domain, user and password. ByProcessId keeps PROCESSID
        /// but not PROCESSNAME. AllProcesses keeps neither.
        /// </summary>
        [Theory]
        [InlineData(false, ProcessCriteria.ByStartDisplayName, "LOCALITY SEARCHCRITERIA PROCESSNAME")]
        [InlineData(true, ProcessCriteria.ByProcessId, "LOCALITY MACHINENAME DOMAIN USERNAME PASSWORD SEARCHCRITERIA PROCESSID")]
        [InlineData(false, ProcessCriteria.AllProcesses, "LOCALITY SEARCHCRITERIA")]
        public void LocalityAndCriteriaDecideWhichParametersAreWritten(bool remote, ProcessCriteria criteria, string expected)
        {
            AmlParam parameters = Host.Params("MACHINENAME", "server", "DOMAIN", "corp", "USERNAME", "admin", "PASSWORD", "secret",
                "PROCESSNAME", "notepad", "PROCESSID", "42");
            ProcessSearchBinder binder = new GetInfoBinder(parameters);
            binder.Locality = remote ? ProcessLocality.Remote : ProcessLocality.Local;
            binder.SearchCriteria = criteria;

            List<string> names = new List<string>();
            // DATASET and USEWMI are skipped because they do not depend on locality or criteria.
            // Both lists are sorted so that the order the save wrote the keys in does not matter.
            foreach (KeyValuePair<string, string> value in Host.Save(binder))
            {
                if (value.Key != "DATASET" && value.Key != "USEWMI")
                    names.Add(value.Key);
            }
            names.Sort();
            List<string> expectedNames = new List<string>(expected.Split(' '));
            expectedNames.Sort();
            Assert.Equal(expectedNames, names);
        }

        [Fact]
        public void RadioButtonsSetTheEnumOnlyWhenChecked()
        {
            // The stored locality is lower-case remote, yet it loads as Remote, as the check after
            // unchecking IsLocal shows.
            ProcessStateBinder binder = new ProcessStateBinder(Host.Params("LOCALITY", "remote"));
            List<string> changed = new List<string>();
            binder.PropertyChanged += delegate(object sender, PropertyChangedEventArgs e) { changed.Add(e.PropertyName); };

            // The group unchecks the other button: that leaves the value as the checked one set it.
            binder.IsLocal = false;
            Assert.Equal(ProcessLocality.Remote, binder.Locality);
            // Checking IsLocal clears IsRemote and raises its notification; clearing FindByName
            // after checking FindById leaves ByProcessId.
            binder.IsLocal = true;
            Assert.False(binder.IsRemote);
            binder.FindById = true;
            binder.FindByName = false;
            Assert.Equal(ProcessCriteria.ByProcessId, binder.SearchCriteria);
            Assert.Contains("IsRemote", changed);
            Assert.Contains("FindByName", changed);
        }

        [Fact]
        public void LocalManagerListsThisProcessSortedByName()
        {
            List<ProcessInfo> processes;
            // The manager is connected before listing and disposed by the using block; the
            // returned list is used only after disposal.
            using (SystemManager manager = new LocalManager())
            {
                manager.Connect();
                processes = manager.FindAllProcesses(true);
            }

            int id = Process.GetCurrentProcess().Id;
            ProcessInfo self = processes.Find(delegate(ProcessInfo p) { return p.Id == id; });
            Assert.NotNull(self);
            // A process's ToString returns its name.
            Assert.Equal(self.Name, self.ToString());
            // Each adjacent pair is compared ignoring case, so the list must be in non-descending
            // order by name.
            for (int i = 1; i < processes.Count; i++)
                Assert.True(string.Compare(processes[i - 1].Name, processes[i].Name, StringComparison.OrdinalIgnoreCase) <= 0);
        }
    }
}
