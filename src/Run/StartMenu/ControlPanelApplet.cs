using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace BelveNex.Plugins.SystemPlugin.UI.Run.StartMenu
{
    /// <summary>
    /// A Control Panel applet of a .cpl file in the system folder.
    /// </summary>
    public class ControlPanelApplet : IShortcut
    {
        #region Constants and Fields

        private const int IconSize = 16;

        private string mLabel;
        private string mTarget;
        private ImageSource mShortcutIcon;

        #endregion

        #region Constructor

        private ControlPanelApplet(string label, string target, ImageSource shortcutIcon)
        {
            mLabel = label;
            mTarget = target;
            mShortcutIcon = shortcutIcon;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the command line that opens the applet.
        /// </summary>
        public string Target
        {
            get { return mTarget; }
        }

        #endregion

        #region IShortcut Members

        public string Label
        {
            get { return mLabel; }
        }

        public ItemType ItemType
        {
            get { return ItemType.Shortcut; }
        }

        public ImageSource ShortcutIcon
        {
            get { return mShortcutIcon; }
        }

        #endregion

        #region Applet Loading

        /// <summary>
        /// Reads the applets of the .cpl files in the system folder. A file that cannot be loaded
        /// or does not answer the applet messages is left out.
        /// </summary>
        public static List<IStartMenuItem> GetApplets()
        {
            List<IStartMenuItem> applets = new List<IStartMenuItem>();
            string[] files;
            try
            {
                files = Directory.GetFiles(Environment.SystemDirectory, "*.cpl");
            }
            catch (Exception)
            {
                return applets;
            }

            foreach (string file in files)
            {
                try
                {
                    LoadApplets(file, applets);
                }
                catch (Exception) { }
            }
            return applets;
        }

        /// <summary>
        /// Loads one .cpl file and asks it through CPlApplet for its applets' names and icons.
        /// </summary>
        private static void LoadApplets(string file, List<IStartMenuItem> applets)
        {
            IntPtr module = LoadLibraryEx(file, IntPtr.Zero, LoadLibraryExFlags.LOAD_WITH_ALTERED_SEARCH_PATH);
            if (module == IntPtr.Zero)
                return;

            try
            {
                IntPtr proc = GetProcAddress(module, "CPlApplet");
                if (proc == IntPtr.Zero)
                    return;

                CPlAppletProc cplApplet = (CPlAppletProc)Marshal.GetDelegateForFunctionPointer(proc, typeof(CPlAppletProc));
                if (cplApplet(IntPtr.Zero, AppletMessages.Initialize, IntPtr.Zero, IntPtr.Zero) == 0)
                    return;

                IntPtr info = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CPLINFO)));
                try
                {
                    int count = cplApplet(IntPtr.Zero, AppletMessages.GetCount, IntPtr.Zero, IntPtr.Zero);
                    for (int index = 0; index < count; index++)
                    {
                        cplApplet(IntPtr.Zero, AppletMessages.Inquire, new IntPtr(index), info);
                        CPLINFO cplInfo = (CPLINFO)Marshal.PtrToStructure(info, typeof(CPLINFO));

                        StringBuilder name = new StringBuilder(260);
                        if (cplInfo.NameResourceId == 0 || LoadString(module, cplInfo.NameResourceId, name, name.Capacity) <= 0)
                            continue;

                        string target = "control.exe " + Path.GetFileName(file) + ",@" + index;
                        applets.Add(new ControlPanelApplet(name.ToString(), target, LoadIcon(module, cplInfo.IconResourceId)));
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(info);
                    cplApplet(IntPtr.Zero, AppletMessages.Exit, IntPtr.Zero, IntPtr.Zero);
                }
            }
            finally
            {
                FreeLibrary(module);
            }
        }

        /// <summary>
        /// Loads an icon resource of the module as a frozen image; null when it has none.
        /// </summary>
        private static ImageSource LoadIcon(IntPtr module, int iconResourceId)
        {
            if (iconResourceId == 0)
                return null;

            IntPtr icon = LoadImage(module, new IntPtr(iconResourceId), IMAGE.ICON, IconSize, IconSize, LR.DEFAULTCOLOR);
            if (icon == IntPtr.Zero)
                return null;

            try
            {
                BitmapSource source = Imaging.CreateBitmapSourceFromHIcon(icon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                source.Freeze();
                return source;
            }
            finally
            {
                DestroyIcon(icon);
            }
        }

        #endregion

        #region Native Methods

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int CPlAppletProc(IntPtr hwndCpl, AppletMessages msg, IntPtr lParam1, IntPtr lParam2);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadLibraryEx(string lpFileName, IntPtr hFile, LoadLibraryExFlags dwFlags);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool FreeLibrary(IntPtr hModule);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int LoadString(IntPtr hInstance, int uID, StringBuilder lpBuffer, int nBufferMax);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadImage(IntPtr hinst, IntPtr lpszName, IMAGE uType, int cxDesired, int cyDesired, LR fuLoad);

        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DestroyIcon(IntPtr hIcon);

        #endregion
    }
}
