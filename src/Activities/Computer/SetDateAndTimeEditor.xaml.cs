/*
 * Provides the WPF property pane that edits a SetDateAndTimeActivity through a
 * SetDateAndTimeBinder held as its DataContext. At construction it wires the load, save and
 * validate handlers and fills the time-server list. The time expression is not data-bound, so the
 * load and save handlers move it by hand between the binder and the setSystemTime control, and
 * only when the type is SetTimeTo. Validation requires a port and a time server in that order and
 * stops at the first one missing.
 */
using System.Windows;
using System.Windows.Controls;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.SystemPlugin.Activities.Computer;
using BelveNex.Plugins.SystemPlugin.SetDateAndTime;


namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Computer
{
    /// <summary>
    /// SetDateAndTime Editor
    /// </summary>
    [ActivityPresentation(Presents = typeof(SetDateAndTimeActivity))]
    public partial class SetDateAndTimeEditor : ActivityPropertyPane
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SetDateAndTimeEditor()
        {
            InitializeComponent();
            ActivityChanged += SetDateAndTimeEditor_ActivityChanged;
            ActivityChanging += SetDateAndTimeEditor_ActivityChanging;
            ActivityValidating += SetDateAndTimeEditor_ActivityValidating;
            // The server list is filled once, here, so it stays the same whichever activity is
            // loaded later.
            cmbTimeServer.ItemsSource = TimerBase.GetTimeServer();
        }

        /// <summary>
        /// Binder
        /// </summary>
        public Binders.Computer.SetDateAndTimeBinder Binder
        {
            get
            {
                return (Binders.Computer.SetDateAndTimeBinder)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }

        /// <summary>
        /// Validations
        /// </summary>
        private void SetDateAndTimeEditor_ActivityValidating(object sender,
            ActivityValidateEventArgs args)
        {
            //validate when save
            args.IsValid = false;
            // The port is checked before the time server, so when both are empty only the port
            // error is reported.
            if (!Validate(txtPort, !string.IsNullOrEmpty(txtPort.Text),
                BelveNex.Resources.Plugins.SystemPlugin.R.ErrorPortEmpty))
                return;
            if (!Validate(cmbTimeServer, !string.IsNullOrEmpty(cmbTimeServer.Text),
                BelveNex.Resources.Plugins.SystemPlugin.R.ErrorTimeServerEmpty))
                return;
            args.IsValid = true;
        }

        /// <summary>
        /// Saves the binder data.
        /// </summary>
        private void SetDateAndTimeEditor_ActivityChanging(object sender,
           ActivityChangingEventArgs args)
        {
            // The expression lives in the setSystemTime control rather than in a binding, so it is
            // copied into the binder before Save; for other types the binder's stored
            // ExpressionValue is left unchanged.
            if (Binder.SetDateAndTimeType == SetDateAndTimeType.SetTimeTo)
            {
                Binder.ExpressionValue = setSystemTime.Expression;
            }
            Binder.Save(args.Parameters, this);
        }

        /// <summary>
        /// Loads the binder data.
        /// </summary>
        private void SetDateAndTimeEditor_ActivityChanged(object sender,
            ActivityChangedEventArgs args)
        {
            Binder = args.Binder as Binders.Computer.SetDateAndTimeBinder;
            // Clearing the control first keeps an expression from a previously loaded activity
            // from remaining when the new one is not SetTimeTo.
            setSystemTime.Reset();
            if (Binder.SetDateAndTimeType == SetDateAndTimeType.SetTimeTo)
            {
                setSystemTime.Expression = Binder.ExpressionValue;
            }
            // The data section is opened every time an activity loads, whatever state it was left
            // in.
            dataExpander.IsExpanded = true;
        }
    }
}
