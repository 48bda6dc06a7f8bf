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
    /// Interaction logic for RenameValueEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(RenameValueActivity), AutowireBinder = true)]
    public partial class RenameValueEditor : ActivityPropertyPane
    {
        #region "Constructors"
        /// <summary>
        /// Default constructor for RenameValue editor window
        /// </summary>
        public RenameValueEditor()
        {
            // Named controls exist only after InitializeComponent runs.
            InitializeComponent();

            // subscribe to the ActivityChanged event since we will want to know once the activity has been set by the 
            // hosting EditorContainer
            this.ActivityChanged += new ActivityChangedEventHandler(RenameValueEditor_ActivityChanged);
            // Saving relies on ActivityChanged having already set the binder.
            this.ActivityChanging += new ActivityChangingEventHandler(RenameValueEditor_ActivityChanging);
            // Validation works on the text the user typed, not on the binder.
            this.ActivityValidating += new ActivityValidateEventHandler(RenameValueEditor_ActivityValidating);
        }
        #endregion

        #region "Properties"
        /// <summary>
        /// Binder is the context in which this editor operates.  Properties of this binder or its collection properties
        /// are data bound to elements of this pane.
        /// </summary>
        public RenameValueBinder Binder
        {
            // DataContext carries the binder for the XAML bindings; a mismatched type throws on
            // the cast.
            get { return (RenameValueBinder)DataContext; }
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
        private void RenameValueEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Start invalid so every early return rejects the activity.
            args.IsValid = false; // default state for args

            // Three required fields are checked in order, key then value name then new name, and
            // checking stops at the first empty one.
            if (!Validate(this.txtKey, !string.IsNullOrEmpty(this.txtKey.Text), BelveNex.Resources.Plugins.SystemPlugin.R.ErrorkeyEmpty))
                return;
            if (!Validate(this.valueName, !string.IsNullOrEmpty(this.valueName.Text), BelveNex.Resources.Plugins.SystemPlugin.R.ErrorvalueNameEmpty))
                return;
            // This uses a different message resource from the one used for a key's new name.
            if (!Validate(this.newName, !string.IsNullOrEmpty(this.newName.Text), BelveNex.Resources.Plugins.SystemPlugin.R.ErrornewNameEmptyValue))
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
        private void RenameValueEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Uses the binder assigned in ActivityChanged, which is null if that cast failed.
            this.Binder.Save(args.Parameters, this);
        }

        /// <summary>
        /// Event raised when the activity has been changed.  This is the ctor like method for the 
        /// user control so we wire up activity specific stuff here.  This is where we reference
        /// the binder for the control.
        /// </summary>
        /// <param name="sender">The owner of the event</param>
        /// <param name="args">Details of the event</param>
        private void RenameValueEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // called when a control needs to change the view of the active activity
            this.Binder = args.Binder as RenameValueBinder;
            // Expand so all three required fields are visible right away.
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
                // Handlers must be attached before the blocking ShowDialog call.
                registry.registryBrowserCancel += new RegistryBrowser.RegistryBrowserCancel(registry_registryBrowserCancel);

                // Show the registry browser
                registry.ShowDialog();
            }
            catch (Exception ex)
            {
                // Failures while opening the browser are shown, not thrown.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Always set that we've handled the event
                args.Handled = true;
            }
        }

        /// <summary>
        /// Close or cancel registry browser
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
            // Both the key and the value name come from the browser, since renaming a value needs
            // both.
            this.txtKey.Text = registryPath;
            // This replaces any value name typed earlier, even with an empty selection.
            this.valueName.Text = registryValue;
        }
        #endregion
    }
}
