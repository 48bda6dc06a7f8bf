// Stand-in for the host's combo box: a WPF ComboBox whose DropDownOpened is a routed-event handler.
using System;
using System.Windows;

namespace BelveNex.Plugins.UI.WPF.Controls
{
    public class ComboBox : System.Windows.Controls.ComboBox, IValidatingControl
    {
        public new event RoutedEventHandler DropDownOpened;

        protected override void OnDropDownOpened(EventArgs e)
        {
            base.OnDropDownOpened(e);
            if (DropDownOpened != null)
                DropDownOpened(this, new RoutedEventArgs());
        }

        public void ShowValidationError(string message)
        {
            ValidationDisplay.Show(this, message);
        }
    }
}
