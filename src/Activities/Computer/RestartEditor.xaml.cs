/*
 * Provides the WPF property pane that edits a RestartActivity, with the restart settings held in a
 * RestartBinder that serves as the pane's DataContext. The constructor subscribes three handlers:
 * ActivityChanged installs the incoming binder, ActivityValidating checks the entered fields, and
 * ActivityChanging writes the binder into the activity parameters. Validation and saving both read
 * Binder, so they rely on ActivityChanged having supplied one first.
 */
using System.Windows;
using System.Windows.Controls;
using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Activities.Computer;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;

namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Computer
{
    /// <summary>
    /// Interaction logic for RestartEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(RestartActivity))]
    public partial class RestartEditor : ActivityPropertyPane
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RestartEditor()
        {
            InitializeComponent();
            ActivityChanged += RestartEditor_ActivityChanged;
            ActivityChanging += RestartEditor_ActivityChanging;
            ActivityValidating += RestartEditor_ActivityValidating;
        }

        /// <summary>
        /// Binder
        /// </summary>
        public Binders.Computer.RestartBinder Binder
        {
            get
            {
                // A direct cast, so a DataContext holding another type throws
                // InvalidCastException, while a null DataContext yields null.
                return (Binders.Computer.RestartBinder)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }

        /// <summary>
        /// Validates the remote machine name and the delay time.
        /// </summary>
        private void RestartEditor_ActivityValidating(object sender,
            ActivityValidateEventArgs args)
        {
            // Starting from false makes every early return leave the activity invalid; only a run
            // that passes all checks reaches the line that sets true.
            args.IsValid = false;
            // For any scope other than Remote, both checks are skipped and the activity is valid.
            if (Binder.MachineScopes == MachineScopes.Remote)
            {
                if (!Validate(txtRemoteMachine,
                    !string.IsNullOrEmpty(txtRemoteMachine.Text),
                    BelveNex.Resources.Plugins.SystemPlugin.R.ErrorMsmqMissingMachineName))
                    return;
                // The delay time is required only for a remote restart that also prompts; a remote
                // restart without a prompt needs just the machine name.
                if (Binder.IsPrompt)
                {                    
                    if (!Validate(txtTime,
                        !string.IsNullOrEmpty(txtTime.Text),
                            BelveNex.Resources.Plugins.SystemPlugin.R.ErrorMsmqMissingdelaytime))
                        return;
                }
            }
            args.IsValid = true;
        }

        /// <summary>
        /// Saves the binder data.
        /// </summary>
        private void RestartEditor_ActivityChanging(object sender,
            ActivityChangingEventArgs args)
        {
            // Copies the binder's values into the activity's parameter collection when the
            // activity is about to change.
            Binder.Save(args.Parameters, this);
        }

        /// <summary>
        /// Loads the binder data.
        /// </summary>
        private void RestartEditor_ActivityChanged(object sender,
            ActivityChangedEventArgs args)
        {
            // Replacing the DataContext rebinds every bound control to the newly loaded activity's
            // values.
            Binder = args.Binder as Binders.Computer.RestartBinder;
            dataExpander.IsExpanded = true;
        }
    }
}
