namespace BelveNex.Plugins.SystemPlugin.Actions.Processes
{
    /// <summary>The computer whose processes a step acts on.</summary>
    public enum ProcessLocality
    {
        Local,
        Remote
    }

    /// <summary>How a step finds the process it acts on.</summary>
    public enum ProcessCriteria
    {
        /// <summary>By the name it was started under, as the process lists show it.</summary>
        ByStartDisplayName,
        ByProcessId,
        /// <summary>Every running process (the get-information step only).</summary>
        AllProcesses
    }

    /// <summary>The order in which a process loop visits the processes, by name.</summary>
    public enum SortOrder
    {
        None,
        Ascending,
        Descending
    }

    /// <summary>How the end-process step ends the process it finds.</summary>
    public enum TerminationType
    {
        /// <summary>The process alone.</summary>
        Process,
        /// <summary>The process and the processes it started.</summary>
        ProcessTree
    }
}
