/*
 * Property pane for DeleteKeyActivity, built around one required key path. On ActivityChanged the
 * binder from the event args becomes DataContext. On ActivityChanging the binder saves the
 * entries, and on ActivityValidating an empty key keeps the activity invalid. Because the Binder
 * getter uses a direct cast, it throws if DataContext holds a different type. Browsing goes
 * through a modal RegistryBrowser whose selection fills the key box and whose cancel closes it.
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
	/// Interaction logic for DeleteKeyEditor.xaml
	/// </summary>
	[ActivityPresentation(AutowireBinder = true, Presents = typeof(DeleteKeyActivity))]
	public partial class DeleteKeyEditor : ActivityPropertyPane
	{
		/// <summary>
		/// Gets or sets the Binder to use.
		/// </summary>
		public DeleteKeyBinder Binder { get { return (DeleteKeyBinder)DataContext; } set { this.DataContext = value; } }

        /// <summary>
        /// Initializes a new instance of the DeleteKeyEditor class.
        /// </summary>
        public DeleteKeyEditor()
        {
            InitializeComponent();
            this.ActivityChanged += DeleteKeyEditor_ActivityChanged;
            this.ActivityChanging += DeleteKeyEditor_ActivityChanging;
            this.ActivityValidating += DeleteKeyEditor_ActivityValidating;
        }

        private void DeleteKeyEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            args.IsValid = false; // Explicitly mark as Invalid.
            // The first and only check; an empty or null key returns early with IsValid still
            // false.
            if(!this.Validate(this.txtKey, !String.IsNullOrEmpty(this.txtKey.Text), R.ErrorkeyEmpty)) return;
            args.IsValid = true; // Done with validations, mark as Valid.
        }

        private void DeleteKeyEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Save data entered into the bound object.
            this.Binder.Save(args.Parameters, this);
        }

        private void DeleteKeyEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Bind the created Binder for this activity instance.
            this.Binder = args.Binder as DeleteKeyBinder;
            // Reopened on each activity change so the key field is visible straight away.
            this.dataExpander.IsExpanded = true;
        }

        private void txtKey_FileBrowserButtonClicked(object sender, FileBrowserButtonClickedEventArgs args)
        {
            try
            {
                // The dialog is parented to ActionWindow and receives this pane; ShowDialog blocks
                // until it is closed.
                RegistryBrowser registry = new RegistryBrowser(this);
				registry.Owner = this.ActionWindow;
                registry.registryBrowserHandler += new RegistryBrowser.RegistryBrowserHandler(registry_registryBrowserHandler);
                registry.registryBrowserCancel += new RegistryBrowser.RegistryBrowserCancel(registry_registryBrowserCancel);
                registry.ShowDialog();
            }
            catch (Exception ex)
            {
                // Exceptions from the browser are shown as a message rather than rethrown.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // The click is marked handled on every path, success or failure.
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
            // Deleting a key needs just the path, so the reported value name is discarded.
            this.txtKey.Text = registryPath;
        }
	}
}
