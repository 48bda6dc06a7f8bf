/*
 * Code-behind for the property pane of a service-start activity, with a StartBinder as its
 * DataContext. ActivityChanged loads the binder and its remote password. ActivityValidating
 * requires a service name, plus connection fields for remote runs. ActivityChanging copies the
 * password back and saves. Opening the service-name drop-down asks the binder to rebuild its
 * service list: it first hands the binder the current password and afterwards restores the combo
 * box text.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.SystemPlugin.Activities.Services;
using BelveNex.Plugins.SystemPlugin.Binders.Services;
using BelveNex.Plugins.UI.WPF;
using R = BelveNex.Resources.Plugins.SystemPlugin.R;

namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Services
{
    /// <summary>
    /// Interaction logic for StartEditor.xaml
    /// </summary>
    [ActivityPresentation( Presents = typeof( StartActivity ) )]
    public partial class StartEditor : ActivityPropertyPane
    {
        /// <summary>
        /// The as cast gives null whenever DataContext is not a StartBinder.
        /// </summary>
        public StartBinder Binder
        {
            get { return DataContext as StartBinder; }
            set { DataContext = value; }
        }

        public StartEditor()
        {
            InitializeComponent();

            EditorInitialized += StartEditor_ActivityInitializing;
            ActivityValidating += ServicesProperty_ActivityValidating;
            ActivityChanged += StartEditor_ActivityChanged;
            ActivityChanging += StartEditor_ActivityChanging;
        }

        void StartEditor_ActivityInitializing( object sender, EditorInitializedEventArgs args )
        {
        }

        void StartEditor_ActivityChanging( object sender, ActivityChangingEventArgs args )
        {
            // The password box is not bound, so its value must reach the binder before Save runs.
            Binder.RemotePassword = txtPassword.Password;
            Binder.Save( args.Parameters, this );
        }

        void StartEditor_ActivityChanged( object sender, ActivityChangedEventArgs args )
        {
            // args.Binder must be a StartBinder, since its password and UseRemote are read right
            // after.
            Binder = args.Binder as StartBinder;

            txtPassword.Password = Binder.RemotePassword;

            if ( Binder.UseRemote )
                expRemote.IsExpanded = true;
        }

        void ServicesProperty_ActivityValidating( object sender, ActivityValidateEventArgs args )
        {
            // Rejects by default; only a run through every applicable check accepts.
            args.IsValid = false;

            // Text is checked rather than the selection, so any non-blank text passes.
            if ( !Validate( cmbServiceName, !string.IsNullOrWhiteSpace( cmbServiceName.Text ), R.SpecifyServiceName ) )
                return;

            // Connection fields are required only when remote is checked; a null IsChecked counts
            // as local.
            if ( rbRemote.IsChecked == true )
            {
                if ( !Validate( txtMachineName, !string.IsNullOrWhiteSpace( txtMachineName.Text ), R.SpecifyMachineName ) )
                    return;

                if ( !Validate( txtDomainName, !string.IsNullOrWhiteSpace( txtDomainName.Text ), R.SpecifyDomainName ) )
                    return;

                if ( !Validate( txtUsername, !string.IsNullOrWhiteSpace( txtUsername.Text ), R.SpecifyUsername ) )
                    return;

                if ( !Validate( txtPassword, !string.IsNullOrWhiteSpace( txtPassword.Password ), R.SpecifyPassword ) )
                    return;
            }
            args.IsValid = true;
        }

        private void Locality_Toggled( object sender, RoutedEventArgs e )
        {
            bool isRemote = rbRemote.IsChecked == true;

            grRemote.IsEnabled = isRemote;
            // Showing devices is a local-only option: choosing remote disables it and clears its
            // check.
            cbShowDevices.IsEnabled = !isRemote;

            if ( isRemote )
            {
                cbShowDevices.IsChecked = false;
            }
        }

        private void cmbServiceName_DropDownOpened( object sender, RoutedEventArgs e )
        {
            // Gives the binder the password typed so far rather than the one loaded earlier,
            // before the list is rebuilt.
            Binder.RemotePassword = txtPassword.Password;
            // Saved and restored around the rebuild, so the name already entered survives the list
            // being replaced.
            var currentValue = cmbServiceName.Text;
            Binder.RebuildServiceList();
            cmbServiceName.Text = currentValue;
        }

        private void txtPassword_PasswordChanged( object sender, RoutedPropertyChangedEventArgs<string> e )
        {

        }
    }
}
