/*
 * Holds the settings of a step that loops over processes. The constructor reads every value, Save
 * writes the values back, and ProcessBinder supplies the computer and remote account. The
 * variable, the dataset and the two masks each pair with an on/off property. In Save, that
 * property decides whether its value is kept.
 */
using BelveNex.Plugins.SystemPlugin.Actions.Processes;

namespace BelveNex.Plugins.SystemPlugin.Binders.Processes
{
    /// <summary>
    /// Loops over the running processes, optionally filtered by include and exclude masks and
    /// sorted, handing each one to a variable and/or a dataset.
    /// </summary>
    public class LoopProcessesBinder : ProcessBinder
    {
        #region Fields

        bool mPopulateVariable;
        string mVariableName;
        bool mPopulateDataset;
        string mDataset;
        bool mIsIncludeMaskSet;
        string mIncludeMask;
        bool mIsExcludeMaskSet;
        string mExcludeMask;
        SortOrder mSortOrder;

        #endregion

        /// <summary>
        /// Each value is read whatever its on/off key says, so the editor shows a stored value even
        /// when its option is off. Keys differ from property names: VARIABLE is VariableName,
        /// USEINCLUDEMASK is IsIncludeMaskSet and USEEXCLUDEMASK is IsExcludeMaskSet.
        /// </summary>
        public LoopProcessesBinder(AmlParam parameters)
            : base(parameters)
        {
            mPopulateVariable = parameters.GetBoolean("POPULATEVARIABLE");
            mVariableName = parameters.GetString("VARIABLE");
            mPopulateDataset = parameters.GetBoolean("POPULATEDATASET");
            mDataset = parameters.GetString("DATASET");
            mIsIncludeMaskSet = parameters.GetBoolean("USEINCLUDEMASK");
            mIncludeMask = parameters.GetString("INCLUDEMASK");
            mIsExcludeMaskSet = parameters.GetBoolean("USEEXCLUDEMASK");
            mExcludeMask = parameters.GetString("EXCLUDEMASK");
            mSortOrder = parameters.GetEnum<SortOrder>("SORTORDER", true);
        }

        #region Properties

        public bool PopulateVariable
        {
            get { return mPopulateVariable; }
            set { SetProperty(ref mPopulateVariable, value); }
        }

        public string VariableName
        {
            get { return mVariableName; }
            set { SetProperty(ref mVariableName, value); }
        }

        public bool PopulateDataset
        {
            get { return mPopulateDataset; }
            set { SetProperty(ref mPopulateDataset, value); }
        }

        public string Dataset
        {
            get { return mDataset; }
            set { SetProperty(ref mDataset, value); }
        }

        public bool IsIncludeMaskSet
        {
            get { return mIsIncludeMaskSet; }
            set { SetProperty(ref mIsIncludeMaskSet, value); }
        }

        public string IncludeMask
        {
            get { return mIncludeMask; }
            set { SetProperty(ref mIncludeMask, value); }
        }

        public bool IsExcludeMaskSet
        {
            get { return mIsExcludeMaskSet; }
            set { SetProperty(ref mIsExcludeMaskSet, value); }
        }

        public string ExcludeMask
        {
            get { return mExcludeMask; }
            set { SetProperty(ref mExcludeMask, value); }
        }

        public SortOrder SortOrder
        {
            get { return mSortOrder; }
            set { SetProperty(ref mSortOrder, value); }
        }

        #endregion

        /// <summary>Each value is written only when its option is on.</summary>
        public override void Save(AmlParam parameters, object pane)
        {
            // The base writes LOCALITY first, and it writes the remote account only when Locality
            // is Remote.
            base.Save(parameters, pane);
            // For example, with PopulateVariable false and VariableName "x", this writes
            // POPULATEVARIABLE as false and no VARIABLE key. The typed name is therefore not
            // stored by this save.
            parameters.Set("POPULATEVARIABLE", PopulateVariable);
            if (PopulateVariable)
                parameters.Set("VARIABLE", VariableName, false);
            parameters.Set("POPULATEDATASET", PopulateDataset);
            if (PopulateDataset)
                parameters.Set("DATASET", Dataset, false);
            // The same pairing holds for the masks: the flag is written every time, and the mask
            // text only when its flag is true.
            parameters.Set("USEINCLUDEMASK", IsIncludeMaskSet);
            if (IsIncludeMaskSet)
                parameters.Set("INCLUDEMASK", IncludeMask, false);
            parameters.Set("USEEXCLUDEMASK", IsExcludeMaskSet);
            if (IsExcludeMaskSet)
                parameters.Set("EXCLUDEMASK", ExcludeMask, false);
            // The sort order has no on/off property and is written on every save.
            parameters.Set("SORTORDER", SortOrder);
        }
    }
}
