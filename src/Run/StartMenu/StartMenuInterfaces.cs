/*
 * Start-menu entries each expose a label and kind, and shortcuts add an icon for display.
 */
using System.Windows.Media;

namespace BelveNex.Plugins.SystemPlugin.UI.Run.StartMenu
{
    public interface IStartMenuItem
    {
        string Label { get; }
        ItemType ItemType { get; }
    }

    public interface IShortcut : IStartMenuItem
    {
        ImageSource ShortcutIcon { get; }
    }
    
    public enum ItemType
    {
        Shortcut,
        Folder,
        Placeholder
    }
}
