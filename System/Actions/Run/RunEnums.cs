namespace BelveNex.Plugins.SystemPlugin.Actions.Run
{
    /// <summary>How the program is started; the split view and RunEditor name the same three ways.</summary>
    public enum ApplicationRunType
    {
        Plain,
        AsExplorer,
        FromDos,
        Asynchronous = Plain,
        WaitForCompletion = AsExplorer,
        WaitForReturn = FromDos
    }

    /// <summary>The state of the program's window; ShowWindow (Normal) is the default.</summary>
    public enum WindowStateType
    {
        ShowWindow,
        MinimizeWindow,
        MaximizeWindow,
        HideWindow,
        Normal = ShowWindow,
        Minimized = MinimizeWindow,
        Maximized = MaximizeWindow,
        Hidden = HideWindow
    }

    /// <summary>A unit of time; Minutes is the default.</summary>
    public enum TimeScaleType
    {
        Minutes,
        Milliseconds,
        Seconds,
        Hours,
        Days
    }

    /// <summary>What the step waits for after the program starts; waiting for input is the default.</summary>
    public enum PostRunAction
    {
        WaitForInput,
        DoNotWait,
        WaitForCompletion,
        WaitForReturn,
        TerminateAfterTimeout
    }
}
