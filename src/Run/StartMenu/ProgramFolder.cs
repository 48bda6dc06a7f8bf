namespace BelveNex.Plugins.SystemPlugin.UI.Run.StartMenu
{
    /// <summary>
    /// A folder of the Programs menu; folders of the same name in the all-users and the user's
    /// start menu are merged into one.
    /// </summary>
    public class ProgramFolder : StartMenuFolder
    {
    }
}
