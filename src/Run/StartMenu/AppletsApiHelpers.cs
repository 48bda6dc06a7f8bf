/*
 * Message codes and the info record used when talking to Control Panel applets, with values
 * matching the native Win32 constants.
 */
using System;

namespace BelveNex.Plugins.SystemPlugin.UI.Run.StartMenu
{
    public enum AppletMessages
    {
        Initialize = 1,
        GetCount = 2,
        Inquire = 3,
        Select = 4,
        DoubleClick = 5,
        Stop = 6,
        Exit = 7,
        NewInquire = 8
    }

    /// <summary>
    /// Field order matches the native CPLINFO layout, so reordering fields would misread data
    /// filled in by an applet.
    /// </summary>
    public struct CPLINFO
    {
        public int IconResourceId;
        public int NameResourceId;
        public int InformationResourceId;
        public IntPtr AppletDefinedData;
    }
}
