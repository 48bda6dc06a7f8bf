/*
 * Declares the user32 calls and structures the display classes use: EnumDisplaySettings lists
 * modes, EnumDisplayDevices lists devices, and ChangeDisplaySettings tests or applies a mode.
 * NewDevMode prepares the DEVMODE that the mode calls fill or read.
 */
using System;
using System.Runtime.InteropServices;

namespace BelveNex.Plugins.SystemPlugin.Display
{
    /// <summary>
    /// The user32 display functions and structures the display helpers call.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Passed as the mode number, this value asks for the current mode instead of an entry of
        /// the mode list.
        /// </summary>
        public const int ENUM_CURRENT_SETTINGS = -1;

        /// <summary>
        /// These flags go into dmFields to tell ChangeDisplaySettings which fields of the DEVMODE
        /// to read; RuntimeResolution sets all four.
        /// </summary>
        public const int DM_BITSPERPEL = 0x40000;
        public const int DM_PELSWIDTH = 0x80000;
        public const int DM_PELSHEIGHT = 0x100000;
        public const int DM_DISPLAYFREQUENCY = 0x400000;

        /// <summary>
        /// With this flag, ChangeDisplaySettings only checks that the mode would work and leaves
        /// the display unchanged.
        /// </summary>
        public const int CDS_TEST = 0x2;
        public const int DISP_CHANGE_SUCCESSFUL = 0;

        /// <summary>
        /// A StateFlags bit that DeviceName uses to keep only the devices that are part of the
        /// desktop.
        /// </summary>
        public const int DISPLAY_DEVICE_ATTACHED_TO_DESKTOP = 0x1;

        /// <summary>
        /// The field order and sizes must match the native structure, because the structure is
        /// marshalled by position. A shifted field would give wrong widths, heights or rates.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct DEVMODE
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string dmDeviceName;
            public short dmSpecVersion;
            public short dmDriverVersion;
            public short dmSize;
            public short dmDriverExtra;
            public int dmFields;
            public int dmPositionX;
            public int dmPositionY;
            public int dmDisplayOrientation;
            public int dmDisplayFixedOutput;
            public short dmColor;
            public short dmDuplex;
            public short dmYResolution;
            public short dmTTOption;
            public short dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string dmFormName;
            public short dmLogPixels;
            public int dmBitsPerPel;
            public int dmPelsWidth;
            public int dmPelsHeight;
            public int dmDisplayFlags;
            public int dmDisplayFrequency;
            public int dmICMMethod;
            public int dmICMIntent;
            public int dmMediaType;
            public int dmDitherType;
            public int dmReserved1;
            public int dmReserved2;
            public int dmPanningWidth;
            public int dmPanningHeight;
        }

        /// <summary>
        /// The cb field must hold the marshalled size before each EnumDisplayDevices call;
        /// DeviceName sets it once before its loop.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct DISPLAY_DEVICE
        {
            public int cb;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string DeviceName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceString;
            public int StateFlags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceKey;
        }

        /// <summary>
        /// Returns false once the mode number is past the last mode, which is what ends the loop in
        /// DisplayBase.Modes.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool EnumDisplaySettings(string deviceName, int modeNum, ref DEVMODE devMode);

        /// <summary>
        /// Returns false past the last device, which ends the loop in DeviceName.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool EnumDisplayDevices(string device, int devNum, ref DISPLAY_DEVICE displayDevice, int flags);

        /// <summary>
        /// Returns a DISP_CHANGE code. Flags of 0 apply the mode for the session without storing
        /// it.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int ChangeDisplaySettings(ref DEVMODE devMode, int flags);

        /// <summary>A DEVMODE ready to be filled.</summary>
        public static DEVMODE NewDevMode()
        {
            DEVMODE devMode = new DEVMODE();
            // Both names start as 32 NUL characters, the length their ByValTStr fields are fixed
            // at.
            devMode.dmDeviceName = new string(new char[32]);
            devMode.dmFormName = new string(new char[32]);
            // The API reads dmSize to know how large a structure it was given, so this must be set
            // before any call.
            devMode.dmSize = (short)Marshal.SizeOf(typeof(DEVMODE));
            return devMode;
        }
    }
}
