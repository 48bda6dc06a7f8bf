/*
 * Editor pane for the wait-for-process activity that holds its settings in a ProcessStateBinder
 * taken from the DataContext. The process-name combo box is filled when its drop-down opens, from
 * the local machine or from a remote one reached with the typed credentials. Because
 * PasswordBox.Password is not a dependency property, the password is copied from the binder on
 * ActivityChanged and back on ActivityChanging. Validation checks the remote, search and dataset
 * fields in a fixed order and stops at the first empty one.
 */
using BelveNex.Plugins.SystemPlugin.ServiceManagers;
using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Actions.Processes;
using BelveNex.Plugins.SystemPlugin.Activities.Processes;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using BelveNex.Plugins.SystemPlugin.Binders.Processes;
using BelveNex.Plugins.UI;

using System.Windows.Threading;
using BelveNex.Plugins;

namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Processes
{
    /// <summary>
    /// Interaction logic for WaitProcessEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(WaitProcessActivity), AutowireBinder = true)]
    public partial class WaitProcessEditor : BelveNex.Plugins.UI.WPF.ActivityPropertyPane
    {
        public WaitProcessEditor()
        {
            InitializeComponent();

            // The handlers reach the binder through Binder, which is null unless the DataContext
            // is a ProcessStateBinder.
            this.ActivityChanged += Editor_ActivityChanged;
            this.ActivityValidating += Editor_ActivityValidating;
            this.ActivityChanging += Editor_ActivityChanging;

        }

        private ProcessStateBinder Binder
        {
            get { return this.DataContext as ProcessStateBinder; }
        }

        private void LoadProcessList()
        {
            SystemManager manager;
            if (this.Binder.Locality == ProcessLocality.Remote)
                manager = new RemoteManager(this.Binder.RemoteMachine, this.Binder.RemoteDomain, this.Binder.RemoteUsername, this.txtPassword.Password);
            else
                manager = new LocalManager();

            // The list is cleared before connecting, so a failed connection leaves the combo box
            // empty rather than showing earlier results.
            Processes.Clear();
            // The using block disposes the manager on every path, including after an exception.
            using (manager)
            {
                // Any exception from Connect or FindAllProcesses is discarded. Processes added
                // before the failure stay in the list, and no error reaches the caller.
                try
                {
                    manager.Connect();
                    foreach (ProcessInfo process in manager.FindAllProcesses(true))
                        Processes.Add(process);
                }
                catch { }
            }
        }

        private ObservableCollection<ProcessInfo> Processes
        {
            // Returns null whenever ItemsSource is not an ObservableCollection<ProcessInfo>. The
            // constructor does not create one, so the collection comes from
            // ActivityPropertyPane_Loaded.
            get { return cmbProcName.ItemsSource as ObservableCollection<ProcessInfo>; }
            set { this.cmbProcName.ItemsSource = value; }
        }

        void Editor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            this.Binder.RemotePassword = this.txtPassword.Password;
        }

        void Editor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            this.expProcesses.IsExpanded = true;
            this.expRemote.IsExpanded = this.Binder.Locality == ProcessLocality.Remote;
            this.txtPassword.Password = this.Binder.RemotePassword;
        }

        void Editor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Defaults to invalid so every early return rejects the activity. For a local search
            // by process ID, only txtProcId is checked, plus txtDataset if PopulateDataset is set.
            args.IsValid = false;

            if (this.Binder.Locality == ProcessLocality.Remote)
            {
                if (!Validate(this.txtMachineName, !String.IsNullOrWhiteSpace(this.txtMachineName.Text), BelveNex.Resources.Plugins.SystemPlugin.R.SpecifyMachineName)) return;
                if (!Validate(this.txtDomainName, !String.IsNullOrWhiteSpace(this.txtDomainName.Text), BelveNex.Resources.Plugins.SystemPlugin.R.SpecifyDomainName)) return;
                if (!Validate(this.txtUsername, !String.IsNullOrWhiteSpace(this.txtUsername.Text), BelveNex.Resources.Plugins.SystemPlugin.R.SpecifyUsername)) return;
                if (!Validate(this.txtPassword, !String.IsNullOrWhiteSpace(this.txtPassword.Password), BelveNex.Resources.Plugins.SystemPlugin.R.SpecifyPassword)) return;
            }

            if (this.Binder.SearchCriteria == ProcessCriteria.ByProcessId)
            {
                if (!Validate(this.txtProcId, !String.IsNullOrWhiteSpace(this.txtProcId.Text), BelveNex.Resources.Plugins.SystemPlugin.R.SpecifyProcessId)) return;
            }
            else if (this.Binder.SearchCriteria == ProcessCriteria.ByStartDisplayName)
            {
                if (!Validate(this.cmbProcName, !String.IsNullOrWhiteSpace(this.cmbProcName.Text), BelveNex.Resources.Plugins.SystemPlugin.R.SpecifyProcessName)) return;
            }

            if (this.Binder.PopulateDataset)
            {
                if (!Validate(this.txtDataset, !String.IsNullOrWhiteSpace(this.txtDataset.Text), BelveNex.Resources.Plugins.SystemPlugin.R.SpecifyDataSet)) return;
            }

            args.IsValid = true;
        }

        private void cmbProcName_DropDownOpened(object sender, RoutedEventArgs e)
        {
            // Reloads on every opening so the list reflects the processes running now under the
            // current locality and credentials.
            LoadProcessList();
        }

        private void ActivityPropertyPane_Loaded(object sender, RoutedEventArgs e)
        {
            // LoadProcessList relies on this collection existing, so the drop-down only fills
            // after Loaded has fired.
            Processes = new ObservableCollection<ProcessInfo>();
        }

    }
}
