namespace BelveNex.Plugins.SystemPlugin.Display
{
    /// <summary>
    /// The current display mode of the primary display, each value as a decimal string.
    /// </summary>
    public static class DisplayClient
    {
        static NativeMethods.DEVMODE Current()
        {
            NativeMethods.DEVMODE devMode = NativeMethods.NewDevMode();
            NativeMethods.EnumDisplaySettings(null, NativeMethods.ENUM_CURRENT_SETTINGS, ref devMode);
            return devMode;
        }

        public static string Width()
        {
            return Current().dmPelsWidth.ToString();
        }

        public static string Height()
        {
            return Current().dmPelsHeight.ToString();
        }

        /// <summary>Bits per pixel.</summary>
        public static string bit()
        {
            return Current().dmBitsPerPel.ToString();
        }

        /// <summary>Refresh rate in hertz.</summary>
        public static string Frequency()
        {
            return Current().dmDisplayFrequency.ToString();
        }
    }
}
