/*
 * Before the host may save a get activity, two combo boxes are checked: the variable to read and
 * the destination variable. The binder given by ActivityChanged becomes the DataContext.
 * ActivityChanging hands the event's Parameters and this pane to that binder's Save.
 */
namespace BelveNex.Plugins.SystemPlugin.UI.Activities.EnvironmentVariables
{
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
	/// Interaction logic for GetEditor.xaml
	/// </summary>
	[ActivityPresentation(Presents = typeof(GetActivity))]
	public partial class GetEditor : ActivityPropertyPane
	{
		public GetEditor()
		{
			this.InitializeComponent();

			this.ActivityChanged += GetEditor_ActivityChanged;
			this.ActivityChanging += GetEditor_ActivityChanging;
			this.ActivityValidating += GetEditor_ActivityValidating;
		}

		public GetBinder Binder
		{
			get { return this.DataContext as GetBinder; }
			set { this.DataContext = value; }
		}

		/// <summary>
		/// Checks run in order and stop at the first failure, so with both boxes blank only the
		/// variable-name message is raised. IsValid becomes true only when both boxes contain
		/// non-whitespace text.
		/// </summary>
		private void GetEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
		{
			args.IsValid = false;

			if (!this.Validate(this.cmbVarName,
				!string.IsNullOrWhiteSpace(this.cmbVarName.Text),
				R.ErrorEnvVarEmpty))
			{
				return;
			}
			else if (!this.Validate(this.cmbDestVar,
				!string.IsNullOrWhiteSpace(this.cmbDestVar.Text),
				R.ErrorcmbVarNameEmpty))
			{
				return;
			}

			args.IsValid = true;
		}

		void GetEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
		{
			this.Binder.Save(args.Parameters, this);
		}

		void GetEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
		{
			// Replacing DataContext rebinds the pane to the binder of the newly selected activity,
			// which later Save and Variables calls use.
			this.Binder = args.Binder as GetBinder;
		}

		private void ComboBox_DropDownOpened(object sender, RoutedEventArgs e)
		{
			this.cmbVarName.ItemsSource = this.Binder.Variables;
		}
	}
}
