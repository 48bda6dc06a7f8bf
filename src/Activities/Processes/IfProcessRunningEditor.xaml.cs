/*
 * Editor pane for the if-process-running activity that reads and writes its settings through a
 * ProcessStateBinder taken from the DataContext. It fills the process-name combo box on demand
 * from the local machine or a remote one. PasswordBox.Password is not a dependency property, so
 * the password is copied from the binder on ActivityChanged and back on ActivityChanging.
 * Validation walks the remote, search and dataset fields in a fixed order and stops at the first
 * empty one.
 */
using BelveNex.Plugins.SystemPlugin.ServiceManagers;
using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Actions.Processes;
using BelveNex.Plugins.SystemPlugin.Activities.Processes;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using BelveNex.Plugins.SystemPlugin.Binders.Processes;
using BelveNex.Plugins.UI;

using System.Windows.Threading;
using BelveNex.Plugins;

namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Processes
{
    /// <summary>
    /// Interaction logic for IfProcessRunningEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(IfProcessRunningActivity), AutowireBinder = true)]
    public partial class IfProcessRunningEditor : BelveNex.Plugins.UI.WPF.ActivityPropertyPane
    {
        public IfProcessRunningEditor()
        {
            InitializeComponent();

            // All three handlers go through Binder, which is null unless DataContext is a
            // ProcessStateBinder by the time the host raises these events.
            this.ActivityChanged += IfProcessRunningEditor_ActivityChanged;
            this.ActivityValidating += IfProcessRunningEditor_ActivityValidating;
            this.ActivityChanging += IfProcessRunningEditor_ActivityChanging;

            // Through the Processes setter this becomes cmbProcName.ItemsSource, so the combo box
            // and LoadProcessList share one collection for the pane's lifetime.
            Processes = new ObservableCollection<ProcessInfo>();
        }

        private ProcessStateBinder Binder
        {
            get { return this.DataContext as ProcessStateBinder; }
        }

        private void LoadProcessList()
        {
            SystemManager manager;
            // Remote queries use the password currently typed in the box rather than
            // Binder.RemotePassword, which is only updated when the activity changes.
            if (this.Binder.Locality == ProcessLocality.Remote)
                manager = new RemoteManager(this.Binder.RemoteMachine, this.Binder.RemoteDomain, this.Binder.RemoteUsername, this.txtPassword.Password);
            else
                manager = new LocalManager();

            // Connect runs before the try, so if it throws, the old list is kept and Disconnect is
            // not reached. Once connected, Disconnect runs even if enumeration fails midway.
            manager.Connect();
            this.Processes.Clear();
            try
            {
                foreach (ProcessInfo process in manager.FindAllProcesses(true))
                    Processes.Add(process);
            }
            finally
            {
                manager.Disconnect();
            }
        }

        private ObservableCollection<ProcessInfo> Processes
        {
            // Returns null if ItemsSource holds anything other than an
            // ObservableCollection<ProcessInfo>.
            get { return cmbProcName.ItemsSource as ObservableCollection<ProcessInfo>; }
            set { this.cmbProcName.ItemsSource = value; }
        }

        void IfProcessRunningEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            this.Binder.RemotePassword = this.txtPassword.Password;
        }

        void IfProcessRunningEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            this.expProcesses.IsExpanded = true;
            this.expRemote.IsExpanded = this.Binder.Locality == ProcessLocality.Remote;
            this.txtPassword.Password = this.Binder.RemotePassword;
        }

        void IfProcessRunningEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts invalid so that every early return below leaves the activity rejected, and
            // only reaching the last line marks it valid. For example, a remote setup with an
            // empty domain stops at the domain check and never reaches the process fields.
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
                // Checks the combo box text, so a name typed by hand passes even if it never
                // appeared in the loaded list.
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
            LoadProcessList();
        }
    }
}
