using System;
using System.Collections.ObjectModel;
using System.Reflection;
using BelveNex.Plugins;
using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Activities.WMI;
using BelveNex.Plugins.SystemPlugin.Binders.WMI;
using Xunit;

namespace BelveNex.Plugins.SystemPlugin.Tests
{
    public class WmiTests
    {
        static AmlParam Save(ActivityBinder binder)
        {
            AmlParam saved = new AmlParam();
            binder.Save(saved, null);
            binder.Save(saved, null);
            return saved;
        }

        [Fact]
        public void WMIQueryEditorKeepsQueryDatasetAndRemoteComputer()
        {
            ActivityAttribute activity = typeof(WMIQueryActivity).GetCustomAttribute<ActivityAttribute>();
            Assert.Equal(typeof(WMIAction), activity.Action);
            WMIQueryBinder binder = Assert.IsType<WMIQueryBinder>(Activator.CreateInstance(activity.Binder, new AmlParam()));
            Assert.Equal(@"root\cimv2", binder.Namespace);
            Assert.True(binder.IsLocal);

            // What the query builder sends back, then what the user types.
            binder.Namespaces = new ObservableCollection<string> { @"root\cimv2", @"root\wmi" };
            binder.Namespace = @"root\wmi";
            binder.Query = "SELECT * \r\n\tFROM MSAcpi_ThermalZoneTemperature";
            binder.Dataset = "zones";
            binder.IsRemote = true;
            binder.MachineName = "host1";
            binder.DomainName = "corp";
            binder.Username = "admin";
            binder.Password = "secret";

            AmlParam saved = Save(binder);
            WMIQueryBinder loaded = new WMIQueryBinder(saved);
            Assert.Equal(new[] { @"root\wmi", binder.Query, "zones", "host1", "corp", "admin", "secret" },
                new[] { loaded.Namespace, loaded.Query, loaded.Dataset, loaded.MachineName, loaded.DomainName, loaded.Username, loaded.Password });
            Assert.True(loaded.IsRemote);
        }

        [Fact]
        public void WMIQueryBinderLocalScopeLeavesRemoteValuesOut()
        {
            AmlParam parameters = new AmlParam();
            parameters.Set("NAMESPACE", @"root\default");
            parameters.Set("MACHINESCOPE", "Remote");
            parameters.Set("MACHINENAME", "host1");
            parameters.Set("PASSWORD", "secret");
            WMIQueryBinder binder = new WMIQueryBinder(parameters);
            Assert.Equal(@"root\default", binder.Namespace);
            Assert.Equal(MachineScopes.Remote, binder.MachineScopes);

            binder.IsLocal = true;
            binder.Password = null;
            Assert.Equal(string.Empty, binder.Password);
            AmlParam saved = Save(binder);
            Assert.Equal(MachineScopes.Local, saved.GetEnum<MachineScopes>("MACHINESCOPE", true));
            Assert.False(saved.Has("MACHINENAME") || saved.Has("PASSWORD"));
            Assert.Equal(@"root\default", saved.GetString("NAMESPACE"));
        }
    }
}
