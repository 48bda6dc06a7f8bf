using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BelveNex.Plugins.SystemPlugin.UI.Run.StartMenu;

namespace BelveNex.Plugins.SystemPlugin.UI.Controls
{
    /// <summary>
    /// Shows the roots of its DataContext (a <see cref="StartMenu"/>) as a tree and raises
    /// <see cref="ItemSelected"/> when a shortcut or applet is picked.
    /// </summary>
    public partial class StartMenuControl : UserControl
    {
        public event ShortcutSelectedEventHandler ItemSelected;

        public StartMenuControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads an opened folder. It runs on the UI thread, because the folder's MenuItems is bound.
        /// </summary>
        private void tvStartMenu_Expanded(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = e.OriginalSource as TreeViewItem;
            StartMenuFolder folder = item == null ? null : item.Header as StartMenuFolder;
            if (folder != null)
                folder.Expand();
        }

        private void tvStartMenu_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (RaiseItemSelected())
                e.Handled = true;
        }

        private void tvStartMenu_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && RaiseItemSelected())
                e.Handled = true;
        }

        /// <summary>
        /// Raises ItemSelected for the selected item when it is a shortcut or an applet.
        /// </summary>
        private bool RaiseItemSelected()
        {
            IShortcut shortcut = tvStartMenu.SelectedItem as IShortcut;
            if (shortcut == null)
                return false;

            if (ItemSelected != null)
                ItemSelected(this, new ShortcutSelectedEventArgs(shortcut));
            return true;
        }
    }
}
