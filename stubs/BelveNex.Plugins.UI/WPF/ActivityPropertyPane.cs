// Stand-in for the host's editor pane: the events by which the host loads, checks and saves a
// step, the methods by which it raises them, and what the plug-in's panes call on it.
using System.Windows;
using System.Windows.Controls;
using BelveNex.Plugins.UI.WPF.Controls;

namespace BelveNex.Plugins.UI.WPF
{
    public class PaneInfo
    {
        public ActionPresentation Action { get; set; }
    }

    public class ActivityPropertyPane : UserControl
    {
        readonly PaneInfo mInfo = new PaneInfo();

        public event EditorInitializedEventHandler EditorInitialized;
        public event ActivityChangedEventHandler ActivityChanged;
        public event ActivityChangingEventHandler ActivityChanging;
        public event ActivityValidateEventHandler ActivityValidating;

        public PaneInfo Info { get { return mInfo; } }

        public ActionPresentation Action
        {
            get { return mInfo.Action; }
            set { mInfo.Action = value; }
        }

        /// <summary>The window that holds the pane.</summary>
        public Window ActionWindow { get { return Window.GetWindow(this); } }

        /// <summary>The host's help browser is not part of the stand-in: it names the topic.</summary>
        public void DisplayBrowserHelp(int topic)
        {
            MessageBox.Show(ActionWindow, "Help topic " + topic);
        }

        /// <summary>Shows the message at the control when the condition fails; returns the condition.</summary>
        protected bool Validate(IValidatingControl control, bool condition, string message)
        {
            control.ShowValidationError(condition ? null : message);
            return condition;
        }

        public void RaiseEditorInitialized()
        {
            if (EditorInitialized != null)
                EditorInitialized(this, new EditorInitializedEventArgs());
        }

        public void RaiseActivityChanged(object binder, AmlParam parameters)
        {
            if (ActivityChanged != null)
                ActivityChanged(this, new ActivityChangedEventArgs(binder, parameters));
        }

        public bool RaiseActivityValidating()
        {
            ActivityValidateEventArgs args = new ActivityValidateEventArgs { IsValid = true };
            if (ActivityValidating != null)
                ActivityValidating(this, args);
            return args.IsValid;
        }

        public void RaiseActivityChanging(AmlParam parameters)
        {
            if (ActivityChanging != null)
                ActivityChanging(this, new ActivityChangingEventArgs(parameters));
        }
    }
}
