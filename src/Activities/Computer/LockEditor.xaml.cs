/*
 * Property pane tied to LockActivity by its attribute; it registers only a validation handler and
 * has no binder or change handlers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;
using BelveNex.Plugins.SystemPlugin.Activities.Computer;
using BelveNex.Plugins.SystemPlugin.Binders.Computer;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;

namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Computer
{
    [ActivityPresentation(Presents = typeof(LockActivity))]
    public partial class LockEditor : ActivityPropertyPane
    {
        public LockEditor()
        {
            InitializeComponent();

            //events
            ActivityValidating += LockEditor_ActivityValidating;
        }

        void LockEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Always marks the activity valid, since this code reads no input to check.
            args.IsValid = true;
        }
    }
}
