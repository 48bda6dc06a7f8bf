/*
 * Edits a ShutdownActivity by wiring three events from the base editor to a ShutdownBinder held in
 * DataContext. ActivityChanged installs the binder and expands the details panel, and the other
 * handlers rely on Binder being set by then. ActivityValidating checks the required text boxes,
 * and ActivityChanging has the binder save its values into the event's parameters.
 */
using BelveNex.Plugins.SystemPlugin.Binders.Computer;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.SystemPlugin.Activities.Computer;
using BelveNex.Resources.Plugins.SystemPlugin;
using BelveNex.Plugins.SystemPlugin.Actions;


namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Computer
{
    [ActivityPresentationAttribute(Presents = typeof(ShutdownActivity))]
    public partial class ShutdownEditor
    {
        public ShutdownEditor()
        {
            InitializeComponent();            
            ActivityChanged += ShutdownEditor_ActivityChanged;
            ActivityChanging += ShutdownEditor_ActivityChanging;
            ActivityValidating += ShutdownEditor_ActivityValidating;
        }

        public ShutdownBinder Binder
        {
            get { return (ShutdownBinder)DataContext; }
            set { DataContext = value; }
        }

        void ShutdownEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Defaulting to invalid means a failed check can just return.
            args.IsValid = false;

            if (Binder.MachineScopes == MachineScopes.RemoteMachine)
            {
                // A remote shutdown needs a machine name, so an empty box ends validation here.
                if (!Validate(txtRemoteMachine, !string.IsNullOrEmpty(txtRemoteMachine.Text), R.ErrorMsmqMissingMachineName)) return;
                // The delay time is checked only for a remote machine with prompting on, so a
                // local shutdown skips both checks.
                if (Binder.IsPrompt)
                {
                    if (!Validate(txtTime, !string.IsNullOrEmpty(txtTime.Text), R.ErrorMsmqMissingdelaytime)) return;
                }
            }
            args.IsValid = true;
        }

        void ShutdownEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            Binder.Save(args.Parameters, this);
        }

        void ShutdownEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // A binder of another type becomes null here through "as".
            Binder = args.Binder as ShutdownBinder;
            dataExpander.IsExpanded = true;
        }       
       
    }
}
