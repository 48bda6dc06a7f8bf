/*
 * Edits a suspend activity through three host events, all sharing the binder held as the
 * DataContext. A change of activity installs the new binder and opens the data expander. Before a
 * change, the binder saves its parameters from this view. The validating and changing handlers
 * read Binder, so they rely on a change having set it first.
 */
using System;
using System.Windows.Controls;
using BelveNex.Resources.Plugins.SystemPlugin;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Binders.Computer;
using BelveNex.Plugins.UI.WPF.Controls;
using BelveNex.Plugins.SystemPlugin.Activities.Computer;

namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Computer
{
    [ActivityPresentation(Presents = typeof(SuspendActivity))]
    public partial class SuspendEditor
    {
        public SuspendEditor()
        {
            InitializeComponent();
            ActivityChanged += SuspendEditor_ActivityChanged;
            ActivityChanging += SuspendEditor_ActivityChanging;
            ActivityValidating += SuspendEditor_ActivityValidating;            
        }

        public SuspendBinder Binder
        {
            get { return (SuspendBinder)DataContext; }
            set { DataContext = value; }
        }
       
        private void SuspendEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts invalid so that returning after a failed check leaves the activity rejected.
            args.IsValid = false;

            if (Binder.IsWakeUp)
            {
                if (Binder.TimePickerType == TimePickerType.Delay)
                {

                    // The time box is checked only when wake-up is on and the picker is in delay
                    // mode.
                    if (!Validate(txtTime, !String.IsNullOrEmpty(txtTime.Text), R.ErrorMsmqMissingdelaytime)) return;
                }
            }

            args.IsValid = true;
        }

        private void SuspendEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            Binder.Save(args.Parameters, this);
        }

        private void SuspendEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Setting Binder replaces the DataContext, so the view's bindings read this binder.
            Binder = args.Binder as SuspendBinder;
            dataExpander.IsExpanded = true;
        }
    }
}
