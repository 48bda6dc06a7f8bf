/*
 * Code-behind for the process-creation editor. The presentation attribute sets AutowireBinder, and
 * this class never assigns Binder itself; Binder uses a soft cast, so it is null for any other
 * DataContext type. The password box is synced with the binder's RemotePassword by hand: it is
 * filled when an activity is loaded and copied back when the activity changes. Validation requires
 * the credential fields when the remote option is checked and an executable path in every case.
 * Picking an executable fills the working directory with the executable's parent folder.
 */
namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Processes
{
    using System.Diagnostics;
    using System.IO;
    using System.Security.Cryptography.X509Certificates;
    using System.Windows;

    using BelveNex.Plugins.SystemPlugin.Actions;
    using BelveNex.Plugins.SystemPlugin.Activities.Processes;
    using BelveNex.Plugins.SystemPlugin.Binders.Processes;
    using BelveNex.Plugins.SystemPlugin.UI.Dialog;
    using BelveNex.Plugins.UI;
    using BelveNex.Plugins.UI.WPF;

    using R = Resources.Plugins.SystemPlugin.R;

    /// <summary>
    /// Interaction logic for CreateEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(CreateActivity), AutowireBinder = true)]
    public partial class CreateEditor
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateEditor"/> class.
        /// </summary>
        public CreateEditor()
        {
            this.InitializeComponent();
            this.ActivityChanged += new ActivityChangedEventHandler(this.CreateEditor_ActivityChanged);
            this.ActivityValidating += new ActivityValidateEventHandler(this.CreateEditor_ActivityValidating);
            this.ActivityChanging += new ActivityChangingEventHandler(this.CreateEditor_ActivityChanging);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets Binder.
        /// </summary>
        public CreateBinder Binder
        {
            get
            {
                return this.DataContext as CreateBinder;
            }

            set
            {
                this.DataContext = value;
            }
        }

        #endregion

        #region Methods
      
        private void CreateEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // The password is copied unconditionally, so a local activity still stores whatever
            // the box holds. No Save call is made here.
            this.Binder.RemotePassword = this.txtPassword.Password;
        }

        private void CreateEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            this.expProcesses.IsExpanded = true;
            this.txtPassword.Password = this.Binder.RemotePassword;
        }

        private void CreateEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            args.IsValid = false;

            // IsChecked is a nullable bool, so comparing it to true treats both unchecked and
            // indeterminate as local. The choice is read from the radio button, not from the
            // binder.
            if (this.rbRemote.IsChecked == true)
            {
                if (!this.Validate(this.txtMachineName, !string.IsNullOrWhiteSpace(this.txtMachineName.Text), R.SpecifyMachineName))
                {
                    return;
                }

                if (!this.Validate(this.txtDomainName, !string.IsNullOrWhiteSpace(this.txtDomainName.Text), R.SpecifyDomainName))
                {
                    return;
                }

                if (!this.Validate(this.txtUsername, !string.IsNullOrWhiteSpace(this.txtUsername.Text), R.SpecifyUsername))
                {
                    return;
                }

                if (!this.Validate(this.txtPassword, !string.IsNullOrWhiteSpace(this.txtPassword.Password), R.SpecifyPassword))
                {
                    return;
                }
            }

            // The executable is checked after the remote fields, so a remote activity that is
            // missing both a domain and an executable reports the domain first.
            if (!this.Validate(this.txtProcExe, !string.IsNullOrWhiteSpace(this.txtProcExe.Text), R.SpecifyProcExe))
            {
                return;
            }

            args.IsValid = true;
        }



        private void txtProcExe_FileChanged(object sender, RoutedPropertyChangedEventArgs<string> e)
        {
            try
            {
                // For example, a new value of C:\Tools\app.exe sets C:\Tools.
                this.txtWorkingDir.Text = Directory.GetParent(e.NewValue).FullName;
            }
            catch
            {
                // Directory.GetParent throws on a null, empty or malformed path, and it returns
                // null for a root such as C:\, which makes FullName throw. Each of these cases
                // clears the working directory.
                this.txtWorkingDir.Text = string.Empty;
            }
        }
        #endregion
    }
}
