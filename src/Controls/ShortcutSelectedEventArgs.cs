using System;
using BelveNex.Plugins.SystemPlugin.UI.Run.StartMenu;
using Microsoft.Win32;

namespace BelveNex.Plugins.SystemPlugin.UI.Controls
{
    public delegate void ShortcutSelectedEventHandler(object sender, ShortcutSelectedEventArgs e);

    /// <summary>
    /// Names the shortcut or applet picked in the start-menu picker.
    /// </summary>
    public class ShortcutSelectedEventArgs : EventArgs
    {
        public ShortcutSelectedEventArgs(IShortcut shortcut)
        {
            Shortcut = shortcut;
        }

        public IShortcut Shortcut { get; private set; }
    }
}
