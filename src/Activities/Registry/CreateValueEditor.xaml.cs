/*
 * Property pane for CreateValueActivity. A new binder is installed as DataContext on each
 * ActivityChanged, and pending entries are pushed into it through Binder.Save on ActivityChanging.
 * ActivityValidating blocks the activity while the key box is empty. The Binder getter casts
 * DataContext directly, so a DataContext of another type throws InvalidCastException rather than
 * returning null. The browse button on the key box runs a modal RegistryBrowser, and its callbacks
 * fill in the key path or close the dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using BelveNex.Plugins.SystemPlugin.Activities.Registry;
using BelveNex.Plugins.SystemPlugin.Binders.Registry;
using BelveNex.Plugins.SystemPlugin.UI.Controls;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;

using R = BelveNex.Resources.Plugins.SystemPlugin.R;

namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Registry
{
	/// <summary>
	/// Interaction logic for CreateValueEditor.xaml
	/// </summary>
	[ActivityPresentation(AutowireBinder = true, Presents = typeof(CreateValueActivity))]
	public partial class CreateValueEditor : ActivityPropertyPane
	{
		/// <summary>
		/// Gets or sets the Binder to use.
		/// </summary>
		public CreateValueBinder Binder { get { return (CreateValueBinder)DataContext; } set { this.DataContext = value; } }

        /// <summary>
        /// Initializes a new instance of the CreateValueEditor class.
        /// </summary>
        public CreateValueEditor()
        {
            InitializeComponent();
            this.ActivityChanged += CreateValueEditor_ActivityChanged;
            this.ActivityChanging += CreateValueEditor_ActivityChanging;
            this.ActivityValidating += CreateValueEditor_ActivityValidating;
        }

        private void CreateValueEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            args.IsValid = false; // Explicitly mark as Invalid.
            // Only the key is checked here; null or empty text fails, while whitespace-only text
            // passes.
            if(!this.Validate(this.txtKey, !String.IsNullOrEmpty(this.txtKey.Text), R.ErrorkeyEmpty)) return;
            args.IsValid = true; // Done with validations, mark as Valid.
        }

        private void CreateValueEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Save data entered into the bound object.
            this.Binder.Save(args.Parameters, this);
        }

        private void CreateValueEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Bind the created Binder for this activity instance.
            this.Binder = args.Binder as CreateValueBinder;
            // The expander is opened after the binder is installed, so the fields show the new
            // activity's data.
            this.dataExpander.IsExpanded = true;
        }

        private void txtKey_FileBrowserButtonClicked(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                // Handlers are attached before ShowDialog because ShowDialog does not return until
                // the browser window closes.
                RegistryBrowser registry = new RegistryBrowser(this);
                registry.Owner = this.ActionWindow;
                registry.registryBrowserHandler += new RegistryBrowser.RegistryBrowserHandler(registry_registryBrowserHandler);
                registry.registryBrowserCancel += new RegistryBrowser.RegistryBrowserCancel(registry_registryBrowserCancel);
                registry.ShowDialog();
            }
            catch (Exception ex)
            {
                // Errors from opening the browser are reported in a message box rather than thrown
                // to the caller.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Always marks the button event handled, including after an exception.
                args.Handled = true;
            }
        }

        private void registry_registryBrowserCancel(object sender)
        {
            (sender as RegistryBrowser).Close();
        }

        private void registry_registryBrowserHandler(string registryPath
            , string registryValue
        )
        {
            // Only the path reaches the key box; the registryValue argument goes unused in this
            // pane.
            this.txtKey.Text = registryPath;
        }
    }
}
