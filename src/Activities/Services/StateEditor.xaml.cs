/*
 * Edits a StateActivity's settings through a StateBinder kept as the pane's DataContext.
 * ActivityChanged installs the binder and fills the password box and remote expander from it.
 * ActivityValidating checks the required fields, and ActivityChanging copies the password back
 * before the binder saves into the event's parameters. The other handlers use Binder without a
 * null check, so they rely on ActivityChanged having set it first.
 */
using System;
using System.Windows;

using BelveNex.Plugins.UI;
using BelveNex.Plugins.UI.WPF;
using BelveNex.Resources.Plugins.SystemPlugin;
using ActivityPresentationAttribute = BelveNex.Plugins.UI.ActivityPresentationAttribute;
using BelveNex.Plugins.SystemPlugin.Activities.Services;
using BelveNex.Plugins.SystemPlugin.Binders.Services;

namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Services
{
	/// <summary>
	/// Interaction logic for StateEditor.xaml
	/// </summary>
	[ActivityPresentation(Presents = typeof(StateActivity))]
	public partial class StateEditor : ActivityPropertyPane
	{
		public StateEditor()
		{
			InitializeComponent();

			this.EditorInitialized += StateEditor_ActivityInitializing;
			this.ActivityChanged += StateEditor_ActivityChanged;
			this.ActivityValidating += ServicesProperty_ActivityValidating;
			this.ActivityChanging += StateEditor_ActivityChanging;
		}

		/// <summary>
		/// The `as` cast yields null when the DataContext holds anything other than a StateBinder.
		/// </summary>
		public StateBinder Binder
		{
			get { return this.DataContext as StateBinder; }
			set { this.DataContext = value; }
		}

		private void StateEditor_ActivityInitializing(object sender, EditorInitializedEventArgs args)
		{

		}

		void StateEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
		{
			// The password is never read from the DataContext, so it is copied into the binder
			// before Save; otherwise Save would store the binder's older value.
			Binder.RemotePassword = this.txtPassword.Password;
			Binder.Save(args.Parameters, this);
		}

		private void StateEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
		{
			// args.Binder must be a StateBinder, because a null result here makes the next line
			// throw.
			Binder = args.Binder as StateBinder;
			
			this.txtPassword.Password = Binder.RemotePassword;

			/* if isremote toggle expander */
			if (Binder.UseRemote)
			{
				// The expander is only opened here, never collapsed.
				this.expRemote.IsExpanded = true;
			}
           
		}

		private void ServicesProperty_ActivityValidating(object sender, ActivityValidateEventArgs args)
		{
			// Starts false, so every early return leaves it invalid. The first failing check wins:
			// a blank service name returns before the variable name is checked. Whitespace-only
			// text counts as blank.
			args.IsValid = false;

			if (!this.Validate(cmbServiceName, !String.IsNullOrWhiteSpace(this.cmbServiceName.Text), R.SpecifyServiceName)) return;
			if (!this.Validate(cmbVarName, !String.IsNullOrWhiteSpace(this.cmbVarName.Text), R.SpecifyVarName)) return;

			if (rbRemote.IsChecked == true)
			{
				if (!this.Validate(txtMachineName, !String.IsNullOrWhiteSpace(txtMachineName.Text), R.SpecifyMachineName)) return;
				if (!this.Validate(txtDomainName, !String.IsNullOrWhiteSpace(txtDomainName.Text), R.SpecifyDomainName)) return;
				if (!this.Validate(txtUsername, !String.IsNullOrWhiteSpace(txtUsername.Text), R.SpecifyUsername)) return;
				if (!this.Validate(txtPassword, !String.IsNullOrWhiteSpace(txtPassword.Password), R.SpecifyPassword)) return;
			}

			args.IsValid = true;
		}

		private void cmbServiceName_DropDownOpened(object sender, EventArgs e)
		{
			string currentValue = this.cmbServiceName.Text;
			Binder.RemotePassword = this.txtPassword.Password;
			Binder.RebuildServiceList();
			// The rebuild goes through the binder, so it needs the current password. The typed
			// text is put back in case the rebuild replaced it.
			this.cmbServiceName.Text = currentValue;
		}

		private void Locality_Toggled(object sender, RoutedEventArgs e)
		{
			bool isremote = rbRemote.IsChecked == true;

			this.grRemote.IsEnabled = isremote;
			// A remote target disables the remote-only group's opposite: device listing is turned
			// off and unchecked.
			this.cbShowDevices.IsEnabled = !isremote;
			if (isremote)
			{
				cbShowDevices.IsChecked = false;
			}
		}
	}
}
