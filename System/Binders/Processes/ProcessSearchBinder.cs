using System.Collections.Generic;
using BelveNex.Plugins.SystemPlugin.Actions.Processes;
using BelveNex.Plugins.SystemPlugin.ServiceManagers;

namespace BelveNex.Plugins.SystemPlugin.Binders.Processes
{
    /// <summary>
    /// A process binder whose step finds one process, by name or by id, and whose name combo
    /// lists the running processes.
    /// </summary>
    public abstract class ProcessSearchBinder : ProcessBinder
    {
        #region Fields

        ProcessCriteria mSearchCriteria;
        string mProcessName;
        string mProcessId;
        List<ProcessInfo> mProcesses;

        #endregion

        protected ProcessSearchBinder(AmlParam parameters)
            : base(parameters)
        {
            mSearchCriteria = parameters.GetEnum<ProcessCriteria>("SEARCHCRITERIA", true);
            mProcessName = parameters.GetString("PROCESSNAME");
            mProcessId = parameters.GetString("PROCESSID");
        }

        #region Properties

        public ProcessCriteria SearchCriteria
        {
            get { return mSearchCriteria; }
            set
            {
                SetProperty(ref mSearchCriteria, value);
                OnPropertyChanged("FindByName");
                OnPropertyChanged("FindById");
                OnPropertyChanged("FindAll");
            }
        }

        /// <summary>rbFindByName: a checked radio button sets the criteria, an unchecked one leaves it.</summary>
        public bool FindByName
        {
            get { return mSearchCriteria == ProcessCriteria.ByStartDisplayName; }
            set { if (value) SearchCriteria = ProcessCriteria.ByStartDisplayName; }
        }

        /// <summary>rbFindById.</summary>
        public bool FindById
        {
            get { return mSearchCriteria == ProcessCriteria.ByProcessId; }
            set { if (value) SearchCriteria = ProcessCriteria.ByProcessId; }
        }

        /// <summary>rbFindAll.</summary>
        public bool FindAll
        {
            get { return mSearchCriteria == ProcessCriteria.AllProcesses; }
            set { if (value) SearchCriteria = ProcessCriteria.AllProcesses; }
        }

        public string ProcessName
        {
            get { return mProcessName; }
            set { SetProperty(ref mProcessName, value); }
        }

        public string ProcessId
        {
            get { return mProcessId; }
            set { SetProperty(ref mProcessId, value); }
        }

        /// <summary>The name combo's list, set when it drops down.</summary>
        public List<ProcessInfo> Processes
        {
            get { return mProcesses; }
            set { SetProperty(ref mProcesses, value); }
        }

        #endregion

        /// <summary>Only the name or the id that the criteria uses is written.</summary>
        public override void Save(AmlParam parameters, object pane)
        {
            base.Save(parameters, pane);
            parameters.Set("SEARCHCRITERIA", SearchCriteria);
            if (SearchCriteria == ProcessCriteria.ByStartDisplayName)
                parameters.Set("PROCESSNAME", ProcessName, false);
            else if (SearchCriteria == ProcessCriteria.ByProcessId)
                parameters.Set("PROCESSID", ProcessId, false);
        }
    }
}
