/*
 * Supplies the icons for ServicesAction. The attribute links this presentation to that action, and
 * the four overrides return sizes 16, 32, 48 and 64 from one shared resource.
 */
using System.Drawing;
using AS = BelveNex.Resources.Plugins.SystemPlugin;

using BelveNex.Plugins.SystemPlugin.Actions;
using BelveNex.Plugins.UI;

namespace BelveNex.Plugins.SystemPlugin.UI.Actions
{
    [ActionPresentation(Presents = typeof(ServicesAction))]
    public class ServicesPresentation : ActionPresentation
    {
        #region Properties

        /// <summary>
        /// Each size is fetched from the helper on every read, with no caching here.
        /// </summary>
        public override Icon ActionIcon16 { get { return IconHelper.GetSize16(AS.R.ActionServices); } }
        public override Icon ActionIcon32 { get { return IconHelper.GetSize32(AS.R.ActionServices); } }
        public override Icon ActionIcon48 { get { return IconHelper.GetSize48(AS.R.ActionServices); } }
        public override Icon ActionIcon64 { get { return IconHelper.GetSize64(AS.R.ActionServices); } }

        #endregion
    }
}
