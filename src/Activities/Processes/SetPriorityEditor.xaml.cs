/*
 * Edits an activity that sets a process's priority. Three pane events are handled. The password is
 * kept in the binder across activity changes because the password box is copied by hand, and
 * validation checks the remote credentials and then the chosen process criterion. The process-name
 * drop-down is filled on demand by connecting to the local machine or to the remote machine
 * described by the form's fields, reading all processes, and disconnecting.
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
    [ActivityPresentation(Presents = typeof(SetPriorityActivity), AutowireBinder = true)]
    public partial class SetPriorityEditor : ActivityPropertyPane
    {
        public SetPriorityEditor()
        {
            InitializeComponent();
            ActivityChanged += SetPriorityEditor_ActivityChanged;
            ActivityValidating += SetPriorityEditor_ActivityValidating;
            ActivityChanging += SetPriorityEditor_ActivityChanging;
        }

        public SetPriorityBinder Binder
        {
            // Yields null if the pane's DataContext is not a SetPriorityBinder.
            get { return this.DataContext as SetPriorityBinder; }
            set { this.DataContext = value; }
        }

        private void LoadProcessList()
        {
            SystemManager systemMan = null;
            if (rbRemote.IsChecked ?? false)
            {
                // Builds the remote manager from the current text of the machine, domain, user,
                // and password fields, unvalidated, so it uses whatever is typed when the
                // drop-down opens.
                systemMan = new RemoteManager(txtMachineName.Text, txtDomainName.Text, txtUsername.Text, txtPassword.Password);
            }
            else
            {
                systemMan = new LocalManager();
            }

            systemMan.Connect();
            try
            {
                // Each drop-down opening reruns the query and overwrites Binder.Processes.
                Binder.Processes = systemMan.FindAllProcesses(true);
            }
            finally
            {
                systemMan.Disconnect();
            }
        }

        void SetPriorityEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Saves the password into the binder before the activity changes, since the password
            // box has no data binding.
            Binder.RemotePassword = txtPassword.Password;
        }

        void SetPriorityEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            expProcesses.IsExpanded = true;
            // Puts the binder's stored password back into the box after the change.
            txtPassword.Password = Binder.RemotePassword;
        }

        void SetPriorityEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // False until the end: a failed Validate returns at once and leaves the activity
            // invalid. The identifier check applies only under find-by-id, and the name check only
            // under find-by-name.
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
