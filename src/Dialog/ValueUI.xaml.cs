/*
 * Collects a DWORD value name and its data as text in the same way as the string dialog. It also
 * offers two events for callers that listen rather than read properties after the window closes.
 * SendDwordBrowserData passes a name and value to any dwordBrowserHandler subscriber. Cancel
 * passes empty strings to that handler and then raises dwordBrowserCancel, but only when a handler
 * is subscribed.
 */
using System.Windows;
using System.Windows.Controls;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;

namespace BelveNex.Plugins.SystemPlugin.UI.Dialog
{
    /// <summary>
    /// Interaction logic for ValueUI.xaml
    /// </summary>
    public partial class DwordValue : Window
    {
        public delegate void DwordBrowserHandler(string dwordName, string dwordValue);

        public event DwordBrowserHandler dwordBrowserHandler;

        public delegate void DwordBrowserCancel(object sender);

        public event DwordBrowserCancel dwordBrowserCancel;

        public ActionPresentation ActionForm { get; set; }

        public ActivityPropertyPane ActivityPane { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="activityPane"></param>
        public DwordValue(ActivityPropertyPane activityPane)
        {
            InitializeComponent();

            this.ActivityPane = activityPane;

            // Empty defaults mean a caller that reads the properties after Cancel gets empty
            // strings, not null.
            ValuenameDword = string.Empty;
            ValueDataDword = string.Empty;
        }

        public DwordValue()
        {
            InitializeComponent();

            ValuenameDword = string.Empty;
            ValueDataDword = string.Empty;
        }

        public string ValuenameDword { get; set; }
        public string ValueDataDword { get; set; }

        private void Ok_click(object sender, RoutedEventArgs e)
        {
            // The data is kept as raw text, and nothing here checks that it parses as a number.
            ValuenameDword = (responseTextBoxValue.Text);
            ValueDataDword = (responseTextBoxValueData.Text);

            if (dwordBrowserCancel != null)
                dwordBrowserCancel(this);

            this.Close();
        }

        private void Cancel_click(object sender, RoutedEventArgs e)
        {
            if (dwordBrowserHandler != null)
            {
                dwordBrowserHandler("", "");
                if (dwordBrowserCancel != null)
                    dwordBrowserCancel(this);
            }

            this.Close();
        }

        /// <summary>
        /// Does nothing when no handler is subscribed, so the caller gets no signal that the data
        /// went nowhere.
        /// </summary>
        public void SendDwordBrowserData(string dwordName, string dwordValue)
        {
            if (dwordBrowserHandler != null)
                dwordBrowserHandler(dwordName, dwordValue);

        }

    }
}
