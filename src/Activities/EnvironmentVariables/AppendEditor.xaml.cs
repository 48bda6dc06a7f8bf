/*
 * Edits an append activity's properties in a property pane. The host reports the selected activity
 * through ActivityChanged, which installs its binder as DataContext. The host then asks for
 * validation, and ActivityChanging saves the pane's values back through that binder. Validation
 * requires a non-blank variable name and then a non-blank destination, in that order.
 */
namespace BelveNex.Plugins.SystemPlugin.UI.Activities.EnvironmentVariables
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using BelveNex.Plugins.UI;
	using BelveNex.Plugins.UI.WPF;
	using BelveNex.Plugins.UI.WPF.Controls;
	using BelveNex.Plugins.SystemPlugin.Activities.EnvironmentVariables;
	using BelveNex.Plugins.SystemPlugin.Binders.EnvironmentVariables;
	using BelveNex.Plugins.SystemPlugin.Binders.EnvironmentVariables;
	using BelveNex.Plugins.UI.WPF;
	using BelveNex.Resources.Plugins.SystemPlugin;

	/// <summary>
	/// Interaction logic for AppendEditor.xaml
	/// </summary>
	[ActivityPresentation(Presents = typeof(AppendActivity))]
	public partial class AppendEditor : ActivityPropertyPane
	{
		public AppendEditor()
		{
			this.InitializeComponent();

			this.ActivityChanged += AppendEditor_ActivityChanged;
			this.ActivityChanging += AppendEditor_ActivityChanging;
			this.ActivityValidating += AppendEditor_ActivityValidating;
		}

		public AppendBinder Binder
		{
			get { return this.DataContext as AppendBinder; }
			set { this.DataContext = value; }
		}

		/// <summary>
		/// Starts from invalid and sets IsValid true only after both checks pass. The first failing
		/// Validate returns early, so the destination is not checked while the name is blank.
		/// </summary>
		private void AppendEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
		{
			args.IsValid = false;

			if (!this.Validate(this.cmbVarName,
				!String.IsNullOrWhiteSpace(this.cmbVarName.Text),
				R.ErrorEnvVarEmpty))
			{
				return;
			}
			else if (!this.Validate(this.cmbDestVar,
				!String.IsNullOrWhiteSpace(this.cmbDestVar.Text),
				R.ErrorcmbVarNameEmpty))
			{
				return;
			}
			else
			{
				args.IsValid = true;
			}
		}

		void AppendEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
		{
			// Saving goes through the binder set by ActivityChanged, so that event must have run
			// for this pane before the activity changes.
			this.Binder.Save(args.Parameters, this);
		}

		void AppendEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
		{
			this.Binder = args.Binder as AppendBinder;
		}

		private void ComboBox_DropDownOpened(object sender, RoutedEventArgs e)
		{
			// Reloads the name list from the binder every time the drop-down opens, so it shows
			// the binder's Variables as they are at that moment.
			this.cmbVarName.ItemsSource = this.Binder.Variables;
		}
	}
}
