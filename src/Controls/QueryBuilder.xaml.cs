/*
 * A WPF dialog that builds a WQL query through four lists: the WMI namespaces of a machine, the
 * classes of the chosen namespace, the properties of the chosen class, and the values of the
 * chosen properties on every instance of that class. Each list is filled by its own
 * BackgroundWorker. The worker connects through ConnectServer and hands its results to the UI
 * thread in batches with Dispatcher.Invoke. Selection handlers never start workers directly: they
 * cancel running downstream workers and write a Check request into GlobalMessage. A fifth worker
 * polls that array and, on the UI thread, waits for the old run to end, clears the downstream
 * lists and starts a new run. Selecting values rebuilds a SELECT ... WHERE text in WQL, OK raises
 * SendQuery, and every close saves the window and grid sizes to the registry, which the
 * constructor restores.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using BelveNex.Plugins.SystemPlugin.UI.Activities.WMI;
using System.Management;
using Microsoft.Win32;
using Application = System.Windows.Application;
using BelveNex.Plugins.SystemPlugin.Actions;

namespace BelveNex.Plugins.SystemPlugin.UI.Controls
{
    /// <summary>
    /// Interaction logic for QueryBuilder.xaml
    /// </summary>
    public partial class QueryBuilder : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Signature of SendQuery: the finished WQL text, the namespace it is meant to run in, and
        /// the namespace collection gathered by this dialog.
        /// </summary>
        public delegate void WQLready(string query, string nameSpace, ObservableCollection<string> namespaces);
        /// <summary>
        /// Raised only from btnOK_Click, and only when both Namespace and WQL are non-empty; the
        /// handler runs before the dialog closes.
        /// </summary>
        public event WQLready SendQuery;
        
        /// <summary>
        /// The editor that opened this dialog, used to reach the registry key that stores the sizes
        /// and to show help.
        /// </summary>
        private WMIQueryEditor MainUI;

        /// <summary>
        /// Rebuilt on every ConnectServer call, so each fetch connects with the current Userinfo.
        /// </summary>
        private ConnectionOptions ConnOpts;

        /// <summary>
        /// One worker per list. The namespace worker runs once from the constructor; the class,
        /// property and value workers are restarted through GlobalMessage whenever an upstream
        /// selection changes.
        /// </summary>
        private BackgroundWorker bwNamespace;
        private BackgroundWorker bwClass;
        private BackgroundWorker bwProperty;
        private BackgroundWorker bwValue;
        /// <summary>
        /// Polls GlobalMessage for the life of the dialog and runs the matching start, stop or
        /// check step on the UI thread.
        /// </summary>
        private BackgroundWorker bwCheckWorkers;

        /// <summary>
        /// Requests the check worker acts on, three per worker plus Wait. Check leaves the slot
        /// alone while the worker is busy and turns into Start once it is idle. Start clears the
        /// lists and runs the worker, then becomes Wait, and Stop cancels the worker and becomes
        /// Wait. Wait matches no case, so a slot holding it is ignored.
        /// </summary>
        public enum CtrlBW
        {
            StartClassBW = 1,
            StartPropertyBW = 2,
            StartValueBW = 3,

            StopClassBW = 4,
            StopPropertyBW = 5,
            StopValueBW = 6,

            CheckClassBW = 7,
            CheckPropertyBW = 8,
            CheckValueBW = 9,

            Wait = 10

        }

        /// <summary>
        /// Per-list progress. Searching is set when a DoWork begins and Done when it ends; Before
        /// is the starting state of the three lower lists and is also set on cancellation, where it
        /// is replaced by Done as soon as DoWork returns.
        /// </summary>
        public enum state
        {
            Before = 1,
            Searching = 2,
            Done = 3
        }

        /// <summary>
        /// Connection details copied from the editor in the constructor. Because this is a field
        /// rather than a property, the member assignments in the constructor change it in place;
        /// ConnectServer overwrites machinename with "." for local connections.
        /// </summary>
        private userinfo Userinfo;

        public struct userinfo
        {
            public MachineScopes conntype { get; internal set; }
            public string machinename { get; internal set; }
            public string machinedomain { get; internal set; }
            public string username { get; internal set; }
            public string password { get; internal set; }
        }

        /// <summary>
        /// Indexes into GlobalMessage: each of the three slots holds the pending request for one
        /// worker.
        /// </summary>
        public enum group
        {
            Classes = 0,
            Properties = 1,
            Values = 2
        }

        /// <summary>
        /// Cleared by SetMatchingIndex just before it selects a namespace in code, so
        /// listNamespace_SelectionChanged does not queue a class search for that selection;
        /// volatile because it is written from the namespace worker thread and read on the UI
        /// thread.
        /// </summary>
        private volatile bool bFire = true;

        /// <summary>
        /// Shared between the UI thread, which writes Check, Start and Wait, and the check worker,
        /// which reads every slot on each pass; the constructor starts all three at Wait.
        /// </summary>
        public CtrlBW[] GlobalMessage = new CtrlBW[3];

        private string _Title;
        public string strtitle
        {
            get { return _Title; }
            set
            {
                _Title = value;
                OnPropertyChanged("strtitle");
            }
        }

        /// <summary>
        /// Query text shown in the dialog and handed out by SendQuery; reset to a bare SELECT on
        /// class selection and rebuilt on value selection.
        /// </summary>
        private string _WQL;
        public string WQL
        {
            get { return _WQL; }
            set
            {
                this._WQL = value;
                OnPropertyChanged("WQL");
            }
        }

        /// <summary>
        /// The collection setters below swap the instance without raising PropertyChanged, so
        /// bindings keep the old one; the constructor also gives Namespaces and Values to their
        /// lists directly as ItemsSource.
        /// </summary>
        private ObservableCollection<string> _Namespaces;
        public ObservableCollection<string> Namespaces
        {
            get
            {
                if (_Namespaces == null)
                    _Namespaces = new ObservableCollection<string>();
                return _Namespaces;
            }
            set
            {
                if (value != _Namespaces)
                    _Namespaces = value;
            }
        }

        private ObservableCollection<string> _Classes;
        public ObservableCollection<string> Classes
        {
            get
            {
                if (_Classes == null)
                    _Classes = new ObservableCollection<string>();
                return this._Classes;
            }
            set
            {
                if (value != this._Classes)
                    this._Classes = value;
            }
        }

        private ObservableCollection<string> _Properties;
        public ObservableCollection<string> Properties
        {
            get
            {
                if (_Properties == null)
                    _Properties = new ObservableCollection<string>();
                return this._Properties;
            }
            set
            {
                if (value != _Properties)
                    _Properties = value;
            }
        }

        /// <summary>
        /// Items for the value list, grouped on ItemType by the constructor and filtered on their
        /// Child text by FilterListValue.
        /// </summary>
        private ObservableCollection<ValueItem> _Values;
        public ObservableCollection<ValueItem> Values
        {
            get
            {
                if (_Values == null)
                    _Values = new ObservableCollection<ValueItem>();
                return _Values;
            }
            set
            {
                if (value != _Values)
                    _Values = value;
            }
        }

        

        /// <summary>
        /// Copy of the selected property names, taken on the UI thread by
        /// listProperty_SelectionChanged and read by the value worker for every instance.
        /// </summary>
        private List<string> _Properties_Passin;
        public List<string> Properties_Passin
        {
            get
            {
                if (_Properties_Passin == null)
                    _Properties_Passin = new List<string>();
                return _Properties_Passin;
            }
            set
            {
                if (value != _Properties_Passin)
                    _Properties_Passin = value;
            }
        }
        
        /// <summary>
        /// Namespace read by the class, property and value workers through ConnectServer; its
        /// setter raises no change notification.
        /// </summary>
        private string _Namespace;
        public string Namespace
        {
            get { return _Namespace; }
            set
            {
                _Namespace = value;
            }
        }

        /// <summary>
        /// Class read by the property and value workers and named in the FROM clause of WQL.
        /// </summary>
        private string _Class;
        public string Class
        {
            get { return _Class; }
            set
            {
                _Class = value;
                OnPropertyChanged("Class");
            }
        }

        /// <summary>
        /// Status lines hold the list label followed by the item count in parentheses, or by a
        /// ManagementException message when a fetch fails.
        /// </summary>
        private string _NamespaceStatus;
        public string NamespaceStatus
        {
            get { return _NamespaceStatus; }
            set
            {
                _NamespaceStatus = value;
                OnPropertyChanged("NamespaceStatus");
            }
        }

        private string _ClassStatus;
        public string ClassStatus
        {
            get { return _ClassStatus; }
            set
            {
                _ClassStatus = value;
                OnPropertyChanged("ClassStatus");
            }
        }

        private string _PropertyStatus;
        public string PropertyStatus
        {
            get { return _PropertyStatus; }
            set
            {
                _PropertyStatus = value;
                OnPropertyChanged("PropertyStatus");
            }
        }

        private string _ValueStatus;
        public string ValueStatus
        {
            get { return _ValueStatus; }
            set
            {
                _ValueStatus = value;
                OnPropertyChanged("ValueStatus");
            }
        }

        private string _NamespaceSearch;
        public string NamespaceSearch
        {
            get { return _NamespaceSearch; }
            set
            {
                _NamespaceSearch = value;
                OnPropertyChanged("NamespaceSearch");
            }
        }

        private string _ClassSearch;
        public string ClassSearch
        {
            get { return _ClassSearch; }
            set
            {
                _ClassSearch = value;
                OnPropertyChanged("ClassSearch");
            }
        }

        private string _PropertySearch;
        public string PropertySearch
        {
            get { return _PropertySearch; }
            set
            {
                _PropertySearch = value;
                OnPropertyChanged("PropertySearch");
            }
        }

        private string _ValueSearch;
        public string ValueSearch
        {
            get { return _ValueSearch; }
            set
            {
                _ValueSearch = value;
                OnPropertyChanged("ValueSearch");
            }
        }
        
        /// <summary>
        /// Cursor names per list: AppStarting while that list's worker runs and Arrow when idle;
        /// the value list shows Wait until instances start arriving.
        /// </summary>
        private string _gdNamespace_Cursor;
        public string gdNamespace_Cursor
        {
            get { return _gdNamespace_Cursor; }
            set
            {
                _gdNamespace_Cursor = value;
                OnPropertyChanged("gdNamespace_Cursor");
            }
        }

        private string _gdClass_Cursor;
        public string gdClass_Cursor
        {
            get { return _gdClass_Cursor; }
            set
            {
                _gdClass_Cursor = value;
                OnPropertyChanged("gdClass_Cursor");
            }
        }

        private string _gdProperty_Cursor;
        public string gdProperty_Cursor
        {
            get { return _gdProperty_Cursor; }
            set
            {
                _gdProperty_Cursor = value;
                OnPropertyChanged("gdProperty_Cursor");
            }
        }

        private string _gdValue_Cursor;
        public string gdValue_Cursor
        {
            get { return _gdValue_Cursor; }
            set
            {
                _gdValue_Cursor = value;
                OnPropertyChanged("gdValue_Cursor");
            }
        }

        /// <summary>
        /// Overall state, recomputed by bwcheckStatus from the four per-list states.
        /// </summary>
        private state _Status;
        public state Status
        {
            get
            {
                return _Status;
            }
            set
            {
                _Status = value;
                OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// Set to true by bwcheckStatus once no list is searching.
        /// </summary>
        public volatile bool bStop = false;

        private state _UINamespace_State;
        public state UINamespace_State
        {
            get { return _UINamespace_State; }
            set
            {
                _UINamespace_State = value;
                OnPropertyChanged("UINamespace_State");
            }
        }

        private state _UIClass_State;
        public state UIClass_State
        {
            get { return _UIClass_State; }
            set
            {
                _UIClass_State = value;
                OnPropertyChanged("UIClass_State");
            }
        }
        
        private state _UIProperty_State;
        public state UIProperty_State
        {
            get { return _UIProperty_State; }
            set
            {
                _UIProperty_State = value;
                OnPropertyChanged("UIProperty_State");
            }
        }
        
        private state _UIValue_State;
        public state UIValue_State
        {
            get { return _UIValue_State; }
            set
            {
                _UIValue_State = value;
                OnPropertyChanged("UIValue_State");
            }
        }

        /// <summary>
        /// The handler is copied to a local first, so a subscriber removed between the null check
        /// and the call cannot cause a null reference.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
        /// <summary>
        /// Order matters here: InitializeComponent must run before the grid sizes are restored and
        /// the lists are configured, and every worker must be created before any RunWorkerAsync
        /// call.
        /// </summary>
        public QueryBuilder(WMIQueryEditor QueryEditor, WMIQueryEditor.userinfo info)
        {
            InitializeComponent();
            // SourceInitialized is the first point at which the window has a native handle; a
            // failure to attach the handler is ignored.
            try{ this.SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons(); } catch { }
            //Binding
            this.DataContext = this;
            // The namespace and value lists are bound to these collections here, so items added
            // later through the dispatcher appear live.
            this.listNamespace.ItemsSource = Namespaces;
            this.listValue.ItemsSource = Values;
            //--------
            this.MainUI = QueryEditor;
            // Restores the saved window and grid sizes, or applies the default grid proportions
            // when nothing is saved.
            SetHeightAndWidth();
            // The starting namespace comes from the editor; the class worker started below uses
            // it, so classes load before the user picks anything.
            this.Namespace = info.nameSpace;
            this.Userinfo.conntype = info.conntype;
            this.Userinfo.machinename = info.machinename;
            this.Userinfo.machinedomain = info.machinedomain;
            this.Userinfo.password = info.password;
            this.Userinfo.username = info.username;
            this.WQL = info.WQL;
            // All three slots start at Wait, so the check worker does nothing until a selection
            // writes a Check request.
            GlobalMessage[Convert.ToInt32(group.Classes)] = CtrlBW.Wait;
            GlobalMessage[Convert.ToInt32(group.Properties)] = CtrlBW.Wait;
            GlobalMessage[Convert.ToInt32(group.Values)] = CtrlBW.Wait;
            // The namespace list counts as searching from the start because its worker is launched
            // at the end of the constructor.
            UINamespace_State = state.Searching;
            UIClass_State = state.Before;
            UIProperty_State = state.Before;
            UIValue_State = state.Before;
            gdNamespace_Cursor = "AppStarting";
            gdClass_Cursor = "Arrow";
            this.gdProperty_Cursor = "Arrow";
            this.gdValue_Cursor = "Arrow";
            NamespaceStatus = "Namespace: ";
            ClassStatus = "Class: ";
            PropertyStatus = "Property: ";
            ValueStatus = "Value: ";
            // The title uses the machine name passed in; ConnectServer later replaces it with "."
            // only inside Userinfo.
            if (info.conntype == MachineScopes.Local)
            {
                strtitle = "WMI Query Builder: local machine";
            }
            else
            {
                strtitle = "WMI Query Builder: " + info.machinename;
            }
            //SortListView
            listNamespace.Items.SortDescriptions.Add(new SortDescription());
            // A default SortDescription has no property name and an ascending direction, which
            // sorts each string item by its own value in the namespace, class and property lists.
            listClass.Items.SortDescriptions.Add(new SortDescription());
            listProperty.Items.SortDescriptions.Add(new SortDescription());
            // Value items are not sorted but grouped on their ItemType property.
            listValue.Items.GroupDescriptions.Add(new PropertyGroupDescription("ItemType"));
            //--------
            InitializeBackgroundworker(ref bwNamespace, bwNamespace_DoWork);
            InitializeBackgroundworker(ref bwClass, bwClass_DoWork);
            InitializeBackgroundworker(ref bwCheckWorkers, bwCheckWorkers_DoWork);
            InitializeBackgroundworker(ref bwProperty, bwProperty_DoWork);
            InitializeBackgroundworker(ref bwValue, bwValue_DoWork);
            // The namespace and class loads start together, and the check worker starts after
            // them; the property and value workers wait for a selection.
            bwNamespace.RunWorkerAsync();
            bwClass.RunWorkerAsync();
            bwCheckWorkers.RunWorkerAsync();
        }

        /// <summary>
        /// Puts the keyboard focus in the namespace search box, so typing filters that list at
        /// once.
        /// </summary>
        void OnLoaded(object sender, RoutedEventArgs e)
        {
            Keyboard.Focus(txtSearchNamespace);
        }

        /// <summary>
        /// The field is passed by ref so the new worker lands in the field itself. Progress and
        /// cancellation are enabled, but no completion handler is attached, so each DoWork sets its
        /// own final state and status.
        /// </summary>
        internal void InitializeBackgroundworker(ref BackgroundWorker bw, DoWorkEventHandler dowork)
        {
            bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += dowork;
        }

        /// <summary>
        /// Called from worker threads at the start and end of every DoWork. Example: the class
        /// worker finishes while values are still loading, so Status stays Searching; when the
        /// value worker ends too, Status becomes Done and bStop true.
        /// </summary>
        private void bwcheckStatus()
        {
            if (UINamespace_State == state.Searching || UIClass_State == state.Searching || UIProperty_State == state.Searching || UIValue_State == state.Searching)
            {
                Status = state.Searching;
            }
            else
            {
                Status = state.Done;
                bStop = true;
            }
        }
        
        /// <summary>
        /// Loops until cancelled, reading the three slots on each pass with no delay between
        /// passes. Each action goes through Dispatcher.Invoke, which blocks until the UI thread has
        /// run it, so the collections are only changed on the UI thread and a slot is read again
        /// only after the previous action has finished.
        /// </summary>
        private void bwCheckWorkers_DoWork(object sender, DoWorkEventArgs e)
        {
            while (!bwCheckWorkers.CancellationPending)
            {
                switch (GlobalMessage[Convert.ToInt32(group.Classes)])
                {
                    case CtrlBW.StartClassBW:
                        this.Dispatcher.Invoke(new WndDelegate(this.startClassBW));
                        break;

                    case CtrlBW.StopClassBW:
                        this.Dispatcher.Invoke(new WndDelegate(this.stopClassBW));
                        break;

                    case CtrlBW.CheckClassBW:
                        this.Dispatcher.Invoke(new WndDelegate(this.checkClassBW));
                        break;
                }

                switch (GlobalMessage[Convert.ToInt32(group.Properties)])
                {
                    case CtrlBW.StartPropertyBW:
                        this.Dispatcher.Invoke(new WndDelegate(this.startPropertyBW));
                        break;

                    case CtrlBW.StopPropertyBW:
                        this.Dispatcher.Invoke(new WndDelegate(this.stopPropertyBW));
                        break;

                    case CtrlBW.CheckPropertyBW:
                        this.Dispatcher.Invoke(new WndDelegate(this.checkPropertyBW));
                        break;
                }

                switch (GlobalMessage[Convert.ToInt32(group.Values)])
                {
                    case CtrlBW.StartValueBW:
                        this.Dispatcher.Invoke(new WndDelegate(this.startValueBW));
                        break;

                    case CtrlBW.StopValueBW:
                        this.Dispatcher.Invoke(new WndDelegate(this.stopValueBW));
                        break;

                    case CtrlBW.CheckValueBW:
                        this.Dispatcher.Invoke(new WndDelegate(this.checkValueBW));
                        break;
                }
            }
        }

        /// <summary>
        /// Clears the class list and everything downstream first, so no properties or values from
        /// the previous namespace are left behind.
        /// </summary>
        private void startClassBW()
        {
            Classes.Clear();
            Properties.Clear();
            Values.Clear();
            try
            {
                if (bwClass != null)
                {
                    // RunWorkerAsync throws while the worker is still busy; the catch then skips
                    // the reset to Wait, so the slot stays StartClassBW and the next pass tries
                    // again.
                    bwClass.RunWorkerAsync();
                }
                GlobalMessage[Convert.ToInt32(group.Classes)] = CtrlBW.Wait;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Keeps the class list and clears only the properties and values before the property
        /// worker starts.
        /// </summary>
        private void startPropertyBW()
        {
            Properties.Clear();
            Values.Clear();
            try
            {
                if (bwClass != null)
                {
                    // As in startClassBW, a throw from a busy worker skips the reset, leaving the
                    // slot at Start for another try.
                    bwProperty.RunWorkerAsync();
                }
                GlobalMessage[Convert.ToInt32(group.Properties)] = CtrlBW.Wait;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears only the value list before the value worker restarts.
        /// </summary>
        private void startValueBW()
        {
            Values.Clear();
            try
            {
                if (bwClass != null)
                {
                    bwValue.RunWorkerAsync();
                }
                GlobalMessage[Convert.ToInt32(group.Values)] = CtrlBW.Wait;
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// CancelAsync only sets CancellationPending; the running fetch notices it at its next
        /// check and returns. The slot goes to Wait, so a Check request must be written after this
        /// call, not before.
        /// </summary>
        private void stopClassBW()
        {
            if (bwClass != null)
            {
                bwClass.CancelAsync();
            }
            GlobalMessage[Convert.ToInt32(group.Classes)] = CtrlBW.Wait;
        }

        private void stopPropertyBW()
        {
            if (bwProperty != null)
            {
                bwProperty.CancelAsync();
            }
            GlobalMessage[Convert.ToInt32(group.Properties)] = CtrlBW.Wait;
        }

        private void stopValueBW()
        {
            if (bwValue != null)
            {
                bwValue.CancelAsync();
            }
            GlobalMessage[Convert.ToInt32(group.Values)] = CtrlBW.Wait;
        }

        /// <summary>
        /// Returns with the slot still at CheckClassBW while the worker is busy, typically still
        /// unwinding after a cancel, so the next pass checks again; once the worker is idle the
        /// slot becomes Start.
        /// </summary>
        private void checkClassBW()
        {
            if (bwClass != null)
            {
                if (bwClass.IsBusy)
                    return;
            }
            GlobalMessage[Convert.ToInt32(group.Classes)] = CtrlBW.StartClassBW;
        }

        /// <summary>
        /// Same handshake as checkClassBW, for the property worker.
        /// </summary>
        private void checkPropertyBW()
        {
            if (bwProperty != null)
            {
                if (bwProperty.IsBusy)
                    return;
            }
            GlobalMessage[Convert.ToInt32(group.Properties)] = CtrlBW.StartPropertyBW;
        }

        /// <summary>
        /// Same handshake as checkClassBW, for the value worker.
        /// </summary>
        private void checkValueBW()
        {
            if (bwValue != null)
            {
                if (bwValue.IsBusy)
                    return;
            }
            GlobalMessage[Convert.ToInt32(group.Values)] = CtrlBW.StartValueBW;

        }

        /// <summary>
        /// Loads the namespace tree once, then selects the editor's namespace in the list.
        /// </summary>
        private void bwNamespace_DoWork(object sender, DoWorkEventArgs e)
        {
            UINamespace_State = state.Searching;
            NamespaceStatus = "Namespace: ";
            bwcheckStatus();
            // Walks the tree from "root"; the result is false only when the walk was cancelled.
            bool blnFinish = GetWmiNameSpaces("root", e);
            // Selects the starting namespace. SetMatchingIndex clears bFire first, so this
            // selection does not queue a second class search on top of the one the constructor
            // already started.
            SetMatchingIndex(listNamespace,Namespace);
            gdNamespace_Cursor = "Arrow";
            UINamespace_State = state.Done;
            bwcheckStatus();
            // The final count is written only when the walk was not cancelled; otherwise the last
            // count from AddNamespace stays.
            if (blnFinish)
            {
                NamespaceStatus = "Namespace: (" + Namespaces.Count + ")";
            }
        }

        /// <summary>
        /// Compares each item's ToString with the text exactly, case included, and selects the
        /// first match through the dispatcher. Items is the sorted and filtered view, so the index
        /// is the visible row and an item hidden by the search filter is not found.
        /// </summary>
        private void SetMatchingIndex(ListView listview, string item)
        {
            for (int i = 0; i < listview.Items.Count; i++)
            {
                if (listview.Items[i].ToString() == item)
                {
                    // Only listNamespace_SelectionChanged reads and re-arms the flag.
                    if (listview == listNamespace)
                        bFire = false;
                    // Uses the Invoke overload taking one argument plus a params array, so
                    // SetIndex receives the index, the list and the text in that order.
                    listview.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new SetIndexDelegate(SetIndex), i, new object[] { listview, item });
                    break; //found
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread; ScrollIntoView brings the newly selected row into sight.
        /// </summary>
        private void SetIndex(int index, ListView listview, string item)
        {
            listview.SelectedIndex = index;
            listview.ScrollIntoView(item);
        }

        #region Query Namespace, Class and Property
        /// <summary>
        /// Builds a fresh connection for every fetch with packet privacy, impersonation, enabled
        /// privileges and a 5-second timeout. Example: machine "srv1" and root "root\cimv2" give
        /// the path \\srv1\root\cimv2.
        /// </summary>
        private void ConnectServer(out ManagementScope Scope, string root)
        {
            ConnOpts = new System.Management.ConnectionOptions();
            ConnOpts.Authentication = System.Management.AuthenticationLevel.PacketPrivacy;
            ConnOpts.Impersonation = System.Management.ImpersonationLevel.Impersonate;
            ConnOpts.EnablePrivileges = true;
            ConnOpts.Timeout = new TimeSpan(0, 0, 0, 5);
            // Local connections use "." and pass no credentials, as WMI rejects user credentials
            // on local connections.
            if (Userinfo.conntype == MachineScopes.Local)
            {
                Userinfo.machinename = ".";
            }
            else
            {
                ConnOpts.Password = Userinfo.password;
                ConnOpts.Username = Userinfo.username;
            }
            // With a domain set, the authority becomes "ntlmdomain:" followed by the domain;
            // otherwise the default authority is used.
            if (String.IsNullOrEmpty(Userinfo.machinedomain))
            {
                ConnOpts.Authority = null;
            }
            else
            {
                ConnOpts.Authority = "ntlmdomain:" + Userinfo.machinedomain;
            }
            var scopePath = @"\\" + Userinfo.machinename + @"\" + root;
            Scope = new ManagementScope(scopePath, ConnOpts);
            // Connect throws when the machine or namespace cannot be reached; the calling fetch
            // methods handle ManagementException.
            Scope.Connect();
        }

        /// <summary>
        /// Depth-first walk: each __namespace instance under root is added as root\Name and then
        /// searched for its own children. Example: root yields root\cimv2, whose walk adds
        /// root\cimv2\Security before the next sibling of cimv2. Returns false only on
        /// cancellation; a ManagementException without cancellation is caught and returns true, so
        /// a namespace that cannot be opened is skipped and the walk goes on.
        /// </summary>
        private bool GetWmiNameSpaces(string root, DoWorkEventArgs e)
        {
            string namespacenm;
            try
            {
                ManagementScope Scope;
                ConnectServer(out Scope, root);
                // Instances of __namespace name the direct child namespaces of the connected one;
                // their enumeration gets a 3-second timeout.
                ManagementClass nsClass = new ManagementClass(Scope, new ManagementPath("__namespace"), null);
                nsClass.Options.Timeout = new TimeSpan(0, 0, 0, 3);
                ManagementObjectCollection nsObjects = nsClass.GetInstances();
                if (bwNamespace.CancellationPending)
                {
                    e.Cancel = true;
                    UINamespace_State = state.Before;
                    return false;
                }
                else
                {
                    foreach (ManagementObject obj in nsObjects)
                    {
                        if (!bwNamespace.CancellationPending)
                        {
                            namespacenm = root + "\\" + obj["Name"];
                            listNamespace.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new FetchListDelegate(AddNamespace), namespacenm);
                            // The child walk's return value is not used; cancellation travels back
                            // through e.Cancel, which the next line checks so the whole recursion
                            // unwinds.
                            GetWmiNameSpaces(namespacenm,e);
                            if (e.Cancel) { return false; }
                        }
                        else
                        {
                            e.Cancel = true;
                            UINamespace_State = state.Before;
                            return false;
                        }
                    }
                }
            }
            catch (ManagementException)
            {
                if (bwNamespace.CancellationPending)
                {
                    e.Cancel = true;
                    UINamespace_State = state.Before;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs on the UI thread through the dispatcher and refreshes the count after every
        /// namespace.
        /// </summary>
        private void AddNamespace(string ns)
        {
            Namespaces.Add(ns);
            NamespaceStatus = "Namespace: (" + Namespaces.Count + ")";
        }

        private void listNamespace_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A click while a class search is queued as Check queues it again for the new
            // namespace; the check worker still starts one run. For a programmatic selection the
            // handler only re-arms bFire.
            if (listNamespace.SelectedValue == null || bFire == false)
            {
                bFire = true;
            }
            else
            {
                // Running downstream workers are cancelled first. stopClassBW resets the class
                // slot to Wait, so the Check request below must come after it.
                if (UIClass_State == state.Searching)
                {
                    stopClassBW();
                }
                if (UIProperty_State == state.Searching)
                {
                    stopPropertyBW();
                }
                if (UIValue_State == state.Searching)
                {
                    stopValueBW();
                }
                // Namespace must hold the new value before the class worker starts, because
                // ConnectServer reads it then.
                Namespace = listNamespace.SelectedValue.ToString();
                GlobalMessage[Convert.ToInt32(group.Classes)] = CtrlBW.CheckClassBW;
                ClassStatus = "Class: ";
                PropertyStatus = "Property: ";
                ValueStatus = "Value: ";
            }
        }

        /// <summary>
        /// Same shape as every DoWork here: mark searching, fetch, write the count if the fetch
        /// finished, then mark done and refresh Status.
        /// </summary>
        private void bwClass_DoWork(object sender, DoWorkEventArgs e)
        {
            UIClass_State = state.Searching;
            gdClass_Cursor = "AppStarting";
            ClassStatus = "Class: ";
            bwcheckStatus();
            bool blnFinish = FetchClassesFromWMI(e);
            if (blnFinish)
            {
                ClassStatus = "Class: (" + Classes.Count + ")";
            }
            gdClass_Cursor = "Arrow";
            UIClass_State = state.Done;
            bwcheckStatus();
        }

        /// <summary>
        /// Lists every class definition in Namespace through meta_class and keeps those carrying a
        /// dynamic or static qualifier. Names go to the UI in batches. Returns false on
        /// cancellation, or on a ManagementException, whose message then becomes the status.
        /// </summary>
        private bool FetchClassesFromWMI(DoWorkEventArgs e)
        {
            string TmpClass;
            try
            {
                if (bwClass.CancellationPending)
                {
                    e.Cancel = true;
                    UIClass_State = state.Before;
                    return false;
                }
                ManagementScope Scope;
                ConnectServer(out Scope, Namespace);
                WqlObjectQuery Query = new WqlObjectQuery("select * from meta_class");
                ManagementObjectSearcher Searcher = new ManagementObjectSearcher(Scope, Query);
                // The class enumeration gets a 3-second timeout.
                Searcher.Options.Timeout = new TimeSpan(0, 0, 0, 3);
                ManagementObjectCollection Objs = Searcher.Get();
                List<string> TempList = new List<string>();
                TempList.Clear();
                foreach (ManagementClass Class in Objs)
                {
                    if (bwClass.CancellationPending)
                    {
                        e.Cancel = true;
                        UIClass_State = state.Before;
                        return false;
                    }
                    // The loop does not stop at the first matching qualifier, so a class carrying
                    // both dynamic and static is added once per qualifier.
                    foreach (QualifierData Qualifier in Class.Qualifiers)
                    {
                        if (!bwClass.CancellationPending)
                        {
                            if (Qualifier.Name.Equals("dynamic") || Qualifier.Name.Equals("static"))
                            {
                                TmpClass = Class["__CLASS"].ToString();
                                TempList.Add(TmpClass);
                            }
                        }
                        else
                        {
                            e.Cancel = true;
                            UIClass_State = state.Before;
                            return false;
                        }
                    }
                    // Flushes once more than 40 names are pending. Invoke is synchronous, so
                    // AddClass has copied them into Classes before TempList is cleared. Example:
                    // 100 matching classes are sent as 41, 41, then the last 18 after the loop.
                    if (TempList.Count > 40)
                    {
                        // The one-day timeout makes the call wait for a busy UI thread rather than
                        // give up.
                        listClass.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new TimeSpan(1, 0, 0, 0), new FetchListDelegate2(AddClass), TempList);
                        TempList.Clear();
                    }
                }
                // Sends what is left after the loop, always fewer than 41 names.
                if (TempList.Count > 0)
                {
                    listClass.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new TimeSpan(1, 0, 0, 0), new FetchListDelegate2(AddClass), TempList);
                    TempList.Clear();
                }
            }
            catch (ManagementException ex)
            {
                if (bwClass.CancellationPending)
                {
                    e.Cancel = true;
                    UIClass_State = state.Before;
                    return false;
                }
                ClassStatus = "Class: " + ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs on the UI thread, adding a whole batch and refreshing the count once per batch.
        /// </summary>
        private void AddClass(List<string> cs)
        {
            foreach (string s in cs)
            {
                Classes.Add(s);
            }
            ClassStatus = "Class: (" + Classes.Count + ")";
        }

        private void AddClass(string cs)
        {
            Classes.Add(cs);
            ClassStatus = "Class: (" + Classes.Count + ")";
        }

        private void listClass_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A property fetch that is already queued as Check is queued again. The WQL preview is
            // reset to a bare SELECT on the newly chosen class.
            if (listClass.SelectedValue == null)
            {
                return;
            }
            else
            {
                // Property and value loads still running for the previous class are cancelled; the
                // class list itself keeps its contents.
                if (UIProperty_State == state.Searching)
                {
                    stopPropertyBW();
                }
                if (UIValue_State == state.Searching)
                {
                    stopValueBW();
                }
                GlobalMessage[Convert.ToInt32(group.Properties)] = CtrlBW.CheckPropertyBW;
                PropertyStatus = "Property: ";
                ValueStatus = "Value: "; 
                WQL = "SELECT * \r\n\tFROM " + Class;
            }
        }

        private void bwProperty_DoWork(object sender, DoWorkEventArgs e)
        {
            UIProperty_State = state.Searching;
            gdProperty_Cursor = "AppStarting";
            PropertyStatus = "Property: ";
            bwcheckStatus();
            bool blnFinish = FetchPropertiesFromWMI(e);
            if (blnFinish)
            {
                PropertyStatus = "Property: (" + Properties.Count + ")";
            }
            gdProperty_Cursor = "Arrow";
            UIProperty_State = state.Done;
            bwcheckStatus();
        }

        /// <summary>
        /// Binds the class definition named by Class in Namespace and sends each property name to
        /// the UI one at a time. Returns false on cancellation, or on a ManagementException, whose
        /// message then becomes the status.
        /// </summary>
        private bool FetchPropertiesFromWMI(DoWorkEventArgs e)
        {
            try
            {
                if (bwProperty.CancellationPending)
                {
                    e.Cancel = true;
                    UIProperty_State = state.Before;
                    return false;
                }
                ManagementScope Scope;
                ConnectServer(out Scope, Namespace);
                ObjectGetOptions obGetOptions = new ObjectGetOptions(null, TimeSpan.MaxValue, true);
                ManagementClass manCls = new ManagementClass(Scope, new ManagementPath(Class), null);
                // The class is fetched from WMI when Properties is first read, so a missing class
                // surfaces as a ManagementException in the loop below, handled by the catch.
                manCls.Options.UseAmendedQualifiers = true;
                foreach (PropertyData props in manCls.Properties)
                {
                    if (!bwProperty.CancellationPending)
                    {
                        // Each name is sent on its own at Render priority, and Invoke waits for it
                        // before the next property is read.
                        listProperty.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, new TimeSpan(1, 0, 0, 0), new FetchListDelegate(AddProperty), props.Name);
                    }
                    else
                    {
                        e.Cancel = true;
                        UIProperty_State = state.Before;
                        return false;
                    }
                }
            }
            catch (ManagementException ex)
            {
                if (bwProperty.CancellationPending)
                {
                    e.Cancel = true;
                    UIProperty_State = state.Before;
                    return false;
                }
                PropertyStatus = "Property: " + ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs on the UI thread and refreshes the count after every property.
        /// </summary>
        private void AddProperty(string pt)
        {
            Properties.Add(pt);
            PropertyStatus = "Property: (" + Properties.Count + ")";
        }

        /// <summary>
        /// Every selected property name is passed on, not only SelectedValue, so the value list
        /// shows one line per selected property per instance.
        /// </summary>
        private void listProperty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (listProperty.SelectedValue == null)
            {
                return;
            }
            else
            {
                if (UIValue_State == state.Searching)
                {
                    stopValueBW();
                }
                // ToList makes a copy, so later selection changes cannot alter the list while the
                // value worker is reading it.
                Properties_Passin = listProperty.SelectedItems.Cast<string>().ToList();
                GlobalMessage[Convert.ToInt32(group.Values)] = CtrlBW.CheckValueBW;
                ValueStatus = "Value: ";
            }
        }
        #endregion Query Namespace, Class and Property

        #region Query Value
        /// <summary>
        /// The cursor starts at Wait and switches to AppStarting inside FetchValuesFromWMI once
        /// instances begin to arrive.
        /// </summary>
        private void bwValue_DoWork(object sender, DoWorkEventArgs e)
        {
            gdValue_Cursor = "Wait";
            UIValue_State = state.Searching;
            ValueStatus = "Value: ";
            bwcheckStatus();
            bool blnFinish = FetchValuesFromWMI(e);
            if (blnFinish)
            {
                ValueStatus = "Value: (" + Values.Count + ")";
            }
            gdValue_Cursor = "Arrow";
            UIValue_State = state.Done;
            bwcheckStatus();
        }

        /// <summary>
        /// Queries every instance of Class and, for each selected property that is neither null nor
        /// an array, builds one condition line labelled with the instance number. Example: Name and
        /// ProcessId selected on two instances give four items, two labelled Object 1 and two
        /// labelled Object 2. Returns false on cancellation, or on a ManagementException, whose
        /// message becomes the status.
        /// </summary>
        private bool FetchValuesFromWMI(DoWorkEventArgs e)
        {
            string strDot = "";
            try
            {
                if (bwValue.CancellationPending)
                {
                    e.Cancel = true;
                    UIValue_State = state.Before;
                    return false;
                }
                ManagementScope Scope;
                ConnectServer(out Scope, Namespace);
                string query = "select * from " + Class;
                ManagementObjectSearcher Searcher = new ManagementObjectSearcher(Scope, new WqlObjectQuery(query));
                // No timeout is set on this search, unlike the class search.
                ManagementObjectCollection Objs = Searcher.Get();
                // Instance counter for the Object n labels, starting at 1 and advanced after each
                // instance.
                int cnt = 1;
                List<ValueItem> TempList = new List<ValueItem>();
                foreach (ManagementObject obj in Objs)
                {
                    if (bwValue.CancellationPending)
                    {
                        e.Cancel = true;
                        UIValue_State = state.Before;
                        return false;
                    }
                    gdValue_Cursor = "AppStarting";
                    string parentitem = String.Format("Object {0}", cnt);
                    foreach (object prop in Properties_Passin)
                    {
                        if (!bwValue.CancellationPending)
                        {
                            object propValue = obj.GetPropertyValue(prop.ToString());
                            // Array-valued and null properties produce no ValueItem at all, so they
                            // never appear in the value list and cannot become a condition.
                            if (obj.Properties[prop.ToString()].IsArray || propValue == null)
                            {
                            }
                            else
                            {
                                if (propValue is string)
                                {
                                    // String, date-time and reference values are quoted in single
                                    // quotes, with backslashes and quotes escaped as WQL wants;
                                    // other types are written bare.
                                    string val = strDot + prop.ToString() + " = '" + propValue.ToString().TrimEnd().Replace("\\", "\\\\").Replace("'", "\\'") + "'";
                                    // Example: a Name of C:\Windows becomes Name = 'C:\\Windows',
                                    // and a'b becomes Name = 'a\'b'; trailing whitespace is
                                    // trimmed before escaping.
                                    ValueItem VI = new ValueItem(val, parentitem);
                                    TempList.Add(VI);
                                }
                                else
                                {
                                    // Example: a ProcessId of 4 becomes ProcessId = 4. The value
                                    // comes from ToString, so booleans appear as True or False.
                                    string val = strDot + prop.ToString() + " = " + propValue.ToString().TrimEnd();
                                    ValueItem VI = new ValueItem(val, parentitem);
                                    TempList.Add(VI);
                                }
                                // Same batching as the class fetch, checked after every added item
                                // and sent at ApplicationIdle priority.
                                if (TempList.Count > 40)
                                {
                                    listValue.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new TimeSpan(1, 0, 0, 0), new FetchListValDelegate(AddValue), TempList);
                                    TempList.Clear();
                                }
                            }
                        }
                        else
                        {
                            e.Cancel = true;
                            UIValue_State = state.Before;
                            return false;
                        }
                    }
                    cnt++;
                }
                // Sends the final partial batch of fewer than 41 items.
                if (TempList.Count > 0)
                {
                    listValue.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new TimeSpan(1, 0, 0, 0), new FetchListValDelegate(AddValue), TempList);
                    TempList.Clear();
                }
            }
            catch (ManagementException ex)
            {
                if (bwValue.CancellationPending)
                {
                    e.Cancel = true;
                    UIValue_State = state.Before;
                    return false;
                }
                ValueStatus = "Value: " + ex.Message;
                return false;
            }
            return true;
        }

        public delegate void FetchListValDelegate(List<ValueItem> Item);

        /// <summary>
        /// Runs on the UI thread. Invoke is synchronous, so the batch is copied into Values before
        /// the worker clears its list.
        /// </summary>
        private void AddValue(List<ValueItem> arg)
        {
            foreach(ValueItem item in arg)
            {
                Values.Add(item);
            }
            ValueStatus = "Value: (" + Values.Count + ")";
        }

        private void listValue_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The WHERE clause is rebuilt from scratch on every selection change. Each selected
            // ValueItem's Child text is joined in as a condition, so picking two values gives
            // "WHERE a = 1 AND b = 'x'"; with no value selected the query has no WHERE.
            WQL = "SELECT * \r\n\tFROM " + Class;
            if (listValue.SelectedItems.Count == 0)
            {
                return;
            }
            string delsym = "\r\n\tAND ";
            WQL += "\r\n\tWHERE " + String.Join(delsym, listValue.SelectedItems.Cast<ValueItem>().Select(prop => prop.Child));
        }
        #endregion Query Value

        #region Filtering
        /// <summary>
        /// Installs a case-insensitive substring filter on the list's view, replacing any earlier
        /// one; blank or whitespace text shows every item. Example: "cim" keeps root\cimv2 and
        /// hides root\default. Items are cast to string, so this fits only the three string lists.
        /// </summary>
        private void FilterListView(ListView listview, string txt)
        {
            if (listview == null) { return; }
            string textFilter = txt.ToLower();
            listview.Items.Filter =
                delegate(object item)
                {
                    bool matches = true;
                    if (String.IsNullOrWhiteSpace(textFilter))
                        return matches;

                    string value = ((string)item).ToLower();
                    if (value != null)
                    {
                        if (value.IndexOf(textFilter) < 0) matches = false;
                    }
                    else
                        matches = false;
                    return matches;
                };
        }

        /// <summary>
        /// Same filter for the value list, matched against each ValueItem's Child text, so the
        /// condition line is searched and the instance label is not.
        /// </summary>
        private void FilterListValue(ListView listview, string txt)
        {
            if (listview == null) { return; }
            string textFilter = txt.ToLower();
            listview.Items.Filter =
                delegate(object item)
                {
                    bool matches = true;
                    if (String.IsNullOrWhiteSpace(textFilter))
                        return matches;

                    string value = ((ValueItem)item).Child.ToLower();
                    if (value != null)
                    {
                        if (value.IndexOf(textFilter) < 0) matches = false;
                    }
                    else
                        matches = false;
                    return matches;
                };
        }
        #endregion Filtering

        /// <summary>
        /// Sizes are saved before closing; Close then raises OnClosing, which saves the sizes and
        /// cancels the workers a second time.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            GetHeightAndWidth();
            if (!String.IsNullOrEmpty(Namespace) & !String.IsNullOrEmpty(WQL))
            {
                // The namespace collection is handed over too, so the editor receives every
                // namespace found here.
                SendQuery(this.WQL, Namespace, this.Namespaces);
            }
            TerminateBackgroundworkers();
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            GetHeightAndWidth();
            TerminateBackgroundworkers();
            Close();
        }

        /// <summary>
        /// Only busy workers are touched. Removing the DoWork handler does not stop a running
        /// method; the run ends when it next sees CancellationPending, and Dispose does not wait
        /// for it.
        /// </summary>
        private void TerminateBackgroundworkers()
        {
            if (bwNamespace != null)
            {
                if (bwNamespace.IsBusy)
                {
                    bwNamespace.DoWork -= bwNamespace_DoWork;
                    bwNamespace.CancelAsync();
                    bwNamespace.Dispose();
                }
            }
            if (bwClass != null)
            {
                if (bwClass.IsBusy)
                {
                    bwClass.DoWork -= bwClass_DoWork;
                    bwClass.CancelAsync();
                    bwClass.Dispose();
                }
            }
            if (bwProperty != null)
            {
                if (bwProperty.IsBusy)
                {
                    bwProperty.DoWork -= bwProperty_DoWork;
                    bwProperty.CancelAsync();
                    bwProperty.Dispose();
                }
            }
            if (bwValue != null)
            {
                if (bwValue.IsBusy)
                {
                    bwValue.DoWork -= bwValue_DoWork;
                    bwValue.CancelAsync();
                    bwValue.Dispose();
                }
            }
            if (bwCheckWorkers != null)
            {
                if (bwCheckWorkers.IsBusy)
                {
                    bwCheckWorkers.DoWork -= bwCheckWorkers_DoWork;
                    bwCheckWorkers.CancelAsync();
                    bwCheckWorkers.Dispose();
                }
            }
        }

        private void WaitForTerminate()
        {
            bool bTerminate = false;
            while (bTerminate == false)
            {
                if (UINamespace_State != state.Searching && UIClass_State != state.Searching && UIProperty_State != state.Searching && UIValue_State != state.Searching)
                {
                    bTerminate = true;
                }
            }
        }

        /// <summary>
        /// Runs for OK, Cancel and the window's own close button, so every way out saves the sizes
        /// and cancels the workers.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            GetHeightAndWidth();
            TerminateBackgroundworkers();
        }

        /// <summary>
        /// Writes the window size and the grid row and column sizes under the key from the editor's
        /// action, and saves nothing when that key is null. RegistryKey.SetValue stores doubles and
        /// GridLength values as strings from ToString, such as "600" or "2.5*", which
        /// SetHeightAndWidth reads back.
        /// </summary>
        private void GetHeightAndWidth()
        {
            if (MainUI.Info.Action.GetRegistryKey(true) != null)
            {
                using (RegistryKey rk = MainUI.Info.Action.GetRegistryKey(true))
                {
                    rk.SetValue("QueryBuilderHeight", this.Height);
                    rk.SetValue("QueryBuilderWidth", this.Width);
                    rk.SetValue("QueryBuilderListNamespaceHeight", gridrow0.Height);
                    rk.SetValue("QueryBuilderListNamespaceWidth", gridcol0.Width);
                    rk.SetValue("QueryBuilderListClassWidth", gridcol1.Width);
                    rk.SetValue("QueryBuilderListPropertyWidth", gridcol2.Width);
                    rk.SetValue("QueryBuilderListValueWidth", gridcol3.Width);
                    rk.SetValue("QueryBuilderWQLHeight", gridrow1.Height);
                }
            }
        }

        /// <summary>
        /// Reads back the values written by GetHeightAndWidth; with no key, or with no usable
        /// namespace row height saved, the default proportions are applied instead.
        /// </summary>
        private void SetHeightAndWidth()
        {
            if (MainUI.Info.Action.GetRegistryKey(true) != null)
            {
                using (RegistryKey rk = MainUI.Info.Action.GetRegistryKey(true))
                {
                    object oHeight = rk.GetValue("QueryBuilderHeight");
                    object oWidth = rk.GetValue("QueryBuilderWidth");

                    object oListNSheight = rk.GetValue("QueryBuilderListNamespaceHeight");
                    object oListNSwidth = rk.GetValue("QueryBuilderListNamespaceWidth");
                    object oListCLwidth = rk.GetValue("QueryBuilderListClassWidth");
                    object oListPTwidth = rk.GetValue("QueryBuilderListPropertyWidth");
                    object oListVLwidth = rk.GetValue("QueryBuilderListValueWidth");
                    object oWQLheight = rk.GetValue("QueryBuilderWQLHeight");

                    if (oHeight != null && oWidth != null)
                    {
                        // Parsed with the current culture, the same culture ToString used when the
                        // values were written.
                        double dlgHeight = Convert.ToDouble(oHeight.ToString());
                        double dlgWidth = Convert.ToDouble(oWidth.ToString());
                        //SET QUERYBUILDER WINDOW SIZE
                        this.Height = dlgHeight;
                        this.Width = dlgWidth;
                    }
                  
                    // GridLengthConverter accepts the saved strings, such as "Auto", "120" or
                    // "2*"; each entry stored as "NaN" is skipped.
                    GridLengthConverter gridLengthConvertor = new GridLengthConverter();
                    if (oListNSheight != null && oListNSwidth != null)
                    {
                        if (oListNSheight.ToString() != "NaN" && oListNSwidth.ToString() != "NaN")
                        {
                            // The namespace column width is restored only when the namespace row
                            // height was saved as well.
                            gridcol0.Width = (GridLength)gridLengthConvertor.ConvertFrom(oListNSwidth);
                        }
                    }
                    if (oListCLwidth != null)
                    {
                        if (oListCLwidth.ToString() != "NaN")
                        {
                            gridcol1.Width = (GridLength)gridLengthConvertor.ConvertFrom(oListCLwidth);
                        }
                    }
                    if (oListPTwidth != null)
                    {
                        if (oListPTwidth.ToString() != "NaN")
                        {
                            gridcol2.Width = (GridLength)gridLengthConvertor.ConvertFrom(oListPTwidth);
                        }
                    }
                    if (oListVLwidth != null)
                    {
                        if (oListVLwidth.ToString() != "NaN")
                        {
                            gridcol3.Width = (GridLength)gridLengthConvertor.ConvertFrom(oListVLwidth);
                        }
                    }
                    if (oListNSheight != null)
                    {
                        if (oListNSheight.ToString() != "NaN")
                        {
                            gridrow0.Height = (GridLength)gridLengthConvertor.ConvertFrom(oListNSheight);
                        }
                    }
                    if (oWQLheight != null)
                    {
                        if (oWQLheight.ToString() != "NaN")
                        {
                            gridrow1.Height = (GridLength)gridLengthConvertor.ConvertFrom(oWQLheight);
                        }
                    }
                    // A missing or NaN namespace row height resets every row and column to the
                    // defaults, overriding any widths restored just above. Example: star rows of
                    // 2.5 and 0.8 give the first row about 76% of the height those two rows share.
                    if (oListNSheight == null || oListNSheight.ToString() == "NaN")
                    {
                        gridrow0.Height = (GridLength)gridLengthConvertor.ConvertFromString("2.5*");
                        gridrow1.Height = (GridLength)gridLengthConvertor.ConvertFromString("0.8*");
                        gridcol0.Width = (GridLength)gridLengthConvertor.ConvertFromString("*");
                        gridcol1.Width = (GridLength)gridLengthConvertor.ConvertFromString("*");
                        gridcol2.Width = (GridLength)gridLengthConvertor.ConvertFromString("*");
                        gridcol3.Width = (GridLength)gridLengthConvertor.ConvertFromString("*");
                    }
                }
            }
            else
            {
                GridLengthConverter gridLengthConvertor = new GridLengthConverter();
                gridrow0.Height = (GridLength)gridLengthConvertor.ConvertFromString("2.5*");
                gridrow1.Height = (GridLength)gridLengthConvertor.ConvertFromString("0.8*");
                gridcol0.Width = (GridLength)gridLengthConvertor.ConvertFromString("*");
                gridcol1.Width = (GridLength)gridLengthConvertor.ConvertFromString("*");
                gridcol2.Width = (GridLength)gridLengthConvertor.ConvertFromString("*");
                gridcol3.Width = (GridLength)gridLengthConvertor.ConvertFromString("*");
            }
        }

        /// <summary>
        /// Return selects the item whose text equals the search text exactly; Down moves into the
        /// list and selects its first visible row, which fires the list's selection handler. Every
        /// key, these two included, reapplies the filter with the current text.
        /// </summary>
        private void txtSearchNamespace_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                SetMatchingIndex(listNamespace, txtSearchNamespace.Text);
            }
            else if (e.Key == Key.Down)
            {
                if (listNamespace.HasItems)
                {
                    listNamespace.Focus();
                    listNamespace.SelectedIndex = 0;
                }
                else
                {
                    txtSearchNamespace.Focus();
                }
            }
            FilterListView(listNamespace, txtSearchNamespace.Text);
        }

        /// <summary>
        /// Same keys as the namespace search box, applied to the class list.
        /// </summary>
        private void txtSearchClass_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                SetMatchingIndex(listClass, txtSearchClass.Text);
            }
            else if (e.Key == Key.Down)
            {
                if (listClass.HasItems)
                {
                    listClass.Focus();
                    listClass.SelectedIndex = 0;
                }
                else
                {
                    txtSearchClass.Focus();
                }
            }
            FilterListView(listClass, txtSearchClass.Text);
        }

        /// <summary>
        /// Same keys as the namespace search box, applied to the property list.
        /// </summary>
        private void txtSearchProperty_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                SetMatchingIndex(listProperty, txtSearchProperty.Text);
            }
            else if (e.Key == Key.Down)
            {
                if (listProperty.HasItems)
                {
                    listProperty.SelectedIndex = 0;
                    listProperty.Focus();
                }
                else
                {
                    txtSearchProperty.Focus();
                }
            }
            FilterListView(listProperty, txtSearchProperty.Text);
        }

        /// <summary>
        /// For values, Return compares each ValueItem's ToString with the text, while the filter
        /// matches Child.
        /// </summary>
        private void txtSearchValue_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                SetMatchingIndex(listValue, txtSearchValue.Text);
            }
            else if (e.Key == Key.Down)
            {
                if (listValue.HasItems)
                {
                    listValue.SelectedIndex = 0;
                    listValue.Focus();
                }
                else
                {
                    txtSearchValue.Focus();
                }
            }
            FilterListValue(listValue, txtSearchValue.Text);
        }

        /// <summary>
        /// Up on the first row returns focus to the search box and Right moves into the class list;
        /// the namespace list is leftmost, so it has no Left case.
        /// </summary>
        private void listNamespace_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up)
            {
                if (listNamespace.SelectedIndex == 0)
                {
                    txtSearchNamespace.Focus();
                }
            }
            else if (e.Key == Key.Right)
            {
                // Container lookup is only safe once the generator has created the containers.
                // With virtualization, a selected item scrolled out of view has no container, and
                // item is then null and only the list takes the focus.
                if (listClass.HasItems && listClass.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                {
                    ListViewItem item;
                    if (listClass.SelectedItem != null)
                        item = (ListViewItem)listClass.ItemContainerGenerator.ContainerFromItem(listClass.SelectedItem);
                    else
                        item = (ListViewItem)listClass.ItemContainerGenerator.ContainerFromIndex(0);
                    listClass.Focus();
                    if (item != null)
                        item.Focus();
                }
            }
        }

        /// <summary>
        /// Left and Right move focus to the neighbouring list, landing on its selected row, or on
        /// its first row when nothing is selected.
        /// </summary>
        private void listClass_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up)
            {
                if (listClass.SelectedIndex == 0)
                {
                    txtSearchClass.Focus();
                }
            }
            else if (e.Key == Key.Right)
            {
                if (listProperty.HasItems && listProperty.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                {
                    ListViewItem item;
                    if (listProperty.SelectedItem != null)
                        item = (ListViewItem)listProperty.ItemContainerGenerator.ContainerFromItem(listProperty.SelectedItem);
                    else
                        item = (ListViewItem)listProperty.ItemContainerGenerator.ContainerFromIndex(0);
                    listProperty.Focus();
                    if (item != null)
                        item.Focus();
                }
            }
            else if (e.Key == Key.Left)
            {
                if (listNamespace.HasItems && listNamespace.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                {
                    ListViewItem item;
                    if (listNamespace.SelectedItem != null)
                        item = (ListViewItem)listNamespace.ItemContainerGenerator.ContainerFromItem(listNamespace.SelectedItem);
                    else
                        item = (ListViewItem)listNamespace.ItemContainerGenerator.ContainerFromIndex(0);
                    listNamespace.Focus();
                    if (item != null)
                        item.Focus();
                }
            }
        }

        /// <summary>
        /// Same moves as the class list, with the class list to the left and the value list to the
        /// right.
        /// </summary>
        private void listProperty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up)
            {
                if (listProperty.SelectedIndex == 0)
                {
                    txtSearchProperty.Focus();
                }
            }
            else if (e.Key == Key.Right)
            {
                if (listValue.HasItems && listValue.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                {
                    ListViewItem item;
                    if (listValue.SelectedItem != null)
                        item = (ListViewItem)listValue.ItemContainerGenerator.ContainerFromItem(listValue.SelectedItem);
                    else
                        item = (ListViewItem)listValue.ItemContainerGenerator.ContainerFromIndex(0);
                    listValue.Focus();
                    if (item != null)
                        item.Focus();
                }
            }
            else if (e.Key == Key.Left)
            {
                if (listClass.HasItems && listClass.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                {
                    ListViewItem item;
                    if (listClass.SelectedItem != null)
                        item = (ListViewItem)listClass.ItemContainerGenerator.ContainerFromItem(listClass.SelectedItem);
                    else
                        item = (ListViewItem)listClass.ItemContainerGenerator.ContainerFromIndex(0);
                    listClass.Focus();
                    if (item != null)
                        item.Focus();
                }
            }
        }

        /// <summary>
        /// The value list is rightmost, so only Up and Left are handled.
        /// </summary>
        private void listValue_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up)
            {
                if (listValue.SelectedIndex == 0)
                {
                    txtSearchValue.Focus();
                }
            }
            else if (e.Key == Key.Left)
            {
                if (listProperty.HasItems && listProperty.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                {
                    ListViewItem item;
                    if (listProperty.SelectedItem != null)
                        item = (ListViewItem)listProperty.ItemContainerGenerator.ContainerFromItem(listProperty.SelectedItem);
                    else
                        item = (ListViewItem)listProperty.ItemContainerGenerator.ContainerFromIndex(0);
                    listProperty.Focus();
                    if (item != null)
                        item.Focus();
                }
            }
        }

        /// <summary>
        /// Delegates passed to Dispatcher.Invoke so the add and select methods run on the UI
        /// thread.
        /// </summary>
        public delegate void FetchListDelegate(string val);

        public delegate void FetchListDelegate2(List<string> val);

        public delegate void SetFocusDelegate(TextBox txtbox);

        public delegate void SetIndexDelegate(int index, ListView listview,string item);

        /// <summary>
        /// Parameterless delegate for the start, stop and check steps the check worker invokes.
        /// </summary>
        public delegate void WndDelegate();

        /// <summary>
        /// Opens the editor's browser help, passing it this dialog's fixed number.
        /// </summary>
        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            MainUI.DisplayBrowserHelp(4002002);
        }
    }
}
