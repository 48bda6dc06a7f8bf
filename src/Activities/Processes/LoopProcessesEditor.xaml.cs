/*
 * Property pane for LoopProcessesActivity that leaves most fields to the auto-wired
 * LoopProcessesBinder held in DataContext and handles only what that binding does not. The
 * constructor subscribes three pane events. ActivityChanged loads binder state into the expanders
 * and the password box, ActivityChanging copies the password back into the binder, and
 * ActivityValidating checks the required text fields that the binder's flags switch on. The
 * password is copied by hand in both directions because a WPF PasswordBox exposes Password as a
 * plain property that cannot be data-bound.
 */
using System;
using System.Windows.Controls;

using BelveNex.Plugins.SystemPlugin.Actions.Processes;
using BelveNex.Plugins.SystemPlugin.Activities.Processes;
using BelveNex.Plugins.SystemPlugin.Binders.Processes;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Plugins.UI.WPF.Controls;

using R = BelveNex.Resources.Plugins.SystemPlugin.R;

namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Processes
{
    [ActivityPresentation(AutowireBinder = true, Presents = typeof(LoopProcessesActivity))]
    public partial class LoopProcessesEditor : ActivityPropertyPane
    {
        #region Constructor

        public LoopProcessesEditor()
        {
            this.InitializeComponent();
            this.ActivityChanged += this.Editor_ActivityChanged;
            this.ActivityValidating += this.Editor_ActivityValidating;
            this.ActivityChanging += this.Editor_ActivityChanging;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read fresh from DataContext on every access; the as-cast yields null when DataContext
        /// holds any other type.
        /// </summary>
        private LoopProcessesBinder Binder { get { return DataContext as LoopProcessesBinder; } }

        #endregion

        #region Event Handlers

        private void Editor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Stores the typed password in the binder before the pane leaves the activity; without
            // this step, edits made in the password box would not reach the binder.
            this.Binder.RemotePassword = this.txtPassword.Password;
        }

        private void Editor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            this.expProcesses.IsExpanded = true;
            // Advanced opens only when an advanced option is in use. With no include or exclude
            // mask and SortOrder.None it stays collapsed, while either mask or any other sort
            // order opens it.
            this.expAdvanced.IsExpanded = true == this.Binder.IsIncludeMaskSet || true == this.Binder.IsExcludeMaskSet ||
                SortOrder.None != this.Binder.SortOrder;
            this.expRemote.IsExpanded = (ProcessLocality.Remote == this.Binder.Locality);
            this.txtPassword.Password = this.Binder.RemotePassword;
        }

        private void Editor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts invalid so that every early return below leaves the activity rejected; only
            // reaching the final line marks it valid.
            args.IsValid = false;

            if (true == Binder.PopulateVariable)
            {
                // Checks run in a fixed order (variable, dataset, include mask, exclude mask, then
                // the remote fields) and stop at the first failing field, so only that control
                // goes through a failing Validate call. Each field is checked only when the binder
                // flag that needs it is set.
                if (false == Validate(this.cmbResultVar, false == String.IsNullOrWhiteSpace(this.cmbResultVar.Text), R.SpecifyVarName))
                {
                    { return; }
                }
            }
            if (true == Binder.PopulateDataset)
            {
                if (false == Validate(this.txtDataset, false == String.IsNullOrWhiteSpace(this.txtDataset.Text), R.SpecifyDataSet))
                {
                    { return; }
                }
            }
            if (true == Binder.IsIncludeMaskSet)
            {
                if (false == Validate(this.txtInclude, false == String.IsNullOrWhiteSpace(this.txtInclude.Text), R.SpecifyProcessesToInclude))
                {
                    { return; }
                }
            }
            if (true == Binder.IsExcludeMaskSet)
            {
                if (false == Validate(this.txtExclude, false == String.IsNullOrWhiteSpace(this.txtExclude.Text), R.SpecifyProcessesToExclude))
                {
                    { return; }
                }
            }

            // Only validate when set to a remote computer..
            if (ProcessLocality.Remote == this.Binder.Locality)
            {
                // Machine, domain, user and password are all required together, but only for
                // remote locality.
                if (false == Validate(this.txtMachineName, false == String.IsNullOrWhiteSpace(this.txtMachineName.Text), R.SpecifyMachineName))
                {
                    { return; }
                }
                if (false == Validate(this.txtDomainName, false == String.IsNullOrWhiteSpace(this.txtDomainName.Text), R.SpecifyDomainName))
                {
                    { return; }
                }
                if (false == Validate(this.txtUsername, false == String.IsNullOrWhiteSpace(this.txtUsername.Text), R.SpecifyUsername))
                {
                    { return; }
                }
                // Tested on Password rather than Text because PasswordBox has no Text property.
                if (false == Validate(this.txtPassword, false == String.IsNullOrWhiteSpace(this.txtPassword.Password), R.SpecifyPassword))
                {
                    { return; }
                }
            }

            args.IsValid = true;
        }

        #endregion
    }
}
