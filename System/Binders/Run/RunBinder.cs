/*
 * Holds every option of a run step as a bindable property. The constructor decodes the stored
 * parameters into fields, turning key presence, non-empty values and pairs of flags into checkbox
 * and choice states. Save encodes them back and writes each dependent value only when its
 * controlling option is set. The two methods act as inverses for the steps this class writes, so a
 * change to how one key is read must be matched in Save, or a load-and-save round trip will alter
 * the step.
 */
using BelveNex.Plugins.SystemPlugin.Actions.Run;

namespace BelveNex.Plugins.SystemPlugin.Binders.Run
{
    /// <summary>
    /// Loads and saves a run step for the split view (RunOverview / RunDetail). It reads and writes
    /// the same parameters as RunEditor, with the same defaults and the same "written only when"
    /// rules, so a step saved by either editor loads the same in the other.
    /// </summary>
    public class RunBinder : ActivityBinder
    {
        #region Constants and Fields

        /// <summary>
        /// Holds the command line, which is stored under the FILE key.
        /// </summary>
        private string mCommandLine;
        private bool mSingleInstance;
        /// <summary>
        /// Loaded and saved only together with SingleInstance; otherwise it keeps its default of
        /// false.
        /// </summary>
        private bool mCompareByName;
        private WindowStateType mWindowState;
        private string mStartupFolder;
        /// <summary>
        /// A three-way choice that is stored as two booleans, WAITFORINPUT and WAITFOREND.
        /// </summary>
        private PostRunAction mPostRun;
        /// <summary>
        /// Derived from whether RESULTVARIABLE is present, not from the text of the variable name.
        /// </summary>
        private bool mPopulateExitCode;
        private string mExitCodeVariable;
        private bool mTerminateProcess;
        /// <summary>
        /// Kept as text; nothing here parses or checks it as a number.
        /// </summary>
        private string mTerminateAfterLength;
        private TimeScaleType mTerminateAfterScale;
        private bool mPopulateProcessId;
        private string mProcessIdVariable;
        private bool mPopulateDataset;
        private string mDatasetName;
        private bool mPopulateWindowClass;
        private string mWindowClassVariable;
        private bool mPopulateWindowHandle;
        private string mWindowHandleVariable;
        private bool mPopulateWindowTitle;
        private string mWindowTitleVariable;
        /// <summary>
        /// A three-way choice that is stored through the presence of the ASEXPLORER and DOS keys.
        /// </summary>
        private ApplicationRunType mRunAs;
        private bool mCaptureStdOutToVariable;
        private string mStdOutVariable;
        private bool mCaptureStdOutToFile;
        private string mStdOutFile;
        private bool mOverwriteStdOutFile;
        private bool mCaptureStdErrToVariable;
        private string mStdErrVariable;
        private bool mCaptureStdErrToFile;
        private string mStdErrFile;
        private bool mOverwriteStdErrFile;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="RunBinder"/> class from the step's parameters.
        /// </summary>
        /// <param name="parameters">The step's parameters.</param>
        public RunBinder(AmlParam parameters)
        {
            // FILE holds the command line entered by the user.
            mCommandLine = parameters.GetString("FILE");
            mSingleInstance = parameters.GetBoolean("SINGLEINSTANCE");
            // COMPAREBYNAME is only written with single instance, so it is only read with it.
            if (mSingleInstance)
                mCompareByName = parameters.GetBoolean("COMPAREBYNAME");
            // A missing WINDOWSTARTUP reads as ShowWindow (Normal).
            mWindowState = parameters.GetEnum<WindowStateType>("WINDOWSTARTUP", false);
            mStartupFolder = parameters.GetString("DEFAULTFOLDER");

            // Wait for input is the default; WAITFOREND wins over a false WAITFORINPUT.
            mPostRun = PostRunAction.WaitForInput;
            // The true second argument makes a missing WAITFORINPUT count as waiting, so only an
            // explicit false moves the choice to DoNotWait.
            if (!parameters.GetBoolean("WAITFORINPUT", true))
                mPostRun = PostRunAction.DoNotWait;
            // This check runs second so it can override the first. Example: WAITFORINPUT=false and
            // WAITFOREND=true give DoNotWait, then WaitForCompletion.
            if (parameters.GetBoolean("WAITFOREND"))
                mPostRun = PostRunAction.WaitForCompletion;

            // The presence of RESULTVARIABLE, not its value, ticks the option.
            if (mPopulateExitCode = parameters.Has("RESULTVARIABLE"))
                mExitCodeVariable = parameters.GetString("RESULTVARIABLE");
            // Set before the check so the scale has a value even when TERMINATEAFTERTIMEOUT is
            // false and the next two keys are skipped.
            mTerminateAfterScale = TimeScaleType.Minutes;
            // The assignment inside the condition both stores the flag and decides whether the
            // length and scale are read at all.
            if (mTerminateProcess = parameters.GetBoolean("TERMINATEAFTERTIMEOUT"))
            {
                mTerminateAfterLength = parameters.GetString("TERMINATEAFTERTIMEOUTLENGTH");
                // The scale is stored as text and converted here by GetFromParameter. Save uses
                // GetParameter for the reverse, so the two must map the same values.
                mTerminateAfterScale = parameters.GetString("TERMINATEAFTERTIMEOUTSCALE").GetFromParameter<TimeScaleType>();
            }

            // Each value is kept even when empty; its option is ticked only for a non-empty value.
            mPopulateProcessId = !string.IsNullOrEmpty(mProcessIdVariable = parameters.GetString("PROCESSIDVARIABLE"));
            mPopulateDataset = !string.IsNullOrEmpty(mDatasetName = parameters.GetString("RESULTDATASET"));
            // Follows the same rule as the lines around it. Example: WINDOWCLASSVARIABLE=cls ticks
            // PopulateWindowClass and sets WindowClassVariable to cls.
            mPopulateWindowClass = !string.IsNullOrEmpty(mWindowClassVariable = parameters.GetString("WINDOWCLASSVARIABLE"));
            mPopulateWindowHandle = !string.IsNullOrEmpty(mWindowHandleVariable = parameters.GetString("WINDOWHANDLEVARIABLE"));
            mPopulateWindowTitle = !string.IsNullOrEmpty(mWindowTitleVariable = parameters.GetString("WINDOWTITLEVARIABLE"));

            // Plain (Asynchronous) is the absence of both keys; DOS wins over ASEXPLORER.
            mRunAs = ApplicationRunType.Plain;
            // Runs before the DOS check, so when both keys are present the DOS assignment below
            // replaces this one.
            if (parameters.Has("ASEXPLORER"))
                mRunAs = ApplicationRunType.AsExplorer;
            if (parameters.Has("DOS"))
                mRunAs = ApplicationRunType.FromDos;

            // The variable and file targets of stdout and stderr are read independently, so one
            // stream can go to a variable and a file at once.
            mCaptureStdOutToVariable = !string.IsNullOrEmpty(mStdOutVariable = parameters.GetString("OUTPUTVARIABLE"));
            mCaptureStdOutToFile = !string.IsNullOrEmpty(mStdOutFile = parameters.GetString("OUTPUTFILE"));
            mCaptureStdErrToVariable = !string.IsNullOrEmpty(mStdErrVariable = parameters.GetString("ERRORVARIABLE"));
            mCaptureStdErrToFile = !string.IsNullOrEmpty(mStdErrFile = parameters.GetString("ERRORFILE"));
            // The overwrite flags are read even when their file is empty, although Save writes
            // them only together with their file.
            mOverwriteStdOutFile = parameters.GetBoolean("OVERWRITEOUTPUTFILE");
            mOverwriteStdErrFile = parameters.GetBoolean("OVERWRITEERRORFILE");
        }

        #endregion

        #region Properties

        /// <summary>
        /// Setters store through SetProperty and apply no rules between options. For example,
        /// clearing SingleInstance leaves CompareByName as it was, and Save simply stops writing
        /// it.
        /// </summary>
        public string CommandLine { get { return mCommandLine; } set { SetProperty(ref mCommandLine, value); } }
        public bool SingleInstance { get { return mSingleInstance; } set { SetProperty(ref mSingleInstance, value); } }
        public bool CompareByName { get { return mCompareByName; } set { SetProperty(ref mCompareByName, value); } }
        public WindowStateType WindowState { get { return mWindowState; } set { SetProperty(ref mWindowState, value); } }
        public string StartupFolder { get { return mStartupFolder; } set { SetProperty(ref mStartupFolder, value); } }
        public PostRunAction PostRun { get { return mPostRun; } set { SetProperty(ref mPostRun, value); } }

        /// <summary>
        /// The variable keeps its text while PopulateExitCode is cleared, so ticking the option
        /// again brings it back. Save ignores it in the meantime.
        /// </summary>
        public bool PopulateExitCode { get { return mPopulateExitCode; } set { SetProperty(ref mPopulateExitCode, value); } }
        public string ExitCodeVariable { get { return mExitCodeVariable; } set { SetProperty(ref mExitCodeVariable, value); } }
        public bool TerminateProcess { get { return mTerminateProcess; } set { SetProperty(ref mTerminateProcess, value); } }
        public string TerminateAfterLength { get { return mTerminateAfterLength; } set { SetProperty(ref mTerminateAfterLength, value); } }
        public TimeScaleType TerminateAfterScale { get { return mTerminateAfterScale; } set { SetProperty(ref mTerminateAfterScale, value); } }

        public bool PopulateProcessId { get { return mPopulateProcessId; } set { SetProperty(ref mPopulateProcessId, value); } }
        public string ProcessIdVariable { get { return mProcessIdVariable; } set { SetProperty(ref mProcessIdVariable, value); } }
        public bool PopulateDataset { get { return mPopulateDataset; } set { SetProperty(ref mPopulateDataset, value); } }
        public string DatasetName { get { return mDatasetName; } set { SetProperty(ref mDatasetName, value); } }
        public bool PopulateWindowClass { get { return mPopulateWindowClass; } set { SetProperty(ref mPopulateWindowClass, value); } }
        public string WindowClassVariable { get { return mWindowClassVariable; } set { SetProperty(ref mWindowClassVariable, value); } }
        public bool PopulateWindowHandle { get { return mPopulateWindowHandle; } set { SetProperty(ref mPopulateWindowHandle, value); } }
        public string WindowHandleVariable { get { return mWindowHandleVariable; } set { SetProperty(ref mWindowHandleVariable, value); } }
        public bool PopulateWindowTitle { get { return mPopulateWindowTitle; } set { SetProperty(ref mPopulateWindowTitle, value); } }
        public string WindowTitleVariable { get { return mWindowTitleVariable; } set { SetProperty(ref mWindowTitleVariable, value); } }

        /// <summary>
        /// Of the three RunAs cases, only AsExplorer and FromDos produce a key in Save.
        /// </summary>
        public ApplicationRunType RunAs { get { return mRunAs; } set { SetProperty(ref mRunAs, value); } }
        public bool CaptureStdOutToVariable { get { return mCaptureStdOutToVariable; } set { SetProperty(ref mCaptureStdOutToVariable, value); } }
        public string StdOutVariable { get { return mStdOutVariable; } set { SetProperty(ref mStdOutVariable, value); } }
        public bool CaptureStdOutToFile { get { return mCaptureStdOutToFile; } set { SetProperty(ref mCaptureStdOutToFile, value); } }
        public string StdOutFile { get { return mStdOutFile; } set { SetProperty(ref mStdOutFile, value); } }
        public bool OverwriteStdOutFile { get { return mOverwriteStdOutFile; } set { SetProperty(ref mOverwriteStdOutFile, value); } }
        public bool CaptureStdErrToVariable { get { return mCaptureStdErrToVariable; } set { SetProperty(ref mCaptureStdErrToVariable, value); } }
        public string StdErrVariable { get { return mStdErrVariable; } set { SetProperty(ref mStdErrVariable, value); } }
        public bool CaptureStdErrToFile { get { return mCaptureStdErrToFile; } set { SetProperty(ref mCaptureStdErrToFile, value); } }
        public string StdErrFile { get { return mStdErrFile; } set { SetProperty(ref mStdErrFile, value); } }
        public bool OverwriteStdErrFile { get { return mOverwriteStdErrFile; } set { SetProperty(ref mOverwriteStdErrFile, value); } }

        #endregion

        #region Save

        /// <summary>
        /// Writes the step's parameters as RunEditor does; unticked options write nothing.
        /// </summary>
        public override void Save(AmlParam parameters, object pane)
        {
            // FILE and SINGLEINSTANCE are written on every save; every other key below depends on
            // an option.
            parameters.Set("FILE", mCommandLine);
            parameters.Set("SINGLEINSTANCE", mSingleInstance);
            if (mSingleInstance)
                parameters.Set("COMPAREBYNAME", mCompareByName);
            // ShowWindow is the load default, so it is not stored.
            if (mWindowState != WindowStateType.ShowWindow)
                parameters.Set("WINDOWSTARTUP", mWindowState);
            parameters.Set("DEFAULTFOLDER", mStartupFolder, false);
            // WAITFORINPUT is only written when false, because a missing key already reads as true.
            if (mPostRun == PostRunAction.DoNotWait)
                parameters.Set("WAITFORINPUT", false, true);
            // WAITFOREND is written on every save, true only for WaitForCompletion. Together with
            // the conditional WAITFORINPUT, the constructor can rebuild all three choices.
            // Example: DoNotWait writes WAITFORINPUT=false and WAITFOREND=false.
            parameters.Set("WAITFOREND", mPostRun == PostRunAction.WaitForCompletion);
            // RESULTVARIABLE is written only when the option is ticked. Because the constructor
            // ticks the option on the key's presence, an unticked option writes no key and reloads
            // unticked, even if a variable name was typed.
            if (mPopulateExitCode)
                parameters.Set("RESULTVARIABLE", mExitCodeVariable);
            if (mTerminateProcess)
            {
                // The flag is written only as true. When the option is unticked, neither the flag
                // nor the length and scale are written.
                parameters.Set("TERMINATEAFTERTIMEOUT", true);
                parameters.Set("TERMINATEAFTERTIMEOUTLENGTH", mTerminateAfterLength);
                // GetParameter is the reverse of the GetFromParameter call in the constructor.
                parameters.Set("TERMINATEAFTERTIMEOUTSCALE", mTerminateAfterScale.GetParameter());
            }

            // The constructor ticks these options from a non-empty value, but Save writes the
            // value whenever the option is ticked, regardless of its text.
            if (mPopulateProcessId)
                parameters.Set("PROCESSIDVARIABLE", mProcessIdVariable);
            if (mPopulateDataset)
                parameters.Set("RESULTDATASET", mDatasetName);
            if (mPopulateWindowClass)
                parameters.Set("WINDOWCLASSVARIABLE", mWindowClassVariable);
            if (mPopulateWindowHandle)
                parameters.Set("WINDOWHANDLEVARIABLE", mWindowHandleVariable);
            if (mPopulateWindowTitle)
                parameters.Set("WINDOWTITLEVARIABLE", mWindowTitleVariable);

            // Plain is represented by the absence of both ASEXPLORER and DOS.
            switch (mRunAs)
            {
                // Plain has no case here, so it writes neither key. The constructor then finds
                // neither key and restores Plain.
                case ApplicationRunType.AsExplorer:
                    parameters.Set("ASEXPLORER", true);
                    break;
                // This switch writes at most one of ASEXPLORER and DOS, so the rule that DOS wins
                // in the constructor matters only for steps that carry both keys.
                case ApplicationRunType.FromDos:
                    parameters.Set("DOS", true);
                    break;
            }

            if (mCaptureStdOutToVariable)
                parameters.Set("OUTPUTVARIABLE", mStdOutVariable);
            // The overwrite flags are only saved together with their files.
            if (mCaptureStdOutToFile)
            {
                parameters.Set("OUTPUTFILE", mStdOutFile);
                // Because the flag is written only with its file, unticking file capture drops the
                // overwrite choice from the stored step.
                parameters.Set("OVERWRITEOUTPUTFILE", mOverwriteStdOutFile);
            }

            if (mCaptureStdErrToVariable)
                parameters.Set("ERRORVARIABLE", mStdErrVariable);
            // Stderr follows the same pattern as stdout above: the variable and the file are
            // written separately, and the overwrite flag is written only with the file.
            if (mCaptureStdErrToFile)
            {
                parameters.Set("ERRORFILE", mStdErrFile);
                parameters.Set("OVERWRITEERRORFILE", mOverwriteStdErrFile);
            }
        }

        #endregion
    }
}
