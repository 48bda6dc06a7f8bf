/*
 * Collects a value name and its data as two strings from two text boxes. A caller reads Valuename
 * and ValueData after the window has closed. Both stay empty unless OK was clicked.
 */
using System.Windows;
using System.Windows.Controls;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;

namespace BelveNex.Plugins.SystemPlugin.UI.Dialog
{
    /// <summary>
    /// Interaction logic for StringValueUI.xaml
    /// </summary>
    public partial class StringValue : Window
    {
        public ActionPresentation ActionForm { get; set; }

        public ActivityPropertyPane ActivityPane { get; set; }

        public StringValue(ActivityPropertyPane activityPane)
        {
            InitializeComponent();
            this.ActivityPane = activityPane;

            // Starting from empty strings means a caller that reads the properties after Cancel
            // gets empty strings, not null.
            Valuename = string.Empty;
            ValueData = string.Empty;
        }

        public StringValue()
        {
            InitializeComponent();

            Valuename = string.Empty;
            ValueData = string.Empty;
        }

        public string Valuename { get; set; }
        public string ValueData { get; set; }

        private void Ok_click(object sender, RoutedEventArgs e)
        {
            // The text is copied only on OK and just before closing, so Cancel leaves the earlier
            // values untouched.
            Valuename= (responseTextBoxValue.Text);
            ValueData= (responseTextBoxValueData.Text);
            this.Close();
        }

        private void Cancel_click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
