/*
 * Editor for the log-event activity, bound to a LogEventBinder held in DataContext. Handlers on
 * the inherited activity events load the binder when the activity changes, require a non-empty
 * message when validating, and let the binder save the parameters when the activity is changing.
 */
using System.Windows;
using BelveNex.Plugins.SystemPlugin.Binders.LogEvent;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Resources.Plugins.SystemPlugin;
using R = BelveNex.Resources.Plugins.SystemPlugin.R;

namespace BelveNex.Plugins.SystemPlugin.UI.Activities.LogEvent
{
    [ActivityPresentation(Presents = typeof(SystemPlugin.Activities.LogEvent.LogEventActivity))]
    public partial class LogEventEditor
    {

        #region constructors and deconstructors

        public LogEventEditor()
        {
            InitializeComponent();

            ActivityChanged += LogEventEditor_ActivityChanged;
            ActivityChanging += LogEventEditor_ActivityChanging;
            ActivityValidating += LogEventEditor_ActivityValidating;
        }

        #endregion

        #region properties

        public LogEventBinder Binder
        {
            get { return (LogEventBinder)DataContext; }
            set { DataContext = value; }
        }

        #endregion

        #region methods

        #region eventhandler

        private void LogEventEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts invalid so that the early return below leaves the activity rejected; only a
            // non-empty message reaches the line that sets it valid.
            args.IsValid = false;

            if (!Validate(txtMessage, !string.IsNullOrEmpty(txtMessage.Text), R.ErrormessageEmpty)) return;

            args.IsValid = true;
        }

        private void LogEventEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            Binder.Save(args.Parameters, this);
        }

        private void LogEventEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // The as cast yields null for a binder of another type, and Save in the changing
            // handler would then fail on the null Binder.
            Binder = args.Binder as LogEventBinder;

            dataExpander.IsExpanded = true;
        }
        #endregion
        #endregion
    }
}
