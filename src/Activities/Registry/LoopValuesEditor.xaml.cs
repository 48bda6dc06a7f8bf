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
    /// Interaction logic for LoopValuesEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(LoopValuesActivity), AutowireBinder=true)]
    public partial class LoopValuesEditor : ActivityPropertyPane
    {
        #region "Constructors"
        /// <summary>
        /// Default constructor for LoopValues window
        /// </summary>
        public LoopValuesEditor()
        {
            // InitializeComponent must run first so the named controls exist before any activity
            // event arrives.
            InitializeComponent();

            // subscribe to the ActivityChanged event since we will want to know once the activity has been set by the 
            // hosting EditorContainer
            this.ActivityChanged += new ActivityChangedEventHandler(LoopValuesEditor_ActivityChanged);
            // Saving on change relies on ActivityChanged having set the binder; if it is null,
            // Save throws.
            this.ActivityChanging += new ActivityChangingEventHandler(LoopValuesEditor_ActivityChanging);
            // Validation reads the controls' text directly rather than the binder.
            this.ActivityValidating += new ActivityValidateEventHandler(LoopValuesEditor_ActivityValidating);
        }
        #endregion

        #region "Properties"
        /// <summary>
        /// Binder is the context in which this editor operates.  Properties of this binder or its collection properties
        /// are data bound to elements of this pane.
        /// </summary>
        public LoopValuesBinder Binder
        {
            // The binder is stored as DataContext so the XAML bindings resolve against it; a
            // DataContext of another type makes this cast throw.
            get { return (LoopValuesBinder)DataContext; }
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
        private void LoopValuesEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Default to invalid so every early return below rejects the activity.
            args.IsValid = false; // default state for args

            // Checks stop at the first empty field, so the key is always reported before the
            // result variable.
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
        private void LoopValuesEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Depends on the binder assigned in ActivityChanged; a failed cast there leaves it
            // null here.
            this.Binder.Save(args.Parameters, this);
        }

        /// <summary>
        /// Event raised when the activity has been changed.  This is the ctor like method for the 
        /// user control so we wire up activity specific stuff here.  This is where we reference
        /// the binder for the control.
        /// </summary>
        /// <param name="sender">The owner of the event</param>
        /// <param name="args">Details of the event</param>
        private void LoopValuesEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // called when a control needs to change the view of the active activity
            this.Binder = args.Binder as LoopValuesBinder;
            // Open the section so the required fields are visible straight away.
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
                // Owner ties the modal browser to the action window so it stays above it.
                RegistryBrowser registry = new RegistryBrowser(this);
                registry.Owner = this.ActionWindow;

                // Attach event to get branch back from Window
                registry.registryBrowserHandler += new RegistryBrowser.RegistryBrowserHandler(registry_registryBrowserHandler);
                // Handlers are attached before ShowDialog because the call blocks until the
                // browser closes.
                registry.registryBrowserCancel += new RegistryBrowser.RegistryBrowserCancel(registry_registryBrowserCancel);

                // Show registry form
                registry.ShowDialog();
            }
            catch (Exception ex)
            {
                // Errors raised while building or showing the browser are reported, not
                // propagated.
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
            // The selected value name is ignored; only the key path fills a field here.
            this.txtKey.Text = registryPath;
        }
        #endregion
    }
}
