// Stand-in for the host's pane events: what the host hands a pane as it loads, checks and saves a step.
using System;

namespace BelveNex.Plugins.UI
{
    public class EditorInitializedEventArgs : EventArgs
    {
    }

    public class ActivityChangedEventArgs : EventArgs
    {
        public ActivityChangedEventArgs(object binder, AmlParam parameters)
        {
            Binder = binder;
            Parameters = parameters;
        }

        public object Binder { get; private set; }
        public AmlParam Parameters { get; private set; }
    }

    public class ActivityChangingEventArgs : EventArgs
    {
        public ActivityChangingEventArgs(AmlParam parameters)
        {
            Parameters = parameters;
        }

        public AmlParam Parameters { get; private set; }
    }

    public class ActivityValidateEventArgs : EventArgs
    {
        public bool IsValid { get; set; }
    }

    public delegate void EditorInitializedEventHandler(object sender, EditorInitializedEventArgs args);
    public delegate void ActivityChangedEventHandler(object sender, ActivityChangedEventArgs args);
    public delegate void ActivityChangingEventHandler(object sender, ActivityChangingEventArgs args);
    public delegate void ActivityValidateEventHandler(object sender, ActivityValidateEventArgs args);
}
