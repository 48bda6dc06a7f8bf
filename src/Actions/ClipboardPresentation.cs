/*
 * Supplies the clipboard action's icon at 16, 32, 48 and 64 pixels, all taken from the one
 * R.ActionClipboard resource through IconHelper.
 */
using BelveNex.Plugins.UI;
using BelveNex.Resources.Plugins.SystemPlugin;
using System.Drawing;

namespace BelveNex.Plugins.SystemPlugin.UI.Actions
{
    /// <summary>
    /// Presents names ClipboardAction as the action these icons belong to.
    /// </summary>
    [ActionPresentation(Presents=typeof(BelveNex.Plugins.SystemPlugin.Actions.ClipboardAction))]
    public class ClipboardPresentation : ActionPresentation
    {
        /// <summary>
        /// Each read calls IconHelper afresh, and nothing here caches the returned icon.
        /// </summary>
        public override System.Drawing.Icon ActionIcon16 { get { return IconHelper.GetSize16(R.ActionClipboard); } }
        public override System.Drawing.Icon ActionIcon32 { get { return IconHelper.GetSize32(R.ActionClipboard); } }
        public override System.Drawing.Icon ActionIcon48 { get { return IconHelper.GetSize48(R.ActionClipboard); } }
        public override System.Drawing.Icon ActionIcon64 { get { return IconHelper.GetSize64(R.ActionClipboard); } }
    }
}
