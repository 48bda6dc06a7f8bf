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
            ActivityChanged += new ActivityChangedEventHandler(Binder_ActivityChanged);
            ActivityChanging += new ActivityChangingEventHandler(Binder_ActivityChanging);
            ActivityValidating += new ActivityValidateEventHandler(Binder_ActivityValidating);
            
        }

        public LogOffBinder Binder
        {
            get { return (LogOffBinder)DataContext; }
            set { DataContext = value; }
        }

        #region ActivityValidating

        void Binder_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            args.IsValid = true;
        }

        #endregion

        #region ActivityChanging

        void Binder_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            Binder.Save(args.Parameters, this);
        }

        #endregion

        #region ActivityChanged

        void Binder_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            Binder = args.Binder as LogOffBinder;
            dataExpander.IsExpanded = true;
            
        }

        #endregion
    }
}
