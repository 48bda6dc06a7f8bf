using System;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using BelveNex.Utilities.WinApi.Enum;
using IWshRuntimeLibrary;

namespace BelveNex.Plugins.SystemPlugin.UI.Run.StartMenu
{
    /// <summary>
    /// A shortcut (.lnk) of the start menu, read through the Windows Script Host.
    /// </summary>
    public class StartMenuShortcut : IShortcut
    {
        #region Constants and Fields

        private static IWshShell mShell;

        private string mFileName;
        private string mLabel;
        private string mPath;
        private string mArguments;
        private string mWorkingDirectory;
        private SW mWindowStyle;
        private ImageSource mShortcutIcon;

        #endregion

        #region Constructor

        private StartMenuShortcut()
        {
        }

        /// <summary>
        /// Reads the shortcut at the given path.
        /// </summary>
        /// <param name="path">The path of the .lnk file.</param>
        /// <returns>The shortcut, or null when the file is not a readable shortcut.</returns>
        public static StartMenuShortcut Create(string path)
        {
            if (!".lnk".Equals(System.IO.Path.GetExtension(path), StringComparison.OrdinalIgnoreCase))
                return null;

            try
            {
                if (mShell == null)
                    mShell = (IWshShell)Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell", true));

                IWshShortcut link = (IWshShortcut)mShell.CreateShortcut(path);
                return new StartMenuShortcut
                {
                    mFileName = path,
                    mLabel = System.IO.Path.GetFileNameWithoutExtension(path),
                    mPath = link.TargetPath,
                    mArguments = string.IsNullOrEmpty(link.Arguments) ? null : link.Arguments,
                    mWorkingDirectory = link.WorkingDirectory,
                    mWindowStyle = (SW)link.WindowStyle
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the target the shortcut runs.
        /// </summary>
        public string Path
        {
            get { return mPath; }
        }

        /// <summary>
        /// Gets the shortcut's arguments; null when it has none.
        /// </summary>
        public string Arguments
        {
            get { return mArguments; }
        }

        public string WorkingDirectory
        {
            get { return mWorkingDirectory; }
        }

        public SW WindowStyle
        {
            get { return mWindowStyle; }
        }

        #endregion

        #region IShortcut Members

        /// <summary>
        /// Gets the label: the shortcut's file name without .lnk.
        /// </summary>
        public string Label
        {
            get { return mLabel; }
        }

        public ItemType ItemType
        {
            get { return ItemType.Shortcut; }
        }

        /// <summary>
        /// Gets the shortcut's icon, read when first shown.
        /// </summary>
        public ImageSource ShortcutIcon
        {
            get
            {
                if (mShortcutIcon == null && File.Exists(mFileName))
                {
                    try
                    {
                        using (System.Drawing.Icon icon = System.Drawing.Icon.ExtractAssociatedIcon(mFileName))
                        {
                            BitmapSource source = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                            source.Freeze();
                            mShortcutIcon = source;
                        }
                    }
                    catch (Exception) { }
                }
                return mShortcutIcon;
            }
        }

        #endregion

        #region Equality

        /// <summary>
        /// Shortcuts are equal by label, so the all-users and the user's copy of one shortcut show once.
        /// </summary>
        public override bool Equals(object obj)
        {
            StartMenuShortcut shortcut = obj as StartMenuShortcut;
            if (shortcut == null)
                return false;

            return Label.Equals(shortcut.Label);
        }

        public override int GetHashCode()
        {
            return Label.GetHashCode();
        }

        #endregion
    }
}
