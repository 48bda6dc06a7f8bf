namespace BelveNex.Plugins.SystemPlugin.Actions.Services
{
    /// <summary>
    /// What the computer does when an installed service fails to start (the Win32 error control
    /// values).
    /// </summary>
    public enum ServiceErrorControl
    {
        Ignore = 0,
        Normal = 1,
        Severe = 2,
        Critical = 3
    }
}
