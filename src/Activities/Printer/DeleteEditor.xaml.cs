/*
 * Editor for the printer delete activity, bound to a DeleteBinder held in DataContext. The binder
 * is loaded on the activity-changed event and saves the parameters on the changing event, and
 * validation requires a printer name. The combo box is filled with printer names once, at
 * construction.
 */
using System.Windows;
using BelveNex.Plugins.SystemPlugin.Activities.Printer;
using BelveNex.Plugins.SystemPlugin.Binders.Printer;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using R = BelveNex.Resources.Plugins.SystemPlugin.R;

namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Printer
{
    [ActivityPresentation(Presents = typeof(DeleteActivity))]
    public partial class DeleteEditor
    {

        #region constructors and deconstructors

        public DeleteEditor()
        {
            InitializeComponent();

            ActivityChanged += DeleteEditor_ActivityChanged;
            ActivityChanging += DeleteEditor_ActivityChanging;
            ActivityValidating += DeleteEditor_ActivityValidating;

            // Validation below checks the combo box Text rather than its selection, so it requires
            // only that some name be present.
            cmbPrinterName.ItemsSource = Plugins.SystemPlugin.Printer.PrinterBase.GetPrinterNames();
        }

        #endregion

        #region properties

        public DeleteBinder Binder
        {
            get { return (DeleteBinder)DataContext; }
            set { DataContext = value; }
        }

        #endregion

        #region methods

        #region eventhandler

        private void DeleteEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Defaults to invalid; the early return keeps it that way when the printer name is
            // empty.
            args.IsValid = false;

            if (!Validate(cmbPrinterName, !string.IsNullOrEmpty(cmbPrinterName.Text),
                          R.ErrorEmptySpecifyVariablePrinter)) return;

            args.IsValid = true;
        }

        private void DeleteEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            Binder.Save(args.Parameters, this);
        }

        private void DeleteEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            Binder = args.Binder as DeleteBinder;

            // Opens the general section each time an activity is loaded, as the log-event editor
            // does with its data section.
            expGeneral.IsExpanded = true;
        }
        #endregion
        #endregion
    }
}
