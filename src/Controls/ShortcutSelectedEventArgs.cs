using Microsoft.Win32;

namespace BelveNex.Plugins.SystemPlugin.UI.Controls
{
    public delegate void ShortcutSelectedEventHandler(object sender, ShortcutSelectedEventArgs e);
}
