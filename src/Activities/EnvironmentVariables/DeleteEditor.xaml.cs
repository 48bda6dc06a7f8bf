/*
 * Deletes use the same cycle as the other environment-variable editors: ActivityChanged stores the
 * host's binder as DataContext, ActivityValidating checks the form, and ActivityChanging writes
 * the form back through the binder. Only the variable name is required here.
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
    /// Interaction logic for DeleteEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(DeleteActivity))]
    public partial class DeleteEditor : ActivityPropertyPane
    {
        public DeleteEditor()
        {
            this.InitializeComponent();

            this.ActivityChanged += DeleteEditor_ActivityChanged;
            this.ActivityChanging += DeleteEditor_ActivityChanging;
            this.ActivityValidating += DeleteEditor_ActivityValidating;
        }

        /// <summary>
        /// Reads back through DataContext with as, so it yields null whenever DataContext holds
        /// anything other than a DeleteBinder.
        /// </summary>
        public DeleteBinder Binder
        {
            get { return this.DataContext as DeleteBinder; }
            set { this.DataContext = value; }
        }

        private void DeleteEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Stays false unless the name holds at least one non-whitespace character. A name made
            // only of spaces fails.
            args.IsValid = false;

            if (!this.Validate(this.cmbVarName,
                !string.IsNullOrWhiteSpace(this.cmbVarName.Text), 
                R.ErrorEnvVarEmpty))
            {
                return;
            }

            args.IsValid = true;
        }

        void DeleteEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            this.Binder.Save(args.Parameters, this);
        }

        void DeleteEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            this.Binder = args.Binder as DeleteBinder;
        }

        private void ComboBox_DropDownOpened(object sender, RoutedEventArgs e)
        {
            // Items are fetched from the binder each time the list opens, not once when the binder
            // is set.
            this.cmbVarName.ItemsSource = this.Binder.Variables;
        }
    }
}
