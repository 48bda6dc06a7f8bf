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
    /// Interaction logic for GetValueEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(GetValueActivity))]
    public partial class GetValueEditor : ActivityPropertyPane
    {
        #region "Constructors"
        /// <summary>
        /// Default constructor for GetValue window
        /// </summary>
        public GetValueEditor()
        {
            // InitializeComponent must run first so the named controls used by the handlers below
            // exist before any activity event can reach them.
            InitializeComponent();

            // subscribe to the ActivityChanged event since we will want to know once the activity has been set by the 
            // hosting EditorContainer
            this.ActivityChanged += new ActivityChangedEventHandler(GetValueEditor_ActivityChanged);
            // Changing saves the pane back through the binder; it relies on ActivityChanged having
            // set the binder first, otherwise Binder is null when Save is called.
            this.ActivityChanging += new ActivityChangingEventHandler(GetValueEditor_ActivityChanging);
            // Validation reads the text boxes directly, so it checks what the user typed even if
            // the binding has not yet pushed it to the binder.
            this.ActivityValidating += new ActivityValidateEventHandler(GetValueEditor_ActivityValidating);
        }
        #endregion

        #region "Properties"
        /// <summary>
        /// Binder is the context in which this editor operates.  Properties of this binder or its collection properties
        /// are data bound to elements of this pane.
        /// </summary>
        public GetValueBinder Binder
        {
            // The binder lives in DataContext so the XAML bindings pick it up; the cast throws if
            // DataContext holds some other type.
            get { return (GetValueBinder)DataContext; }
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
        private void GetValueEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Start invalid so that any early return below leaves the activity rejected.
            args.IsValid = false; // default state for args

            // Checks run in order and stop at the first failure, so only one error is reported at
            // a time, and the key is always checked before the result variable.
            if (!Validate(this.txtKey, !string.IsNullOrEmpty(this.txtKey.Text), BelveNex.Resources.Plugins.SystemPlugin.R.ErrorkeyEmpty))
                return;
            if (!Validate(this.ResultVar, !string.IsNullOrEmpty(this.ResultVar.Text), BelveNex.Resources.Plugins.SystemPlugin.R.ErrordatasetEmpty))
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
        private void GetValueEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Uses the binder set in ActivityChanged; if that cast gave null, this line throws.
            this.Binder.Save(args.Parameters, this);
        }

        /// <summary>
        /// Event raised when the activity has been changed.  This is the ctor like method for the 
        /// user control so we wire up activity specific stuff here.  This is where we reference
        /// the binder for the control.
        /// </summary>
        /// <param name="sender">The owner of the event</param>
        /// <param name="args">Details of the event</param>
        private void GetValueEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // called when a control needs to change the view of the active activity
            this.Binder = args.Binder as GetValueBinder;
            // Expanding the section keeps the required fields visible as soon as an activity is
            // shown.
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
                // The pane passes itself to the browser, and setting Owner keeps the modal dialog
                // tied to the hosting window.
                RegistryBrowser registry = new RegistryBrowser(this);
                registry.Owner = this.ActionWindow;

                // Attach event to get branch back from Window
                registry.registryBrowserHandler += new RegistryBrowser.RegistryBrowserHandler(registry_registryBrowserHandler);
                // Both events must be attached before ShowDialog, because ShowDialog blocks until
                // the browser closes.
                registry.registryBrowserCancel += new RegistryBrowser.RegistryBrowserCancel(registry_registryBrowserCancel);

                // Show registry form
                registry.ShowDialog();
            }
            catch (Exception ex)
            {
                // Any failure while opening the browser is shown to the user instead of leaving
                // the editor.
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
            // Only the key path is kept; this activity has no field for the value name.
            this.txtKey.Text = registryPath;
        }
        #endregion
    }
}
