using System;
using System.Collections.Generic;

namespace BelveNex.Plugins.SystemPlugin.Display
{
    /// <summary>
    /// The display modes the primary display supports and the display devices attached to the
    /// desktop, as the Display editor offers them.
    /// </summary>
    public static class DisplayBase
    {
        #region Modes

        /// <summary>Every display mode of the primary display.</summary>
        static List<NativeMethods.DEVMODE> Modes()
        {
            List<NativeMethods.DEVMODE> modes = new List<NativeMethods.DEVMODE>();
            NativeMethods.DEVMODE devMode = NativeMethods.NewDevMode();
            for (int i = 0; NativeMethods.EnumDisplaySettings(null, i, ref devMode); i++)
                modes.Add(devMode);
            return modes;
        }

        /// <summary>The distinct values of one field of the modes, as strings, in ascending order.</summary>
        static List<string> Distinct(Func<NativeMethods.DEVMODE, int> field)
        {
            SortedSet<int> values = new SortedSet<int>();
            foreach (NativeMethods.DEVMODE mode in Modes())
                values.Add(field(mode));
            List<string> result = new List<string>();
            foreach (int value in values)
                result.Add(value.ToString());
            return result;
        }

        /// <summary>The distinct resolutions (width, height), smallest first.</summary>
        static List<KeyValuePair<int, int>> Resolutions()
        {
            List<KeyValuePair<int, int>> resolutions = new List<KeyValuePair<int, int>>();
            foreach (NativeMethods.DEVMODE mode in Modes())
            {
                KeyValuePair<int, int> resolution = new KeyValuePair<int, int>(mode.dmPelsWidth, mode.dmPelsHeight);
                if (!resolutions.Contains(resolution))
                    resolutions.Add(resolution);
            }
            resolutions.Sort(delegate(KeyValuePair<int, int> a, KeyValuePair<int, int> b)
            {
                return a.Key != b.Key ? a.Key.CompareTo(b.Key) : a.Value.CompareTo(b.Value);
            });
            return resolutions;
        }

        #endregion

        #region Values

        /// <summary>The color depths (bits per pixel).</summary>
        public static List<string> GetAllBit()
        {
            return Distinct(mode => mode.dmBitsPerPel);
        }

        /// <summary>The refresh rates (hertz).</summary>
        public static List<string> GetAllFrequency()
        {
            return Distinct(mode => mode.dmDisplayFrequency);
        }

        public static List<string> GetAllWidth()
        {
            return Distinct(mode => mode.dmPelsWidth);
        }

        public static List<string> GetAllHeight()
        {
            return Distinct(mode => mode.dmPelsHeight);
        }

        /// <summary>The width of each resolution; parallel to <see cref="GetHeight"/>.</summary>
        public static List<string> GetWidth()
        {
            List<string> widths = new List<string>();
            foreach (KeyValuePair<int, int> resolution in Resolutions())
                widths.Add(resolution.Key.ToString());
            return widths;
        }

        /// <summary>The height of each resolution; parallel to <see cref="GetWidth"/>.</summary>
        public static List<string> GetHeight()
        {
            List<string> heights = new List<string>();
            foreach (KeyValuePair<int, int> resolution in Resolutions())
                heights.Add(resolution.Value.ToString());
            return heights;
        }

        /// <summary>The number of resolutions: the resolution slider's maximum.</summary>
        public static int TotalWidth()
        {
            return Resolutions().Count;
        }

        #endregion

        #region Devices

        /// <summary>The display devices the editor offers.</summary>
        public static List<string> GetAllDevice()
        {
            return DeviceName();
        }

        /// <summary>The names of the display devices attached to the desktop.</summary>
        public static List<string> DeviceName()
        {
            List<string> names = new List<string>();
            NativeMethods.DISPLAY_DEVICE device = new NativeMethods.DISPLAY_DEVICE();
            device.cb = System.Runtime.InteropServices.Marshal.SizeOf(typeof(NativeMethods.DISPLAY_DEVICE));
            for (int i = 0; NativeMethods.EnumDisplayDevices(null, i, ref device, 0); i++)
            {
                if ((device.StateFlags & NativeMethods.DISPLAY_DEVICE_ATTACHED_TO_DESKTOP) != 0)
                    names.Add(device.DeviceName);
            }
            return names;
        }

        #endregion
    }
}
