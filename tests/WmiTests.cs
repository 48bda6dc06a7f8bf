/*
 * Checks that the WMI query binder starts local on root\cimv2, and that a remote query keeps its
 * namespace, dataset and account after Host.Save and a reload through the constructor.
 */
using System.Collections.ObjectModel;
using BelveNex.Plugins.SystemPlugin.Activities.WMI;
using BelveNex.Plugins.SystemPlugin.Binders.WMI;
using Xunit;

namespace BelveNex.Plugins.SystemPlugin.Tests
{
    public class WmiTests
    {
        [Fact]
        public void WMIQueryEditorKeepsQueryDatasetAndRemoteComputer()
        {
            WMIQueryBinder binder = Host.Load<WMIQueryBinder>(typeof(WMIQueryActivity), new AmlParam());
            Assert.Equal(@"root\cimv2", binder.Namespace);
            Assert.True(binder.IsLocal);

            // What the query builder sends back, then what the user types.
            binder.Namespaces = new ObservableCollection<string> { @"root\cimv2", @"root\wmi" };
            binder.Namespace = @"root\wmi";
            // The line break and tab show that multi-line query text is stored unchanged.
            binder.Query = "SELECT * \r\n\tFROM MSAcpi_ThermalZoneTemperature";
            binder.Dataset = "zones";
            binder.IsRemote = true;
            binder.MachineName = "host1";
            binder.DomainName = "corp";
            binder.Username = "admin";
            binder.Password = "secret";

            WMIQueryBinder loaded = new WMIQueryBinder(Host.Save(binder));
            Assert.Equal(new[] { @"root\wmi", binder.Query, "zones", "host1", "corp", "admin", "secret" },
                new[] { loaded.Namespace, loaded.Query, loaded.Dataset, loaded.MachineName, loaded.DomainName, loaded.Username, loaded.Password });
            // IsRemote itself must reload as true, not only the machine and account fields.
            Assert.True(loaded.IsRemote);
        }
    }
}
