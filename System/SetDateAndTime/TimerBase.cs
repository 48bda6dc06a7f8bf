using System.Collections.Generic;
using Microsoft.Win32;

namespace BelveNex.Plugins.SystemPlugin.SetDateAndTime
{
    /// <summary>
    /// The internet time servers Windows offers.
    /// </summary>
    public static class TimerBase
    {
        const string ServersKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\DateTime\Servers";

        /// <summary>The time servers listed in the registry, in the order of their value names; the
        /// key's default value (the number of the chosen one) is left out. Empty when the key is missing.</summary>
        public static List<string> GetTimeServer()
        {
            List<string> servers = new List<string>();
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ServersKey))
            {
                if (key == null)
                    return servers;
                foreach (string name in key.GetValueNames())
                {
                    string server = key.GetValue(name) as string;
                    if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(server))
                        servers.Add(server);
                }
            }
            return servers;
        }
    }
}
