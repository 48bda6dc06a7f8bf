using System;
using System.Collections.Generic;

namespace BelveNex.Plugins.SystemPlugin.ServiceManagers
{
    /// <summary>
    /// A connection to one computer that lists its processes and services. Connect before
    /// listing; Dispose (or Disconnect) ends the connection.
    /// </summary>
    public abstract class SystemManager : IDisposable
    {
        public abstract void Connect();

        public abstract void Disconnect();

        /// <summary>The running processes; sorted by name (then id) when <paramref name="sortByName"/> is set.</summary>
        public abstract List<ProcessInfo> FindAllProcesses(bool sortByName);

        /// <summary>The names of the installed services, with the device drivers when
        /// <paramref name="includeDevices"/> is set, sorted.</summary>
        public abstract List<string> FindAllServices(bool includeDevices);

        public void Dispose()
        {
            Disconnect();
        }

        protected static List<ProcessInfo> Sort(List<ProcessInfo> processes, bool sortByName)
        {
            if (sortByName)
            {
                processes.Sort(delegate(ProcessInfo x, ProcessInfo y)
                {
                    int result = string.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);
                    return result != 0 ? result : x.Id.CompareTo(y.Id);
                });
            }

            return processes;
        }

        protected static List<string> Sort(List<string> names)
        {
            names.Sort(StringComparer.OrdinalIgnoreCase);
            return names;
        }
    }
}
