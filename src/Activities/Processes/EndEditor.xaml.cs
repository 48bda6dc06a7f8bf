/*
 * Edits an end-process activity in a WPF property pane. The constructor hooks three pane events.
 * Before the activity changes, the typed password is saved into the binder. After it changes, the
 * password is restored to the password box. On validation, the visible inputs are checked in
 * order. Opening the process-name drop-down connects to the local machine or to the remote one
 * given in the form, fills the binder's process list, and disconnects.
 */
using System;
using System.Windows;

using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Plugins.SystemPlugin.Activities.Processes;
using BelveNex.Plugins.SystemPlugin.Binders.Processes;
using BelveNex.Plugins.SystemPlugin.ServiceManagers;
using BelveNex.Resources.Plugins.SystemPlugin;

namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Processes
{
    [ActivityPresentation(Presents = typeof(EndActivity), AutowireBinder = true)]
    public partial class EndEditor : ActivityPropertyPane
    {
        public EndEditor()
        {
            InitializeComponent();
            ActivityChanged += EndEditor_ActivityChanged;
            ActivityValidating += EndEditor_ActivityValidating;
            ActivityChanging += EndEditor_ActivityChanging;
        }

        public EndBinder Binder
        {
            // Returns null when DataContext holds anything other than an EndBinder, and the
            // handlers below use it without a null check.
            get { return this.DataContext as EndBinder; }
            set { this.DataContext = value; }
        }

        private void LoadProcessList()
        {
            SystemManager systemMan = null;
            // IsChecked is a nullable bool, so a null state counts as unchecked and the local
            // manager is chosen.
            if (rbRemote.IsChecked ?? false)
            {
                systemMan = new RemoteManager(txtMachineName.Text, txtDomainName.Text, txtUsername.Text, txtPassword.Password);
            }
            else
            {
                systemMan = new LocalManager();
            }

            // Connect sits outside the try, so the finally block's Disconnect runs only after a
            // connection was made.
            systemMan.Connect();
            try
            {
                Binder.Processes = systemMan.FindAllProcesses(true);
            }
            finally
            {
                systemMan.Disconnect();
            }
        }

        void EndEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // PasswordBox.Password is not a dependency property and cannot be data-bound, so the
            // password is copied into the binder by hand here and read back in the changed
            // handler.
            Binder.RemotePassword = txtPassword.Password;
        }

        void EndEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            expProcesses.IsExpanded = true;
            txtPassword.Password = Binder.RemotePassword;
        }

        void EndEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts invalid, and each failed Validate call returns early, so only passing every
            // applicable check reaches the final true. If neither find option is checked, no
            // process field is required.
            args.IsValid = false;
            if (rbRemote.IsChecked ?? false)
            {
                if (!Validate(txtMachineName, !String.IsNullOrWhiteSpace(txtMachineName.Text), R.SpecifyMachineName)) { return; }
                if (!Validate(txtDomainName, !String.IsNullOrWhiteSpace(txtDomainName.Text), R.SpecifyDomainName)) { return; }
                if (!Validate(txtUsername, !String.IsNullOrWhiteSpace(txtUsername.Text), R.SpecifyUsername)) { return; }
                if (!Validate(txtPassword, !String.IsNullOrWhiteSpace(txtPassword.Password), R.SpecifyPassword)) { return; }
            }
            if (rbFindById.IsChecked ?? false)
            {
                if (!Validate(txtProcId, !String.IsNullOrWhiteSpace(txtProcId.Text), R.SpecifyProcessId)) { return; }
            }
            else if (rbFindByName.IsChecked ?? false)
            {
                if (!Validate(cmbProcName, !String.IsNullOrWhiteSpace(cmbProcName.Text), R.SpecifyProcessName)) { return; }
            }

            args.IsValid = true;
        }

        private void cmbProcName_DropDownOpened(object sender, RoutedEventArgs e)
        {
            LoadProcessList();
        }
    }
}
