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
    /// Interaction logic for ReadValueEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(ReadValueActivity), AutowireBinder = true)]
    public partial class ReadValueEditor : ActivityPropertyPane
    {
        #region "Constructors"
        /// <summary>
        /// Default constructor for ReadValue window
        /// </summary>
        public ReadValueEditor()
        {
            // Named controls exist only after InitializeComponent, and the handlers below depend
            // on them.
            InitializeComponent();

            // subscribe to the ActivityChanged event since we will want to know once the activity has been set by the 
            // hosting EditorContainer
            this.ActivityChanged += new ActivityChangedEventHandler(ReadValueEditor_ActivityChanged);
            // Save relies on ActivityChanged having set the binder first; a null binder throws
            // here.
            this.ActivityChanging += new ActivityChangingEventHandler(ReadValueEditor_ActivityChanging);
            // Validation checks the on-screen text, not the binder's copy.
            this.ActivityValidating += new ActivityValidateEventHandler(ReadValueEditor_ActivityValidating);
        }
        #endregion

        #region "Properties"
        /// <summary>
        /// Binder is the context in which this editor operates.  Properties of this binder or its collection properties
        /// are data bound to elements of this pane.
        /// </summary>
        public ReadValueBinder Binder
        {
            // DataContext doubles as the binder so the XAML bindings see it; a mismatched type
            // throws on the cast.
            get { return (ReadValueBinder)DataContext; }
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
        private void ReadValueEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Start invalid so that any early return rejects the activity.
            args.IsValid = false; // default state for args

            // The value name field is not required here; only the key and the target variable must
            // be filled, checked in that order.
            if (!Validate(this.txtKey, !string.IsNullOrEmpty(this.txtKey.Text), BelveNex.Resources.Plugins.SystemPlugin.R.ErrorkeyEmpty))
                return;
            if (!Validate(this.cmbVarName, !string.IsNullOrEmpty(this.cmbVarName.Text), BelveNex.Resources.Plugins.SystemPlugin.R.ErrorcmbVarNameEmpty))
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
        private void ReadValueEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Uses the binder assigned in ActivityChanged, which is null if the cast there failed.
            this.Binder.Save(args.Parameters, this);
        }

        /// <summary>
        /// Event raised when the activity has been changed.  This is the ctor like method for the 
        /// user control so we wire up activity specific stuff here.  This is where we reference
        /// the binder for the control.
        /// </summary>
        /// <param name="sender">The owner of the event</param>
        /// <param name="args">Details of the event</param>
        private void ReadValueEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // called when a control needs to change the view of the active activity
            this.Binder = args.Binder as ReadValueBinder;
            // Expand the section so the required fields are visible at once.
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
                // Create registry content with registry editor object
                RegistryBrowser registry = new RegistryBrowser(this);
                // Owner keeps the modal browser tied to the hosting action window.
                registry.Owner = this.ActionWindow;

                // Attach event to get branch back from Window
                registry.registryBrowserHandler += new RegistryBrowser.RegistryBrowserHandler(registry_registryBrowserHandler);
                // Attach both handlers before ShowDialog, which blocks until the browser closes.
                registry.registryBrowserCancel += new RegistryBrowser.RegistryBrowserCancel(registry_registryBrowserCancel);

                // Show registry form
                registry.ShowDialog();
            }
            catch (Exception ex)
            {
                // Failures while opening the browser are shown in a message box, not thrown.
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
        /// Get registry branch and value name from browser
        /// </summary>
        /// <param name="registryPath"></param>
        /// <param name="registryValue"></param>
        private void registry_registryBrowserHandler(string registryPath, string registryValue)
        {
            // Unlike the key-only editors, this one also keeps the chosen value name.
            this.txtKey.Text = registryPath;
            // This overwrites whatever value name the user had typed, even with an empty
            // selection.
            this.valueName.Text = registryValue;
        }
        #endregion
    }
}
