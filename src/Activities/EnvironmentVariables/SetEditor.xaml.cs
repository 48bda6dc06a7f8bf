/*
 * A set activity needs a variable name and a new value before it can be saved. ActivityChanged
 * makes the host's binder the DataContext, ActivityValidating checks the two fields in order, and
 * ActivityChanging writes them back through the binder's Save. The name drop-down is refilled from
 * the binder each time it opens.
 */
namespace BelveNex.Plugins.SystemPlugin.UI.Activities.EnvironmentVariables
{
	using System.Windows;
	using BelveNex.Plugins.SystemPlugin.Activities.EnvironmentVariables;
	using BelveNex.Plugins.SystemPlugin.Binders.EnvironmentVariables;
	using BelveNex.Plugins.UI;
	using BelveNex.Plugins.UI.WPF;
	using BelveNex.Resources.Plugins.SystemPlugin;

    /// <summary>
    /// Interaction logic for SetEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(SetActivity))]
    public partial class SetEditor: ActivityPropertyPane
    {
	    public SetEditor()
		{
			this.InitializeComponent();

			this.ActivityChanged += SetEditor_ActivityChanged;
			this.ActivityChanging += SetEditor_ActivityChanging;
			this.ActivityValidating += SetEditor_ActivityValidating;
		}

		public SetBinder Binder
		{
			get { return this.DataContext as SetBinder; }
			set { this.DataContext = value; }
		}

		private void SetEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
		{
			args.IsValid = false;

			// The name is checked with IsNullOrWhiteSpace but the value with IsNullOrEmpty, so a
			// value of a single space passes while a name of a single space fails. A blank name
			// stops validation before the value is checked.
			if (!this.Validate(this.cmbVarName, !string.IsNullOrWhiteSpace(this.cmbVarName.Text), R.ErrorEnvVarEmpty))
			{
				return;
			}
            else if (!this.Validate(this.txtNewValue, !string.IsNullOrEmpty(this.txtNewValue.Text), R.ErrorEnvironmentVariablesMissingValue))
            {
                return;
            }

            args.IsValid = true;
		}

		void SetEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
		{
			this.Binder.Save(args.Parameters, this);
		}

		void SetEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
		{
			this.Binder = args.Binder as SetBinder;
		}

		private void ActivityPropertyPane_Loaded(object sender, RoutedEventArgs e)
		{
            
		}

        private void ComboBox_DropDownOpened(object sender, RoutedEventArgs e)
        {
            // Reads Variables from whichever binder is current when the list opens.
            this.cmbVarName.ItemsSource = this.Binder.Variables;
        }
    }
}
