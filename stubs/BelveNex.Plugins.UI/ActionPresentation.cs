// Stand-in for the host's presentation contracts: the action's icons and settings key, the
// attributes by which the host finds a plug-in's presentations, and IconHelper.
using System;
using System.Drawing;
using Microsoft.Win32;

namespace BelveNex.Plugins.UI
{
    public abstract class ActionPresentation
    {
        public abstract Icon ActionIcon16 { get; }
        public abstract Icon ActionIcon32 { get; }
        public abstract Icon ActionIcon48 { get; }
        public abstract Icon ActionIcon64 { get; }

        /// <summary>The action's settings key under HKEY_CURRENT_USER.</summary>
        public RegistryKey GetRegistryKey(bool writable)
        {
            string path = @"Software\BelveNex\Plugins\" + GetType().FullName;
            return writable ? Registry.CurrentUser.CreateSubKey(path) : Registry.CurrentUser.OpenSubKey(path);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActionPresentationAttribute : Attribute
    {
        public Type Presents { get; set; }
    }

    /// <summary>The part of a split editor a pane shows; 0 (unset) is the single editor.</summary>
    public enum ActivityEditorView
    {
        Overview = 1,
        Detail = 2
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityPresentationAttribute : Attribute
    {
        public Type Presents { get; set; }
        public bool AutowireBinder { get; set; }
        public ActivityEditorView EditorView { get; set; }
    }

    public static class IconHelper
    {
        public static Icon GetSize16(Icon icon) { return new Icon(icon, 16, 16); }
        public static Icon GetSize32(Icon icon) { return new Icon(icon, 32, 32); }
        public static Icon GetSize48(Icon icon) { return new Icon(icon, 48, 48); }
        public static Icon GetSize64(Icon icon) { return new Icon(icon, 64, 64); }
    }
}
