using System;

namespace BelveNex.Plugins.SystemPlugin.Display
{
    /// <summary>
    /// Applies a display mode to the primary display at once, for this session; throws when the
    /// display refuses it.
    /// </summary>
    public class RuntimeResolution
    {
        public RuntimeResolution(int width, int height, int bits, int frequency)
        {
            NativeMethods.DEVMODE devMode = NativeMethods.NewDevMode();
            NativeMethods.EnumDisplaySettings(null, NativeMethods.ENUM_CURRENT_SETTINGS, ref devMode);
            devMode.dmPelsWidth = width;
            devMode.dmPelsHeight = height;
            devMode.dmBitsPerPel = bits;
            devMode.dmDisplayFrequency = frequency;
            devMode.dmFields = NativeMethods.DM_PELSWIDTH | NativeMethods.DM_PELSHEIGHT |
                NativeMethods.DM_BITSPERPEL | NativeMethods.DM_DISPLAYFREQUENCY;

            // The mode is tried first, so a refused one leaves the display as it was.
            int result = NativeMethods.ChangeDisplaySettings(ref devMode, NativeMethods.CDS_TEST);
            if (result == NativeMethods.DISP_CHANGE_SUCCESSFUL)
                result = NativeMethods.ChangeDisplaySettings(ref devMode, 0);
            if (result != NativeMethods.DISP_CHANGE_SUCCESSFUL)
                throw new InvalidOperationException(string.Format(
                    "The display mode {0} x {1}, {2} bits, {3} Hz was refused ({4}).", width, height, bits, frequency, result));
        }
    }

    /// <summary>
    /// Puts back the display mode the primary display had before a test.
    /// </summary>
    public class CResolution : RuntimeResolution
    {
        public CResolution(int width, int height, int bits, int frequency)
            : base(width, height, bits, frequency)
        {
        }
    }
}
