// Stand-in for the host's text box: a WPF TextBox with a browse button, shown when the pane
// listens for a file. The button raises FileBrowserButtonClicked; when no handler handles it,
// an open-file dialog runs and FileChanged gets the file picked.
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace BelveNex.Plugins.UI.WPF.Controls
{
    public class FileBrowserButtonClickedEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public class TextBox : System.Windows.Controls.TextBox, IValidatingControl
    {
        public event EventHandler<FileBrowserButtonClickedEventArgs> FileBrowserButtonClicked;
        public event RoutedPropertyChangedEventHandler<string> FileChanged;

        public TextBox()
        {
            Loaded += delegate
            {
                if (FileBrowserButtonClicked == null && FileChanged == null)
                    return;
                FrameworkElementFactory panel = new FrameworkElementFactory(typeof(DockPanel));
                FrameworkElementFactory button = new FrameworkElementFactory(typeof(Button));
                button.SetValue(DockPanel.DockProperty, Dock.Right);
                button.SetValue(ContentControl.ContentProperty, "...");
                button.AddHandler(Button.ClickEvent, new RoutedEventHandler(delegate { Browse(); }));
                panel.AppendChild(button);
                FrameworkElementFactory host = new FrameworkElementFactory(typeof(ScrollViewer), "PART_ContentHost");
                panel.AppendChild(host);
                Template = new ControlTemplate(typeof(TextBox)) { VisualTree = panel };
            };
        }

        void Browse()
        {
            FileBrowserButtonClickedEventArgs args = new FileBrowserButtonClickedEventArgs();
            if (FileBrowserButtonClicked != null)
                FileBrowserButtonClicked(this, args);
            if (args.Handled)
                return;
            OpenFileDialog dialog = new OpenFileDialog();
            if (dialog.ShowDialog(Window.GetWindow(this)) != true)
                return;
            string old = Text;
            Text = dialog.FileName;
            if (FileChanged != null)
                FileChanged(this, new RoutedPropertyChangedEventArgs<string>(old, dialog.FileName));
        }

        public void ShowValidationError(string message)
        {
            ValidationDisplay.Show(this, message);
        }
    }
}
