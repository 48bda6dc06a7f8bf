/*
 * Code-behind for the printer Get activity editor, which keeps a GetBinder as the view's
 * DataContext and reacts to three host events. A loaded activity's binder arrives through
 * ActivityChanged, which also fills the password box from it. ActivityValidating checks the
 * destination variable and, for remote scope, the machine, domain, user and password fields.
 * ActivityChanging copies the password back and has the binder save into the event's parameters.
 * The password box is read and written directly here, not through the binder.
 */
namespace BelveNex.Plugins.SystemPlugin.UI.Activities.Printer
{
    using System.Drawing.Printing;
    using System.Management;

    using BelveNex.Plugins.SystemPlugin.Actions;
    using BelveNex.Plugins.SystemPlugin.Activities.Printer;
    using BelveNex.Plugins.SystemPlugin.Binders.Printer;
    using BelveNex.Plugins.SystemPlugin.Printer;
    using BelveNex.Plugins.UI;
    using BelveNex.Plugins.UI.WPF.Controls;

    using R = BelveNex.Resources.Plugins.SystemPlugin.R;
    /// <summary>
    /// Interaction logic for GetEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(GetActivity))]
    public partial class GetEditor
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GetEditor"/> class.
        /// </summary>
        public GetEditor()
        {
            this.InitializeComponent();

            // ActivityChanging and ActivityValidating both read Binder, so they depend on a binder
            // already being in DataContext, which the ActivityChanged handler sets.
            this.ActivityChanged += new ActivityChangedEventHandler(this.GetEditor_ActivityChanged);
            this.ActivityChanging += new ActivityChangingEventHandler(this.GetEditor_ActivityChanging);
            this.ActivityValidating += new ActivityValidateEventHandler(this.GetEditor_ActivityValidating);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets Binder.
        /// </summary>
        public GetBinder Binder
        {
            get
            {
                // This is a hard cast: a DataContext of another type throws InvalidCastException,
                // while a null DataContext gives null.
                return (GetBinder)this.DataContext;
            }

            set
            {
                this.DataContext = value;
            }
        }

        #endregion

        #region Methods


        /// <summary>
        /// The get editor_ activity validating.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        private void GetEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // The result starts as invalid, so each early return below leaves the activity
            // rejected; only reaching the end marks it valid.
            args.IsValid = false;
            if (!this.Validate(this.cmbDestVar, !string.IsNullOrEmpty(this.cmbDestVar.Text), R.ErrorSpecifyVariablePrinter))
            {
                return;
            }

            // Credentials are required only for remote scope. They are checked in order and
            // checking stops at the first blank field: for a remote activity with a blank domain,
            // checking stops at the domain, and the user and password are not checked.
            if (this.Binder.MachineScopes == MachineScopes.Remote)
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

                // This check reads Password rather than Text, and it treats a password made only
                // of whitespace as missing.
                if (!this.Validate(this.txtPassword, !string.IsNullOrWhiteSpace(this.txtPassword.Password), R.SpecifyPassword))
                {
                    return;
                }
            }

            args.IsValid = true;
        }

        /// <summary>
        /// The get editor_ activity changing.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        private void GetEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            if (this.Binder.MachineScopes == MachineScopes.Remote)
            {
                // The password is copied only for remote scope, and before Save, so the save sees
                // the current entry. For local scope the binder keeps its previous password.
                this.Binder.Password = this.txtPassword.Password;
            }

            this.Binder.Save(args.Parameters, this);
        }

        /// <summary>
        /// The get editor_ activity changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        private void GetEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Binder must be assigned first, because the next line reads the stored password from
            // it.
            this.Binder = args.Binder as GetBinder;
            this.txtPassword.Password = this.Binder.Password;
            this.expGeneral.IsExpanded = true;
        }

        #endregion
    }
}
