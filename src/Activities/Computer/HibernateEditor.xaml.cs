/*
 * Edits a HibernateActivity by wiring three events from the base editor to a HibernateBinder held
 * in DataContext. ActivityChanged installs the binder and expands the details panel, and it has to
 * run first, because the validating and changing handlers both read Binder. ActivityValidating
 * checks the form, and ActivityChanging has the binder write its values into the event's
 * parameters.
 */
using BelveNex.Plugins.SystemPlugin.Binders.Computer;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.SystemPlugin.Activities.Computer;
using BelveNex.Resources.Plugins.SystemPlugin;
using BelveNex.Plugins.SystemPlugin.Actions;


namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Computer
{
    [ActivityPresentationAttribute(Presents = typeof(HibernateActivity))]
    public partial class HibernateEditor
    {
        public HibernateEditor()
        {
            InitializeComponent();
            ActivityChanged += HibernateEditor_ActivityChanged;
            ActivityChanging += HibernateEditor_ActivityChanging;
            ActivityValidating += HibernateEditor_ActivityValidating;
        }

        public HibernateBinder Binder
        {
            // A DataContext of another type throws on this cast, while a null one comes back as
            // null.
            get { return (HibernateBinder)DataContext; }
            set { DataContext = value; }
        }

        void HibernateEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starting from false means any early return leaves the activity invalid.
            args.IsValid = false;

            if (Binder.IsWakeUp)
            {
                if (Binder.TimePickerType == TimePickerType.TimeDelay)
                {
                    // A delay time is required only when wake-up is on and a delay picker is
                    // chosen, so an empty box fails only in that case.
                    if (!Validate(txtTime, !string.IsNullOrEmpty(txtTime.Text), R.ErrorMsmqMissingdelaytime)) return;
                }
            }
            args.IsValid = true;
        }

        void HibernateEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            Binder.Save(args.Parameters, this);
        }

        void HibernateEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Using "as" makes Binder null when the supplied binder is of another type.
            Binder = args.Binder as HibernateBinder;
            dataExpander.IsExpanded = true;
        }       
    }
}
