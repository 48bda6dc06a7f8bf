/*
 * Edits an UninstallActivity's settings through an UninstallBinder kept as the pane's DataContext.
 * ActivityChanged installs the binder and loads the password box and remote expander.
 * ActivityValidating checks the required fields, and ActivityChanging writes the password back and
 * has the binder save into the event's parameters. The other handlers use Binder without a null
 * check, so ActivityChanged must have run first.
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
	/// Interaction logic for UninstallEditor.xaml
	/// </summary>
	[ActivityPresentation(Presents = typeof(UninstallActivity))]
	public partial class UninstallEditor : ActivityPropertyPane
	{
		public UninstallEditor()
		{
			InitializeComponent();

			this.EditorInitialized += UninstallEditor_ActivityInitializing;
			this.ActivityChanged += UninstallEditor_ActivityChanged;
			this.ActivityValidating += ServicesProperty_ActivityValidating;
			this.ActivityChanging += UninstallEditor_ActivityChanging;
		}

		public UninstallBinder Binder
		{
			// The `as` cast yields null if the DataContext is not an UninstallBinder.
			get { return this.DataContext as UninstallBinder; }
			set { this.DataContext = value; }
		}

		private void UninstallEditor_ActivityInitializing(object sender, EditorInitializedEventArgs args)
		{

		}

		void UninstallEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
		{
			// The password is not taken from the DataContext, so it is copied into the binder
			// before saving.
			Binder.RemotePassword = this.txtPassword.Password;
			Binder.Save(args.Parameters, this);
		}

		private void UninstallEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
		{
			// A binder of another type becomes null here, and the next line then throws.
			Binder = args.Binder as UninstallBinder;

			this.txtPassword.Password = Binder.RemotePassword;

			/* if isremote toggle expander */
			if (Binder.UseRemote)
			{
				this.expRemote.IsExpanded = true;
			}
		}

		private void ServicesProperty_ActivityValidating(object sender, ActivityValidateEventArgs args)
		{
			// Starts false so any early return reports invalid. Only the service name is always
			// required. Whitespace-only text fails, as for "  ".
			args.IsValid = false;

			if (!this.Validate(cmbServiceName, !String.IsNullOrWhiteSpace(this.cmbServiceName.Text), R.SpecifyServiceName)) return;

			// Machine, domain, user and password are checked only when the remote option is
			// checked.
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
			// The typed name is kept and restored around the rebuild. The password is pushed first
			// so the rebuild sees the current value.
			string currentValue = this.cmbServiceName.Text;
			Binder.RemotePassword = this.txtPassword.Password;
			Binder.RebuildServiceList();
			this.cmbServiceName.Text = currentValue;
		}

		private void Locality_Toggled(object sender, RoutedEventArgs e)
		{
			bool isremote = rbRemote.IsChecked == true;

			this.grRemote.IsEnabled = isremote;
			// In remote mode, device listing is both disabled and unchecked.
			this.cbShowDevices.IsEnabled = !isremote;
			if (isremote)
			{
				cbShowDevices.IsChecked = false;
			}
		}
	}
}
