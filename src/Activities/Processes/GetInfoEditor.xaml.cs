/*
 * Edits an activity that gets process information and stores it in a named data set. The pane
 * hooks three events. Before the activity changes, the typed password goes into the binder. After
 * the change, it comes back into the password box. Validation checks remote credentials, then the
 * process identifier or name, then the data set name. Opening the process-name drop-down lists the
 * processes of the chosen machine through a local or remote manager, which is connected only for
 * the duration of the query.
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
    [ActivityPresentation(Presents = typeof(GetInfoActivity), AutowireBinder = true)]
    public partial class GetInfoEditor : ActivityPropertyPane
    {
        public GetInfoEditor()
        {
            InitializeComponent();
            ActivityChanged += GetInfoEditor_ActivityChanged;
            ActivityValidating += GetInfoEditor_ActivityValidating;
            ActivityChanging += GetInfoEditor_ActivityChanging;
        }

        public GetInfoBinder Binder
        {
            // The as-cast gives null for any DataContext that is not a GetInfoBinder.
            get { return this.DataContext as GetInfoBinder; }
            set { this.DataContext = value; }
        }

        private void LoadProcessList()
        {
            SystemManager systemMan = null;
            // Remote is used only when its radio button is explicitly checked, and a null
            // IsChecked falls back to the local machine.
            if (rbRemote.IsChecked ?? false)
            {
                systemMan = new RemoteManager(txtMachineName.Text, txtDomainName.Text, txtUsername.Text, txtPassword.Password);
            }
            else
            {
                systemMan = new LocalManager();
            }

            systemMan.Connect();
            try
            {
                // The process list is queried fresh each time the drop-down opens, and the result
                // replaces the binder's previous list.
                Binder.Processes = systemMan.FindAllProcesses(true);
            }
            finally
            {
                // Runs even if FindAllProcesses throws, so the connection is released before the
                // exception reaches the drop-down event.
                systemMan.Disconnect();
            }
        }

        void GetInfoEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // The password box cannot be bound, so its value is pushed into the binder manually
            // before the pane switches activity.
            Binder.RemotePassword = txtPassword.Password;
        }

        void GetInfoEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            expProcesses.IsExpanded = true;
            txtPassword.Password = Binder.RemotePassword;
        }

        void GetInfoEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Checks run in a fixed order and stop at the first failure. For example, a remote
            // setup with an empty domain never reaches the username, process, or data set checks.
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

            // The data set name is required in every mode, local or remote, by identifier or by
            // name.
            if (!Validate(txtDataset, !String.IsNullOrWhiteSpace(txtDataset.Text), R.SpecifyDataSet)) { return; }

            args.IsValid = true;
        }

        private void cmbProcName_DropDownOpened(object sender, RoutedEventArgs e)
        {
            LoadProcessList();
        }
    }
}
