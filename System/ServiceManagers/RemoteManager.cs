/*
 * Lists another computer's processes and services over WMI. Connect builds a scope on the
 * machine's root\cimv2 namespace with the stored account and opens it. Every Find call then runs
 * WQL through Query against that scope, so Connect must come first. Results are copied into plain
 * lists and sorted by SystemManager's helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;

namespace BelveNex.Plugins.SystemPlugin.ServiceManagers
{
    /// <summary>
    /// Another computer's processes and services over WMI (Win32_Process, Win32_Service,
    /// Win32_SystemDriver), connecting as the given domain user.
    /// </summary>
    public class RemoteManager : SystemManager
    {
        #region Fields

        readonly string mMachine;
        readonly string mDomain;
        readonly string mUser;
        readonly string mPassword;
        ManagementScope mScope;

        #endregion

        public RemoteManager(string machine, string domain, string user, string password)
        {
            mMachine = machine;
            mDomain = domain;
            mUser = user;
            mPassword = password;
        }

        public override void Connect()
        {
            ConnectionOptions options = new ConnectionOptions();
            options.Username = mUser;
            options.Password = mPassword;
            // When the domain is null or empty, no authority is set and the user name is sent as
            // given.
            if (!string.IsNullOrEmpty(mDomain))
                options.Authority = "ntlmdomain:" + mDomain;
            options.Impersonation = ImpersonationLevel.Impersonate;

            // For example, the machine srv01 gives the path \\srv01\root\cimv2.
            mScope = new ManagementScope(@"\\" + mMachine + @"\root\cimv2", options);
            mScope.Connect();
        }

        public override void Disconnect()
        {
            // Dropping the scope means Connect must run again before another Find call.
            mScope = null;
        }

        public override List<ProcessInfo> FindAllProcesses(bool sortByName)
        {
            List<ProcessInfo> processes = new List<ProcessInfo>();
            Query("SELECT Name, ProcessId FROM Win32_Process", delegate(ManagementBaseObject process)
            {
                // WMI names carry the ".exe" that the local list leaves out.
                string name = (string)process["Name"];
                // For example, notepad.exe becomes notepad, matching LocalManager's ProcessName.
                // Names with any other extension are kept whole.
                if (string.Equals(Path.GetExtension(name), ".exe", StringComparison.OrdinalIgnoreCase))
                    name = Path.GetFileNameWithoutExtension(name);
                // ProcessId arrives as a boxed uint, so it is unboxed as uint before the int cast.
                // A direct int cast would throw InvalidCastException.
                processes.Add(new ProcessInfo(name, (int)(uint)process["ProcessId"]));
            });

            return Sort(processes, sortByName);
        }

        public override List<string> FindAllServices(bool includeDevices)
        {
            List<string> names = new List<string>();
            // One delegate serves both queries, so drivers land in the same list as services and
            // are sorted with them.
            Action<ManagementBaseObject> addName = delegate(ManagementBaseObject service) { names.Add((string)service["Name"]); };
            Query("SELECT Name FROM Win32_Service", addName);
            // The driver query runs only when devices were asked for; otherwise only Win32_Service
            // is read.
            if (includeDevices)
                Query("SELECT Name FROM Win32_SystemDriver", addName);
            return Sort(names);
        }

        void Query(string query, Action<ManagementBaseObject> read)
        {
            // The searcher and its result collection are both disposed once the enumeration ends.
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(mScope, new ObjectQuery(query)))
            using (ManagementObjectCollection results = searcher.Get())
            {
                foreach (ManagementBaseObject result in results)
                {
                    // Each result is disposed right after the callback returns, so read must copy
                    // out the values it needs and not keep the object.
                    using (result)
                        read(result);
                }
            }
        }
    }
}
