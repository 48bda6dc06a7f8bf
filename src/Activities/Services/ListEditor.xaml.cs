/*
 * Code-behind for the property pane of a service-listing activity, with a ListBinder as its
 * DataContext. ActivityChanged loads the binder and fills the remote password box from it.
 * ActivityValidating requires a dataset and, when remote is chosen, the connection fields.
 * ActivityChanging copies the password back before saving. The local/remote toggle also governs
 * the device-listing checkbox.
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
    /// Interaction logic for ListEditor.xaml
    /// </summary>
    [ActivityPresentation( Presents = typeof( ListActivity ) )]
    public partial class ListEditor : ActivityPropertyPane
    {
        /// <summary>
        /// Null when DataContext holds something other than a ListBinder.
        /// </summary>
        public ListBinder Binder
        {
            get { return DataContext as ListBinder; }
            set { DataContext = value; }
        }

        public ListEditor()
        {
            InitializeComponent();

            EditorInitialized += ListEditor_ActivityInitializing;
            ActivityChanged += ListEditor_ActivityChanged;
            ActivityValidating += ServicesProperty_ActivityValidating;
            ActivityChanging += ListEditor_ActivityChanging;
        }

        void ListEditor_ActivityInitializing( object sender, EditorInitializedEventArgs args )
        {
        }

        void ListEditor_ActivityChanging( object sender, ActivityChangingEventArgs args )
        {
            // Password boxes cannot be bound, so the typed password is pushed into the binder
            // before Save reads it.
            Binder.RemotePassword = txtPassword.Password;
            Binder.Save( args.Parameters, this );
        }

        void ListEditor_ActivityChanged( object sender, ActivityChangedEventArgs args )
        {
            // args.Binder must be a ListBinder, since the next lines dereference it.
            Binder = args.Binder as ListBinder;

            txtPassword.Password = Binder.RemotePassword;

            if ( Binder.UseRemote )
                expRemote.IsExpanded = true;
        }

        void ServicesProperty_ActivityValidating( object sender, ActivityValidateEventArgs args )
        {
            // Stays false unless every check below passes; the first failing Validate call returns
            // early.
            args.IsValid = false;

            if ( !Validate( txtDataset, !string.IsNullOrWhiteSpace( txtDataset.Text ), R.SpecifyDataSet ) )
                return;

            // Connection fields matter only for remote runs. For a local list, only the dataset
            // field is required.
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
            // A null IsChecked is treated as local.
            bool isRemote = rbRemote.IsChecked == true;

            grRemote.IsEnabled = isRemote;
            // The device option is offered only locally. Switching to remote also unchecks it, so
            // it is not left checked while disabled.
            cbListDevices.IsEnabled = !isRemote;

            if ( isRemote )
            {
                cbListDevices.IsChecked = false;
            }
        }
    }
}
