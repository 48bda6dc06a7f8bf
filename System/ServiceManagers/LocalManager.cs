/*
 * Lists this computer's processes and services directly, with no connection step. Each Process or
 * ServiceController is disposed once its name, and for processes its id, is copied out. Both lists
 * go through SystemManager's shared sorting.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceProcess;

namespace BelveNex.Plugins.SystemPlugin.ServiceManagers
{
    /// <summary>
    /// This computer's processes (System.Diagnostics) and services (System.ServiceProcess); it
    /// needs no connection, so Connect and Disconnect do nothing.
    /// </summary>
    public class LocalManager : SystemManager
    {
        public override void Connect()
        {
        }

        public override void Disconnect()
        {
        }

        public override List<ProcessInfo> FindAllProcesses(bool sortByName)
        {
            List<ProcessInfo> processes = new List<ProcessInfo>();
            foreach (Process process in Process.GetProcesses())
            {
                // The Process object is released as soon as its name and id are copied out.
                using (process)
                {
                    try
                    {
                        // Reading ProcessName of a process that has already exited throws
                        // InvalidOperationException. That process is then skipped, not added.
                        processes.Add(new ProcessInfo(process.ProcessName, process.Id));
                    }
                    catch (InvalidOperationException)
                    {
                        // The process ended while the list was read.
                    }
                }
            }

            return Sort(processes, sortByName);
        }

        public override List<string> FindAllServices(bool includeDevices)
        {
            List<string> names = new List<string>();
            // GetServices does not return driver services; GetDevices adds them only when asked,
            // into the same list.
            Add(names, ServiceController.GetServices());
            if (includeDevices)
                Add(names, ServiceController.GetDevices());
            // Services and drivers are sorted together, ignoring case.
            return Sort(names);
        }

        static void Add(List<string> names, ServiceController[] services)
        {
            foreach (ServiceController service in services)
            {
                // Each controller is disposed right after its ServiceName is read.
                using (service)
                    names.Add(service.ServiceName);
            }
        }
    }
}
