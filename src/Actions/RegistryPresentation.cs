/*
 * Supplies the registry action's icon at 16, 32, 48 and 64 pixels, each taken from the single
 * R.ActionRegistry resource by IconHelper.
 */
using BelveNex.Plugins.UI;
using BelveNex.Resources.Plugins.SystemPlugin;
using System.Drawing;

namespace BelveNex.Plugins.SystemPlugin.UI.Actions
{
    /// <summary>
    /// Presents names RegistryAction as the action these icons belong to.
    /// </summary>
    [ActionPresentation(Presents=typeof(BelveNex.Plugins.SystemPlugin.Actions.RegistryAction))]
    public class RegistryPresentation : ActionPresentation
    {
        /// <summary>
        /// Each read calls IconHelper again, and no icon is cached here.
        /// </summary>
        public override System.Drawing.Icon ActionIcon16 { get { return IconHelper.GetSize16(R.ActionRegistry); } }
        public override System.Drawing.Icon ActionIcon32 { get { return IconHelper.GetSize32(R.ActionRegistry); } }
        public override System.Drawing.Icon ActionIcon48 { get { return IconHelper.GetSize48(R.ActionRegistry); } }
        public override System.Drawing.Icon ActionIcon64 { get { return IconHelper.GetSize64(R.ActionRegistry); } }
    }
}
