/*
 * Code-behind for the editor that sets a process's CPU affinity. It gets its binder from
 * DataContext and never assigns one. Each time the process-name drop-down opens, the process list
 * is reloaded from the local machine into the binder. Validation needs an id or a name, depending
 * on the chosen search, plus the CPUs field. The ActivityChanging handler is empty, so nothing is
 * copied into the binder here.
 */
namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Processes
{
    using System.Diagnostics;
    using System.Security.Cryptography.X509Certificates;
    using System.Windows;

    using BelveNex.Plugins.SystemPlugin.Activities.Processes;
    using BelveNex.Plugins.SystemPlugin.Binders.Processes;
    using BelveNex.Plugins.UI;
    using BelveNex.Utilities.WinApi;

    using R = Resources.Plugins.SystemPlugin.R;

    /// <summary>
    /// Interaction logic for SetAffinityEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(SetAffinityActivity), AutowireBinder = true)]
    public partial class SetAffinityEditor
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SetAffinityEditor"/> class.
        /// </summary>
        public SetAffinityEditor()
        {
            this.InitializeComponent();
            this.ActivityChanged += new ActivityChangedEventHandler(this.SetAffinityEditor_ActivityChanged);
            this.ActivityValidating += new ActivityValidateEventHandler(this.SetAffinityEditor_ActivityValidating);
            this.ActivityChanging += new ActivityChangingEventHandler(this.SetAffinityEditor_ActivityChanging);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets Binder.
        /// </summary>
        public SetAffinityBinder Binder
        {
            get
            {
                return this.DataContext as SetAffinityBinder;
            }

            set
            {
                this.DataContext = value;
            }
        }

        #endregion

        #region Methods
        private void LoadProcessList()
        {
            // A new LocalManager is created and connected on each call, so the process list always
            // comes from the local machine.
            BelveNex.Plugins.SystemPlugin.ServiceManagers.SystemManager manager = new BelveNex.Plugins.SystemPlugin.ServiceManagers.LocalManager();
            manager.Connect();

            try
            {
                // Disconnect runs in the finally block, so the connection is closed even if
                // FindAllProcesses throws or Binder is null. Connect sits outside the try, so a
                // failed Connect skips Disconnect.
                this.Binder.Processes = manager.FindAllProcesses(true);
            }
            finally
            {
                manager.Disconnect();
            }
        }
        private void SetAffinityEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
        }

        private void SetAffinityEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            this.expProcesses.IsExpanded = true;
        }

        private void SetAffinityEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            args.IsValid = false;

            // If neither radio button is checked, no process field is required, and only the CPUs
            // field is checked.
            if (this.rbFindById.IsChecked == true)
            {
                if (!this.Validate(this.txtProcId, !string.IsNullOrWhiteSpace(this.txtProcId.Text), R.SpecifyProcessId))
                {
                    return;
                }
            }
            else
            {
                if (this.rbFindByName.IsChecked == true)
                {
                    if (!this.Validate(this.cmbProcName, !string.IsNullOrWhiteSpace(this.cmbProcName.Text), R.SpecifyProcessName))
                    {
                        return;
                    }
                }
            }

            // Only a non-blank value is required; the format of the CPU field is not parsed here.
            if (!this.Validate(this.txtCpus, !string.IsNullOrWhiteSpace(this.txtCpus.Text), R.PleaseSpecifyCpus))
            {
                return;
            }

            args.IsValid = true;
        }

        private void cmbProcName_DropDownOpened(object sender, RoutedEventArgs e)
        {
            // The list reloads on every opening, so it reflects the processes running at that
            // moment, at the cost of a fresh query each time.
            this.LoadProcessList();
        }

        #endregion
    }
}
