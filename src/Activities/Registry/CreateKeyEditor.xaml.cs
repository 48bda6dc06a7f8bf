/*
 * Property pane for CreateKeyActivity that edits a single registry key path. ActivityChanged
 * installs the binder carried by the event args as DataContext, ActivityChanging saves the pane's
 * entries through Binder.Save, and ActivityValidating requires a key. The key box's browse button
 * opens a modal RegistryBrowser; one callback writes the chosen path into the key box and the
 * other closes the dialog.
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
	/// Interaction logic for CreateKeyEditor.xaml
	/// </summary>
	[ActivityPresentation(AutowireBinder = true, Presents = typeof(CreateKeyActivity))]
	public partial class CreateKeyEditor : ActivityPropertyPane
	{
		/// <summary>
		/// Gets or sets the Binder to use.
		/// </summary>
		public CreateKeyBinder Binder { get { return DataContext as CreateKeyBinder; } set { this.DataContext = value; } }

        /// <summary>
        /// Initializes a new instance of the CreateKeyEditor class.
        /// </summary>
        public CreateKeyEditor()
        {
            InitializeComponent();
            this.ActivityChanged += CreateKeyEditor_ActivityChanged;
            this.ActivityChanging += CreateKeyEditor_ActivityChanging;
            this.ActivityValidating += CreateKeyEditor_ActivityValidating;
        }

        private void CreateKeyEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            args.IsValid = false; // Explicitly mark as Invalid.
            // String.IsNullOrEmpty rejects only null or empty text, so a key made of spaces alone
            // passes this check.
            if(!this.Validate(this.txtKey, !String.IsNullOrEmpty(this.txtKey.Text), R.ErrorkeyEmpty)) return;
            args.IsValid = true; // Done with validations, mark as Valid.
        }

        private void CreateKeyEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Save data entered into the bound object.
            this.Binder.Save(args.Parameters, this);
        }

        private void CreateKeyEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Bind the created Binder for this activity instance.
            this.Binder = args.Binder as CreateKeyBinder;
            // Set on every activity change, so the data section is expanded whenever a new
            // activity is shown.
            this.dataExpander.IsExpanded = true;
        }

        private void txtKey_FileBrowserButtonClicked(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                // The browser receives this pane and is owned by ActionWindow; ShowDialog blocks
                // here until the window closes.
                RegistryBrowser registry = new RegistryBrowser(this);
                registry.Owner = this.ActionWindow;
                registry.registryBrowserHandler += new RegistryBrowser.RegistryBrowserHandler(registry_registryBrowserHandler);
                registry.registryBrowserCancel += new RegistryBrowser.RegistryBrowserCancel(registry_registryBrowserCancel);
                registry.ShowDialog();
            }
            catch (Exception ex)
            {
                // A failure while building or showing the browser is shown to the user instead of
                // escaping the click handler.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Set in finally so the click counts as consumed whether the dialog opened, was
                // cancelled or threw.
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
            // Only the selected path is used; the value name reported by the browser is ignored
            // when creating a key.
            this.txtKey.Text = registryPath;
        }
	}
}
