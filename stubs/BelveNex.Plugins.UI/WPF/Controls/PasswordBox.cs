// Stand-in for the host's password box: WPF's PasswordBox is sealed, so this wraps one.
using System.Windows.Controls;

namespace BelveNex.Plugins.UI.WPF.Controls
{
    public class PasswordBox : UserControl, IValidatingControl
    {
        readonly System.Windows.Controls.PasswordBox mBox = new System.Windows.Controls.PasswordBox();

        public PasswordBox()
        {
            Content = mBox;
        }

        public string Password
        {
            get { return mBox.Password; }
            set { mBox.Password = value ?? string.Empty; }
        }

        public void ShowValidationError(string message)
        {
            ValidationDisplay.Show(mBox, message);
        }
    }
}
