/*
 * Declares late-bound COM interfaces for making shell shortcuts: CreateShortcut returns a dispatch
 * object that a caller casts to IWshShortcut to read or set the link's arguments, target, window
 * style and working directory.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;

namespace IWshRuntimeLibrary {
    /// <summary>
    /// Calls go through IDispatch by DispId, so each DispId must match the COM object's; with
    /// TypeIdentifier, the runtime treats this declaration as the same type as any other
    /// declaration carrying this GUID.
    /// </summary>
    [ComImport]
    [Guid("F935DC21-1CF0-11D0-ADB9-00C04FD58A0B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier]
    public interface IWshShell {
        /// <summary>
        /// Returns a plain IDispatch object, so the caller needs a cast to IWshShortcut.
        /// </summary>
        [DispId(1002)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        Object CreateShortcut([In][MarshalAs(UnmanagedType.BStr)]string PathLink);
    }

    [ComImport]
    [Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier]
    [DefaultMember("FullName")]
    public interface IWshShortcut {
        /// <summary>
        /// Getter and setter share one DispId, as a COM property's get and put use the same
        /// dispatch ID.
        /// </summary>
        string Arguments {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1000)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(1000)]
            set;
        }

        string TargetPath {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1005)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(1005)]
            set;
        }
        int WindowStyle {
            [DispId(1006)]
            get;
            [param: In]
            [DispId(1006)]
            set;
        }

        string WorkingDirectory {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1007)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(1007)]
            set;
        }
    }
}
