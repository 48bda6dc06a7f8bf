/*
 * Property pane tied to LogOffActivity: ActivityChanged stores the LogOffBinder as DataContext and
 * expands dataExpander, ActivityChanging hands the event's Parameters and this editor to that
 * binder's Save, and validation always passes.
 */
using System.Windows;
using BelveNex.Plugins.SystemPlugin.Activities.Computer;
using BelveNex.Plugins.SystemPlugin.Binders.Computer;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;


namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Computer
{
    [ActivityPresentation(Presents = typeof(LogOffActivity))]
    public partial class LogOffEditor : ActivityPropertyPane
    {
        public LogOffEditor()
        {
            InitializeComponent();

            //events
            ActivityChanged += new ActivityChangedEventHandler(LogOffEditor_ActivityChanged);
            ActivityChanging += new ActivityChangingEventHandler(LogOffEditor_ActivityChanging);
            ActivityValidating += new ActivityValidateEventHandler(LogOffEditor_ActivityValidating);
            
        }

        public LogOffBinder Binder
        {
            // The getter casts DataContext, so it returns the binder stored by ActivityChanged;
            // any other non-null DataContext makes the cast throw.
            get { return (LogOffBinder)DataContext; }
            set { DataContext = value; }
        }

        #region ActivityValidating

        void LogOffEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            args.IsValid = true;
        }

        #endregion

        #region ActivityChanging

        void LogOffEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            Binder.Save(args.Parameters, this);
        }

        #endregion

        #region ActivityChanged

        void LogOffEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // With as, a binder of another type yields null, which becomes the DataContext and
            // leaves Binder null for a later Save.
            Binder = args.Binder as LogOffBinder;
            dataExpander.IsExpanded = true;
            
        }

        #endregion
    }
}
