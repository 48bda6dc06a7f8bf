using System.Collections.Generic;
using System.Drawing.Printing;

namespace BelveNex.Plugins.SystemPlugin.Printer
{
    /// <summary>
    /// What the printer editors read from this computer's printers.
    /// </summary>
    public static class PrinterBase
    {
        /// <summary>
        /// The names of the printers installed on this computer, in the order the system lists them.
        /// </summary>
        public static List<string> GetPrinterNames()
        {
            List<string> names = new List<string>();
            foreach (string name in PrinterSettings.InstalledPrinters)
            {
                names.Add(name);
            }
            return names;
        }
    }
}
