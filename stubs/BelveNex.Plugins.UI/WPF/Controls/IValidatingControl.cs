// Stand-in for the host's validating controls: a control that can show a validation message.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelveNex.Plugins.UI.WPF.Controls
{
    public interface IValidatingControl
    {
        /// <summary>Shows the message at the control, or clears it when null.</summary>
        void ShowValidationError(string message);
    }

    static class ValidationDisplay
    {
        public static void Show(Control control, string message)
        {
            control.ToolTip = message;
            if (message == null)
                control.ClearValue(Control.BorderBrushProperty);
            else
            {
                control.BorderBrush = Brushes.Red;
                control.Focus();
            }
        }
    }
}
