/*
 * Round-trips the service step binders through Host.Save and back, checking that each editor
 * field, from install settings to the remote account, is written and read again. Most tests load a
 * fresh binder from an empty AmlParam with Host.Load and the activity type, set properties, then
 * rebuild a binder from the saved parameters and compare. The remote test also checks the exact
 * set of saved keys, and the last test checks how the IsLocal and UseRemote flags affect each
 * other.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using BelveNex.Plugins.SystemPlugin.Actions.Services;
using BelveNex.Plugins.SystemPlugin.Activities.Services;
using BelveNex.Plugins.SystemPlugin.Binders.Services;
using Xunit;

namespace BelveNex.Plugins.SystemPlugin.Tests
{
    public class ServicesTests
    {
        [Fact]
        public void InstallSavesTheServiceDefinition()
        {
            // An empty parameter set shows the defaults: automatic start, own process and normal
            // error control, all System.ServiceProcess enum values.
            InstallBinder binder = Host.Load<InstallBinder>(typeof(InstallActivity), new AmlParam());
            Assert.Equal(ServiceStartMode.Automatic, binder.StartMode);
            Assert.Equal(ServiceType.Win32OwnProcess, binder.ServiceType);
            Assert.Equal(ServiceErrorControl.Normal, binder.ErrorControl);
            binder.ServicePath = @"C:\svc\svc.exe";
            binder.DisplayName = "My service";
            binder.ServiceUsername = @".\svcuser";
            binder.ServicePassword = "pw";
            binder.StartMode = ServiceStartMode.Manual;
            binder.ServiceType = ServiceType.Win32ShareProcess;
            binder.ErrorControl = ServiceErrorControl.Ignore;
            binder.Interactive = true;

            // Rebuilding with the constructor rather than Host.Load checks that the saved
            // parameters alone carry every field.
            InstallBinder loaded = new InstallBinder(Host.Save(binder));
            // Joining the four strings lets one assertion report all of them whenever any one
            // differs.
            Assert.Equal(@"C:\svc\svc.exe|My service|.\svcuser|pw",
                string.Join("|", loaded.ServicePath, loaded.DisplayName, loaded.ServiceUsername, loaded.ServicePassword));
            Assert.Equal(ServiceStartMode.Manual, loaded.StartMode);
            Assert.Equal(ServiceType.Win32ShareProcess, loaded.ServiceType);
            Assert.Equal(ServiceErrorControl.Ignore, loaded.ErrorControl);
            Assert.True(loaded.Interactive);
        }

        [Fact]
        public void ListSavesTheDatasetAndDevices()
        {
            ListBinder binder = Host.Load<ListBinder>(typeof(ListActivity), new AmlParam());
            binder.Dataset = "services";
            binder.ListDevices = true;

            ListBinder loaded = new ListBinder(Host.Save(binder));
            Assert.Equal("services", loaded.Dataset);
            Assert.True(loaded.ListDevices);
        }

        /// <summary>
        /// Pause, resume, start and uninstall all edit through ServiceControlBinder, so one theory
        /// covers each activity.
        /// </summary>
        [Theory]
        [InlineData(typeof(PauseActivity))]
        [InlineData(typeof(ResumeActivity))]
        [InlineData(typeof(StartActivity))]
        [InlineData(typeof(UninstallActivity))]
        public void ServiceStepsSaveTheServiceName(Type activity)
        {
            ServiceControlBinder binder = Host.Load<ServiceControlBinder>(activity, new AmlParam());
            binder.ServiceName = "Spooler";
            binder.ShowDevices = true;

            // Reloading uses Host.Load with the same activity type, since ServiceControlBinder is
            // shared by all four.
            ServiceControlBinder loaded = Host.Load<ServiceControlBinder>(activity, Host.Save(binder));
            Assert.Equal("Spooler", loaded.ServiceName);
            Assert.True(loaded.ShowDevices);
        }

        [Fact]
        public void StopSavesStopDependents()
        {
            StopBinder binder = Host.Load<StopBinder>(typeof(StopActivity), new AmlParam());
            binder.ServiceName = "W32Time";
            binder.StopDependents = true;

            StopBinder loaded = new StopBinder(Host.Save(binder));
            Assert.Equal("W32Time", loaded.ServiceName);
            Assert.True(loaded.StopDependents);
        }

        [Fact]
        public void StateSavesTheVariable()
        {
            StateBinder binder = Host.Load<StateBinder>(typeof(StateActivity), new AmlParam());
            binder.ServiceName = "W32Time";
            binder.VariableName = "state";

            StateBinder loaded = new StateBinder(Host.Save(binder));
            Assert.Equal("W32Time", loaded.ServiceName);
            Assert.Equal("state", loaded.VariableName);
        }

        /// <summary>
        /// Both cases start from identical parameters that include account details, so any
        /// difference in saved keys comes from the remote choice alone.
        /// </summary>
        [Theory]
        [InlineData(true, "REMOTE MACHINENAME USERNAME DOMAIN PASSWORD SERVICENAME SHOWDEVICES")]
        [InlineData(false, "REMOTE SERVICENAME SHOWDEVICES")]
        public void OnlyARemoteStepSavesTheAccount(bool remote, string expected)
        {
            StartBinder binder = new StartBinder(Host.Params("MACHINENAME", "server", "USERNAME", "admin", "DOMAIN", "corp",
                "PASSWORD", "secret", "SERVICENAME", "Spooler"));
            // Local is chosen by setting IsLocal rather than by clearing UseRemote; the last test
            // shows that clearing IsLocal does not tick UseRemote.
            if (remote)
                binder.UseRemote = true;
            else
                binder.IsLocal = true;

            List<string> names = new List<string>();
            foreach (KeyValuePair<string, string> value in Host.Save(binder))
                names.Add(value.Key);
            // Both lists are sorted because Assert.Equal compares lists element by element in
            // order.
            names.Sort();
            List<string> expectedNames = new List<string>(expected.Split(' '));
            expectedNames.Sort();
            Assert.Equal(expectedNames, names);

            StartBinder loaded = new StartBinder(Host.Save(binder));
            Assert.Equal(remote, loaded.UseRemote);
            Assert.Equal(!remote, loaded.IsLocal);
            // A local step saves no PASSWORD, so the reloaded password is empty instead of the
            // value given at construction.
            Assert.Equal(remote ? "secret" : string.Empty, loaded.RemotePassword);
        }

        [Fact]
        public void UncheckingLocalLeavesTheChoiceToRemote()
        {
            // Clearing IsLocal leaves both flags false, while setting UseRemote clears IsLocal, so
            // the two flags are not simple inverses.
            PauseBinder binder = new PauseBinder(new AmlParam());
            binder.IsLocal = false;
            Assert.False(binder.UseRemote);
            binder.UseRemote = true;
            Assert.False(binder.IsLocal);
        }
    }
}
