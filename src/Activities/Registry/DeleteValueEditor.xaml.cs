/*
 * Property pane for DeleteValueActivity, targeting one value under a registry key. ActivityChanged
 * installs the event's binder as DataContext, ActivityChanging saves the pane's entries into it,
 * and ActivityValidating requires only the key text. The Binder getter casts DataContext directly
 * and throws if it holds another type. The key box's browse button opens a modal RegistryBrowser,
 * and unlike the other registry panes, a selection here fills both the key path and the value
 * name.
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
	/// Interaction logic for DeleteValueEditor.xaml
	/// </summary>
	[ActivityPresentation(AutowireBinder = true, Presents = typeof(DeleteValueActivity))]
	public partial class DeleteValueEditor : ActivityPropertyPane
	{
		/// <summary>
		/// Gets or sets the Binder to use.
		/// </summary>
		public DeleteValueBinder Binder { get { return (DeleteValueBinder)DataContext; } set { this.DataContext = value; } }

        /// <summary>
        /// Initializes a new instance of the DeleteValueEditor class.
        /// </summary>
        public DeleteValueEditor()
        {
            InitializeComponent();
            this.ActivityChanged += DeleteValueEditor_ActivityChanged;
            this.ActivityChanging += DeleteValueEditor_ActivityChanging;
            this.ActivityValidating += DeleteValueEditor_ActivityValidating;
        }

        private void DeleteValueEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            args.IsValid = false; // Explicitly mark as Invalid.
            // Only the key is validated; an empty value name does not block the activity here.
            if(!this.Validate(this.txtKey, !String.IsNullOrEmpty(this.txtKey.Text), R.ErrorkeyEmpty)) return;
            args.IsValid = true; // Done with validations, mark as Valid.
        }

        private void DeleteValueEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Save data entered into the bound object.
            this.Binder.Save(args.Parameters, this);
        }

        private void DeleteValueEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Bind the created Binder for this activity instance.
            this.Binder = args.Binder as DeleteValueBinder;
            // Expands the data section each time an activity is loaded into the pane.
            this.dataExpander.IsExpanded = true;
        }

        private void txtKey_FileBrowserButtonClicked(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                // The browser is created with this pane and owned by ActionWindow; handlers must
                // be attached before ShowDialog blocks.
                RegistryBrowser registry = new RegistryBrowser(this);
                registry.Owner = this.ActionWindow;
                registry.registryBrowserHandler += new RegistryBrowser.RegistryBrowserHandler(registry_registryBrowserHandler);
                registry.registryBrowserCancel += new RegistryBrowser.RegistryBrowserCancel(registry_registryBrowserCancel);
                registry.ShowDialog();
            }
            catch (Exception ex)
            {
                // A failure to open or run the browser ends in a message box, not an exception.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Handled is set whether or not the dialog succeeded.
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
            this.txtKey.Text = registryPath;
			// Copies the browser's selected value name as well, so one pick fills both fields this
			// activity needs.
			this.valueName.Text = registryValue;
        }
	}
}
