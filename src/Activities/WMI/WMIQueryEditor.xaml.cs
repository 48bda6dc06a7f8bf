namespace BelveNex.Plugins.SystemPlugin.UI.Activities.WMI
{
    using System.Collections.ObjectModel;
    using System.Windows;

    using BelveNex.Plugins.SystemPlugin.Actions;
    using BelveNex.Plugins.SystemPlugin.Activities.WMI;
    using BelveNex.Plugins.SystemPlugin.Binders.WMI;
    using BelveNex.Plugins.SystemPlugin.UI.Controls;
    using BelveNex.Plugins.UI;

    using R = BelveNex.Resources.Plugins.SystemPlugin.R;

    /// <summary>
    /// Interaction logic for WMIQueryEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(WMIQueryActivity))]
    public partial class WMIQueryEditor
    {
        #region Nested Types

        /// <summary>
        /// What the query builder is opened with: the namespace and query to start from and the
        /// computer whose WMI it browses.
        /// </summary>
        public struct userinfo
        {
            public string nameSpace;
            public MachineScopes conntype;
            public string machinename;
            public string machinedomain;
            public string username;
            public string password;
            public string WQL;
        }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WMIQueryEditor"/> class.
        /// </summary>
        public WMIQueryEditor()
        {
            this.InitializeComponent();
            this.ActivityChanged += new ActivityChangedEventHandler(this.WMIQueryEditor_ActivityChanged);
            this.ActivityChanging += new ActivityChangingEventHandler(this.WMIQueryEditor_ActivityChanging);
            this.ActivityValidating += new ActivityValidateEventHandler(this.WMIQueryEditor_ActivityValidating);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets Binder.
        /// </summary>
        public WMIQueryBinder Binder
        {
            get
            {
                return this.DataContext as WMIQueryBinder;
            }

            set
            {
                this.DataContext = value;
            }
        }

        #endregion

        #region Methods

        private void WMIQueryEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            args.IsValid = false;

            if (!this.Validate(this.txtQuery, !string.IsNullOrWhiteSpace(this.txtQuery.Text), R.SpecifyQuery))
            {
                return;
            }

            if (!this.Validate(this.txtDataset, !string.IsNullOrWhiteSpace(this.txtDataset.Text), R.SpecifyDataSet))
            {
                return;
            }

            // Machine, domain, user and password are only required for a remote computer.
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

            args.IsValid = true;
        }

        private void WMIQueryEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // The password box is not bound, so its password is copied into the binder before Save.
            this.Binder.Password = this.txtPassword.Password;
            this.Binder.Save(args.Parameters, this);
        }

        private void WMIQueryEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            this.Binder = args.Binder as WMIQueryBinder;
            // Restores the stored password into the box, which binding does not fill.
            this.txtPassword.Password = this.Binder.Password;
            this.expGeneral.IsExpanded = true;
            if (this.Binder.IsRemote)
            {
                this.expRemote.IsExpanded = true;
            }
        }

        /// <summary>
        /// Opens the query builder on the step's namespace, query and computer; a query sent back
        /// by its OK button replaces the step's query and namespace.
        /// </summary>
        private void btnQueryBuilder_Click(object sender, RoutedEventArgs e)
        {
            userinfo info = new userinfo();
            info.nameSpace = this.Binder.Namespace;
            info.conntype = this.Binder.MachineScopes;
            info.machinename = this.Binder.MachineName;
            info.machinedomain = this.Binder.DomainName;
            info.username = this.Binder.Username;
            info.password = this.txtPassword.Password;
            info.WQL = this.Binder.Query;

            QueryBuilder queryBuilder = new QueryBuilder(this, info);
            queryBuilder.Owner = this.ActionWindow;
            queryBuilder.SendQuery += this.QueryBuilder_SendQuery;
            queryBuilder.ShowDialog();
        }

        private void QueryBuilder_SendQuery(string query, string nameSpace, ObservableCollection<string> namespaces)
        {
            // The builder's list keeps filling while its scan runs, so the combo gets a copy. The
            // list is set before the namespace so that the editable combo keeps the namespace text.
            this.Binder.Namespaces = new ObservableCollection<string>(namespaces);
            this.Binder.Namespace = nameSpace;
            this.Binder.Query = query;
        }

        #endregion
    }
}
