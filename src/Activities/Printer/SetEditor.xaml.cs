namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Printer
{
    using System.Drawing.Printing;
    using System.Management;
    using System.Printing;

    using BelveNex.Plugins.SystemPlugin.Actions;
    using BelveNex.Plugins.SystemPlugin.Activities.Printer;
    using BelveNex.Plugins.SystemPlugin.Binders.Printer;
    using BelveNex.Plugins.SystemPlugin.Printer;
    using BelveNex.Plugins.UI;
    using BelveNex.Plugins.UI.WPF.Controls;

    using R = BelveNex.Resources.Plugins.SystemPlugin.R;
    /// <summary>
    /// Interaction logic for SetEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(SetActivity))]
    public partial class SetEditor
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SetEditor"/> class.
        /// </summary>
        public SetEditor()
        {
            this.InitializeComponent();
            this.ActivityChanged += new ActivityChangedEventHandler(this.SetEditor_ActivityChanged);
            this.ActivityChanging += new ActivityChangingEventHandler(this.SetEditor_ActivityChanging);
            this.ActivityValidating += new ActivityValidateEventHandler(this.SetEditor_ActivityValidating);

            this.cmbPrinterName.ItemsSource = PrinterBase.GetPrinterNames();
            // Runs once at construction, so the shown default is not refreshed if the system
            // default changes while the editor is open.
            PrinterNameDefault();
        }
        /// <summary>
        /// Gets the System default Printer name
        /// </summary>
        public void PrinterNameDefault()
        {
            // With no installed printers there is no default queue to read, so the label shows the
            // no-printer text instead.
            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                this.CurrentPrinter.Content = R.NoPrinter;
            }
            else
            {
                // The default queue's full name is shown as the current system default printer,
                // independent of the printer chosen in the combo box.
                using (LocalPrintServer localPrintServer = new LocalPrintServer())
                using (PrintQueue defaultPrintQueue = localPrintServer.DefaultPrintQueue)
                {
                    string printerName = defaultPrintQueue.FullName;
                    this.CurrentPrinter.Content = printerName;
                }
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets Binder.
        /// </summary>
        public SetBinder Binder
        {
            get
            {
                return (SetBinder)this.DataContext;
            }

            set
            {
                this.DataContext = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The set editor_ activity validating.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        private void SetEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            args.IsValid = false;
            // Only a non-empty printer name is required; the text is not checked against the
            // listed printers.
            if (!this.Validate(this.cmbPrinterName, !string.IsNullOrEmpty(this.cmbPrinterName.Text), R.ErrorEmptySpecifyVariablePrinter))
            {
                return;
            }

            args.IsValid = true;
        }

        /// <summary>
        /// The set editor_ activity changing.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        private void SetEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            this.Binder.Save(args.Parameters, this);
        }


        /// <summary>
        /// The set editor_ activity changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        private void SetEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            this.Binder = args.Binder as SetBinder;
            this.expGeneral.IsExpanded = true;
        }

        #endregion
    }
}
