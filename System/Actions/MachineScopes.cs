namespace BelveNex.Plugins.SystemPlugin.Actions
{
    /// <summary>The computer a step acts on: this one, or another one named by the step.</summary>
    public enum MachineScopes
    {
        Local,
        Remote,
        RemoteMachine = Remote
    }
}
