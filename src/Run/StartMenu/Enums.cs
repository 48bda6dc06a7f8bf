/*
 * Flag and value sets for the Win32 LoadImage and LoadLibraryEx calls, numbered like the native
 * constants.
 */
using System;

namespace BelveNex.Plugins.SystemPlugin.UI.Run.StartMenu
{
    [Flags]
    public enum LR
    {
        NONE = 0,
        CREATEDIBSECTION = 0x00002000,
        /// <summary>
        /// DEFAULTCOLOR, like NONE, is zero, so it adds no bit and HasFlag on it is always true.
        /// </summary>
        DEFAULTCOLOR = 0x00000000,
        DEFAULTSIZE = 0x00000040,
        LOADFROMFILE = 0x00000010,
        LOADMAP3DCOLORS = 0x00001000,
        LOADTRANSPARENT = 0x00000020,
        MONOCHROME = 0x00000001,
        SHARED = 0x00008000,
        VGACOLOR = 0x00000080,
    }

    public enum IMAGE
    {
        BITMAP = 0,
        ICON = 1,
        CURSOR = 2,
    }

    [Flags]
    public enum LoadLibraryExFlags
    {
        DONT_RESOLVE_DLL_REFERENCES = 0x00000001,
        /// <summary>
        /// Maps the module only to read its resources, without running its code.
        /// </summary>
        LOAD_LIBRARY_AS_DATAFILE = 0x00000002,
        LOAD_WITH_ALTERED_SEARCH_PATH = 0x00000008
    }
}
