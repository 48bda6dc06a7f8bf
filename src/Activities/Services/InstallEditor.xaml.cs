/*
 * Code-behind for the property pane that edits a service-install activity, with an InstallBinder
 * as its DataContext. The base pane's events drive it. ActivityChanged loads a binder and fills
 * the two password boxes from it. ActivityValidating checks the required fields. ActivityChanging
 * copies the passwords back and saves the binder. Passwords are copied by hand in both directions
 * because a WPF PasswordBox's Password cannot be data-bound.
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
    /// Interaction logic for InstallEditor.xaml
    /// </summary>
    [ActivityPresentation( Presents = typeof( InstallActivity ) )]
    public partial class InstallEditor : ActivityPropertyPane
    {
        /// <summary>
        /// Reads yield null whenever DataContext holds something other than an InstallBinder.
        /// </summary>
        public InstallBinder Binder
        {
            get { return DataContext as InstallBinder; }
            set { DataContext = value; }
        }

        public InstallEditor()
        {
            InitializeComponent();

            // Handlers are attached after InitializeComponent, so the named controls they touch
            // already exist.
            EditorInitialized += InstallEditor_ActivityInitializing;
            ActivityChanged += InstallEditor_ActivityChanged;
            ActivityValidating += ServicesProperty_ActivityValidating;
            ActivityChanging += InstallEditor_ActivityChanging;
        }

        void InstallEditor_ActivityInitializing( object sender, EditorInitializedEventArgs args )
        {
        }

        void InstallEditor_ActivityChanging( object sender, ActivityChangingEventArgs args )
        {
            // Copies both password boxes into the binder before Save, so Save writes what was
            // typed rather than the values loaded earlier.
            Binder.RemotePassword = txtPassword.Password;
            Binder.ServicePassword = txtSvcPassword.Password;
            Binder.Save( args.Parameters, this );
        }

        void InstallEditor_ActivityChanged( object sender, ActivityChangedEventArgs args )
        {
            // Replaces the DataContext. The lines below read from it, so args.Binder must be an
            // InstallBinder.
            Binder = args.Binder as InstallBinder;

            txtPassword.Password = Binder.RemotePassword;
            txtSvcPassword.Password = Binder.ServicePassword;

            // Opens the remote section for activities set to run remotely. A local activity leaves
            // the expander as it was.
            if ( Binder.UseRemote )
                expRemote.IsExpanded = true;

        }

        void ServicesProperty_ActivityValidating( object sender, ActivityValidateEventArgs args )
        {
            // Starts invalid, so every early return below rejects and only reaching the end
            // accepts. Each check hands Validate the control, its condition and a message, and
            // stops at the first false result.
            args.IsValid = false;

            if ( !Validate( txtServicePath, !string.IsNullOrWhiteSpace( txtServicePath.Text ), R.SpecifyExe ) )
                return;

            if ( !Validate( txtDisplayName, !string.IsNullOrWhiteSpace( txtDisplayName.Text ), R.SpecifyDisplayName ) )
                return;

            // IsChecked is bool?, so null counts as local. For example, a local install with a
            // blank machine name still passes.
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
            // The remote group is usable only while the remote button is checked.
            grRemote.IsEnabled = rbRemote.IsChecked == true;
        }

        void ActivityPropertyPane_Loaded( object sender, RoutedEventArgs e )
        {

        }

    }
}
