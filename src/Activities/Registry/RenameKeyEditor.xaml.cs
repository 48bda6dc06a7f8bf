using System;
using System.Windows;
using System.Windows.Controls;
using BelveNex.Plugins.SystemPlugin.UI.Controls;
using BelveNex.Plugins.SystemPlugin.Activities.Registry;
using BelveNex.Plugins.SystemPlugin.Binders.Registry;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;

namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Registry
{
    /// <summary>
    /// Interaction logic for RenameKeyEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(RenameKeyActivity), AutowireBinder = true)]
    public partial class RenameKeyEditor : ActivityPropertyPane
    {
        #region "Constructors"
        /// <summary>
        /// Default constructor for RenameKey editor window
        /// </summary>
        public RenameKeyEditor()
        {
            // InitializeComponent must run first so the named controls exist for the handlers.
            InitializeComponent();

            // subscribe to the ActivityChanged event since we will want to know once the activity has been set by the 
            // hosting EditorContainer
            this.ActivityChanged += new ActivityChangedEventHandler(RenameKeyEditor_ActivityChanged);
            // Saving depends on ActivityChanged having set the binder; otherwise Binder is null
            // here.
            this.ActivityChanging += new ActivityChangingEventHandler(RenameKeyEditor_ActivityChanging);
            // Validation reads the text boxes directly.
            this.ActivityValidating += new ActivityValidateEventHandler(RenameKeyEditor_ActivityValidating);
        }
        #endregion

        #region "Properties"
        /// <summary>
        /// Binder is the context in which this editor operates.  Properties of this binder or its collection properties
        /// are data bound to elements of this pane.
        /// </summary>
        public RenameKeyBinder Binder
        {
            // The binder is held in DataContext for the XAML bindings; another type in DataContext
            // makes this cast throw.
            get { return (RenameKeyBinder)DataContext; }
            set { DataContext = value; }
        }
        #endregion

        #region "Methods"
        /// <summary>
        /// Event raised when the view of the activity is validating.  This provides us an opportunity to validate the state of 
        /// the bound activity.
        /// </summary>
        /// <param name="sender">The owner of the event</param>
        /// <param name="args">Details of the event</param>
        private void RenameKeyEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Default to invalid so any early return rejects the activity.
            args.IsValid = false; // default state for args

            // Checks stop at the first empty field, so the key is reported before the new name.
            if (!Validate(this.txtKey, !string.IsNullOrEmpty(this.txtKey.Text), BelveNex.Resources.Plugins.SystemPlugin.R.ErrorkeyEmpty))
                return;
            if (!Validate(this.newName, !string.IsNullOrEmpty(this.newName.Text), BelveNex.Resources.Plugins.SystemPlugin.R.ErrornewNameEmpty))
                return;


            // everything is valid at this point
            args.IsValid = true;
        }

        /// <summary>
        /// Event raised when the hosting container is about to change the view to a different 
        /// editor.
        /// </summary>
        /// <param name="sender">The owner of the event</param>
        /// <param name="args">Details of the event</param>
        private void RenameKeyEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Relies on the binder set in ActivityChanged.
            this.Binder.Save(args.Parameters, this);
        }

        /// <summary>
        /// Event raised when the activity has been changed.  This is the ctor like method for the 
        /// user control so we wire up activity specific stuff here.  This is where we reference
        /// the binder for the control.
        /// </summary>
        /// <param name="sender">The owner of the event</param>
        /// <param name="args">Details of the event</param>
        private void RenameKeyEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // called when a control needs to change the view of the active activity
            this.Binder = args.Binder as RenameKeyBinder;
            // Expand the section so both required fields are visible immediately.
            this.dataExpander.IsExpanded = true;
        }
        #endregion

        #region "Event Handlers"
        /// <summary>
        /// Event raised when the Browse button is clicked in the TextBox control.
        /// We handle the event, spin up our window to pick the registry key, and then populate
        /// the text box on return if the user chooses to.
        /// </summary>
        /// <param name="sender">The owner of the event</param>
        /// <param name="args">Details of the event</param>
        private void txtKey_FileBrowserButtonClicked(object sender, FileBrowserButtonClickedEventArgs args)
        {
            // handle the event and prevent other handlers from running
            try
            {
                RegistryBrowser registry = new RegistryBrowser(this);
                // Owner keeps the modal browser tied to the action window.
                registry.Owner = this.ActionWindow;

                // Attach event to get branch back from Window
                registry.registryBrowserHandler += new RegistryBrowser.RegistryBrowserHandler(registry_registryBrowserHandler);
                // Handlers must be attached before ShowDialog, which blocks until the browser
                // closes.
                registry.registryBrowserCancel += new RegistryBrowser.RegistryBrowserCancel(registry_registryBrowserCancel);

                // Show registry form
                registry.ShowDialog();
            }
            catch (Exception ex)
            {
                // Errors while opening the browser are reported instead of propagated.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Always set that we've handled the event
                args.Handled = true;
            }
        }

        /// <summary>
        /// Close the registry browser
        /// </summary>
        /// <param name="sender">The owner of the event</param>
        private void registry_registryBrowserCancel(object sender)
        {
            (sender as RegistryBrowser).Close();
        }

        /// <summary>
        /// Read registry path from registry.
        /// </summary>
        /// <param name="registryPath"></param>
        /// <param name="registryValue"></param>
        private void registry_registryBrowserHandler(string registryPath, string registryValue)
        {
            // Renaming a key needs only the path; the selected value name is ignored.
            this.txtKey.Text = registryPath;
        }
        #endregion
    }
}
