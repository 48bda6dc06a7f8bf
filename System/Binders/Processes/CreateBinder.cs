/*
 * Holds the settings of a step that starts a process, for the editor to bind to and write back.
 * The constructor reads each value from the step's parameters. The properties raise change notices
 * through SetProperty, and Save writes the same keys out again. The computer and remote account
 * come from ProcessBinder, whose Save runs before the start settings are written.
 */
using System.Diagnostics;

namespace BelveNex.Plugins.SystemPlugin.Binders.Processes
{
    /// <summary>
    /// Starts a process on this or another computer.
    /// </summary>
    public class CreateBinder : ProcessBinder
    {
        #region Fields

        string mExecutable;
        string mWorkingDirectory;
        string mArguments;
        ProcessPriorityClass mPriority;
        string mVariableName;

        #endregion

        /// <summary>
        /// Some keys differ from the property names: WORKINGDIR is WorkingDirectory and VARIABLE is
        /// VariableName. A renamed key must be changed here and in Save together.
        /// </summary>
        public CreateBinder(AmlParam parameters)
            : base(parameters)
        {
            mExecutable = parameters.GetString("EXECUTABLE");
            mWorkingDirectory = parameters.GetString("WORKINGDIR");
            mArguments = parameters.GetString("ARGUMENTS");
            // Normal is used only when the PRIORITY key is absent. Save always writes the key, so
            // a saved step keeps its chosen priority when it is loaded again.
            mPriority = parameters.Has("PRIORITY") ? parameters.GetEnum<ProcessPriorityClass>("PRIORITY", true) : ProcessPriorityClass.Normal;
            mVariableName = parameters.GetString("VARIABLE");
        }

        #region Properties

        public string Executable
        {
            get { return mExecutable; }
            set { SetProperty(ref mExecutable, value); }
        }

        public string WorkingDirectory
        {
            get { return mWorkingDirectory; }
            set { SetProperty(ref mWorkingDirectory, value); }
        }

        public string Arguments
        {
            get { return mArguments; }
            set { SetProperty(ref mArguments, value); }
        }

        public ProcessPriorityClass Priority
        {
            get { return mPriority; }
            set { SetProperty(ref mPriority, value); }
        }

        /// <summary>The variable that receives the new process's id.</summary>
        public string VariableName
        {
            get { return mVariableName; }
            set { SetProperty(ref mVariableName, value); }
        }

        #endregion

        public override void Save(AmlParam parameters, object pane)
        {
            // The base writes LOCALITY, and it writes the machine, domain, user and password only
            // for a remote computer.
            base.Save(parameters, pane);
            parameters.Set("EXECUTABLE", Executable, false);
            parameters.Set("WORKINGDIR", WorkingDirectory, false);
            parameters.Set("ARGUMENTS", Arguments, false);
            parameters.Set("PRIORITY", Priority);
            parameters.Set("VARIABLE", VariableName, false);
        }
    }
}
