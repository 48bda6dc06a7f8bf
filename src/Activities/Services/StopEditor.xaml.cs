/*
 * Lets the user edit a stop activity in a WPF property pane, holding a StopBinder as its
 * DataContext. When an activity is loaded, the pane takes the binder from the event arguments and
 * fills the password box. Before the activity changes, the pane hands the password back to the
 * binder, which then saves into the event's parameters. Validation needs a service name, plus
 * machine, domain, user and password when Remote is selected. Toggling local/remote enables the
 * matching controls, and opening the service drop-down rebuilds the list via the binder.
 */
using System;
using System.Windows;
using BelveNex.Plugins.SystemPlugin.Binders.Services;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Resources.Plugins;
using BelveNex.Resources.Plugins.SystemPlugin;
using BelveNex.Plugins.SystemPlugin.Activities.Services;

namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Services
{
    /// <summary>
    /// Interaction logic for StopEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(StopActivity))]
    public partial class StopEditor : ActivityPropertyPane
    {
        public StopEditor()
        {
            InitializeComponent();

            EditorInitialized += StopEditor_ActivityInitializing;
            ActivityChanged += StopEditor_ActivityChanged;
            ActivityValidating += ServicesProperty_ActivityValidating;

            ActivityChanging += StopEditor_ActivityChanging;
        }

        #region Properties

        public StopBinder Binder
        {
            get
            {
                // Gives null when the DataContext is not a StopBinder; the handlers use it
                // unchecked and so need ActivityChanged to have assigned a binder.
                return DataContext as StopBinder;
            }
            set
            {
                DataContext = value;
            }
        }
        #endregion Properties

        private void StopEditor_ActivityInitializing(object sender, EditorInitializedEventArgs args)
        { }

        private void StopEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // PasswordBox.Password does not support data binding, so the typed value is moved into
            // the binder manually ahead of Save.
            Binder.RemotePassword = txtPassword.Password;
            Binder.Save(args.Parameters, this);
        }

        private void StopEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            Binder = args.Binder as StopBinder;
            // The password travels the other way here, from the binder into the box, by hand for
            // the same reason.
            txtPassword.Password = Binder.RemotePassword;

            // A remote binder opens the expander; a local one leaves the expander unchanged.
            if (Binder.UseRemote)
                expRemote.IsExpanded = true;
        }

        private void ServicesProperty_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Setting false up front means each early return reports a failed validation.
            args.IsValid = false;
            // Text consisting only of spaces fails this check just like empty text.
            if (!Validate(cmbServiceName, !string.IsNullOrWhiteSpace(cmbServiceName.Text), R.SpecifyServiceName))
                return;

            // Remote fields are checked only when Remote is chosen.
            if (rbRemote.IsChecked == true)
            {
                // The remote fields are checked in a fixed order and validation ends at the first
                // failure; a blank machine name, for example, means the domain, user and password
                // are not examined.
                if (!Validate(txtMachineName, !string.IsNullOrWhiteSpace(txtMachineName.Text), R.SpecifyMachineName))
                    return;
                if (!Validate(txtDomainName, !string.IsNullOrWhiteSpace(txtDomainName.Text), R.SpecifyDomainName))
                    return;
                if (!Validate(txtUsername, !string.IsNullOrWhiteSpace(txtUsername.Text), R.SpecifyUsername))
                    return;
                if (!Validate(txtPassword, !string.IsNullOrWhiteSpace(txtPassword.Password), R.SpecifyPassword))
                    return;
            }

            args.IsValid = true;
        }

        private void cmbServiceName_DropDownOpened(object sender, EventArgs e)
        {
            // The combo box text is saved before the rebuild and written back after it, so the
            // user's typed entry is not lost.
            var firstValue = cmbServiceName.Text;

            // The binder receives the current password first, so RebuildServiceList works with the
            // value now typed.
            Binder.RemotePassword = txtPassword.Password;
            Binder.RebuildServiceList();

            cmbServiceName.Text = firstValue;
        }

        #region Event Handlers

        private void Locality_Toggled(object sender, RoutedEventArgs e)
        {
            // A null IsChecked is treated as local.
            bool isRemote = rbRemote.IsChecked == true;

            grRemote.IsEnabled = isRemote;
            cbShowDevices.IsEnabled = !isRemote;

            // Switching to remote also unchecks show-devices, not just disables it, so no stale
            // choice remains.
            if (isRemote) cbShowDevices.IsChecked = false;
        }

        #endregion Event Handlers
    }
}
