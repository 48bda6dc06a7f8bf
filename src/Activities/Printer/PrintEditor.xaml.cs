/*
 * Code-behind for the print activity editor, with a PrintBinder as its DataContext. The
 * constructor fills the printer combo once from PrinterBase.GetPrinterNames. Each loaded
 * activity's binder arrives through ActivityChanged. ActivityValidating checks the fields that the
 * chosen print source needs, and ActivityChanging has the binder save into the event's parameters.
 */
namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Printer
{
    using BelveNex.Plugins.SystemPlugin.Actions;
    using BelveNex.Plugins.SystemPlugin.Activities.Printer;
    using BelveNex.Plugins.SystemPlugin.Binders.Printer;
    using BelveNex.Plugins.SystemPlugin.Printer;
    using BelveNex.Plugins.UI;
    using BelveNex.Plugins.UI.WPF.Controls;

    using R = BelveNex.Resources.Plugins.SystemPlugin.R;
    /// <summary>
    /// Interaction logic for PrintEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(PrintActivity))]
    public partial class PrintEditor
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintEditor"/> class.
        /// </summary>
        public PrintEditor()
        {
            this.InitializeComponent();
            this.ActivityChanged += new ActivityChangedEventHandler(this.PrintEditor_ActivityChanged);
            this.ActivityChanging += new ActivityChangingEventHandler(this.PrintEditor_ActivityChanging);
            this.ActivityValidating += new ActivityValidateEventHandler(this.PrintEditor_ActivityValidating);

            // The list is filled once, at construction and before any binder exists, so it does
            // not depend on the activity being edited.
            this.cmbPrinterName.ItemsSource = PrinterBase.GetPrinterNames();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets Binder.
        /// </summary>
        public PrintBinder Binder
        {
            get
            {
                return (PrintBinder)this.DataContext;
            }

            set
            {
                this.DataContext = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The print editor_ activity validating.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        private void PrintEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // The result starts as invalid, so any early return below rejects the activity.
            args.IsValid = false;
            // The checks run in a fixed order and stop at the first failure: first the file
            // (Document) or the URL (Url), then the printer name, then the copies. For example, a
            // Document activity with both an empty file name and empty copies fails on the file.
            if (this.Binder.PrinterType == PrinterType.Document)
            {

                if (!this.Validate(this.txtFileName, !string.IsNullOrEmpty(this.txtFileName.Text), R.ErrorFileMissingSource))
                {
                    return;
                }
            }

            if (this.Binder.PrinterType == PrinterType.Url)
            {
                if (!this.Validate(this.txtUrl, !string.IsNullOrEmpty(this.txtUrl.Text), R.ErrorFileMissingSourceUrl))
                {
                    return;
                }
            }

            if (this.Binder.PrinterType == PrinterType.Document)
            {

                // A printer name is required only when the source is Document and PrintOnType is
                // Specify; every other combination skips this check.
                if (this.Binder.PrintOnType == PrintOnType.Specify)
                {
                    if (!this.Validate(this.cmbPrinterName, !string.IsNullOrEmpty(this.cmbPrinterName.Text), R.ErrorEmptySpecifyVariablePrinter))
                    {
                        return;
                    }
                }
            }

          
            // Copies are required in every mode, but only non-emptiness is checked; the text is
            // not parsed as a number here.
            if (!this.Validate(this.txtCopy, !string.IsNullOrEmpty(this.txtCopy.Text), R.ErrorPrinterMissingNoCopy))
            {
                return;
            }

            args.IsValid = true;
        }
        private void PrintEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            this.Binder.Save(args.Parameters, this);
        }
        private void PrintEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Replacing the DataContext switches the view's bindings to the newly loaded
            // activity's binder.
            this.Binder = args.Binder as PrintBinder;
            this.expGeneral.IsExpanded = true;
        }
        #endregion
    }
}
