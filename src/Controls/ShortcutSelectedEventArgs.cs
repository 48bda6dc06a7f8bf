using Microsoft.Win32;
using BelveNex.Utilities.UI;

namespace BelveNex.Plugins.SystemPlugin.UI.Controls
{
    public delegate void ShortcutSelectedEventHandler(object sender, ShortcutSelectedEventArgs e);
}
