/*
 * Supplies the icons shown for EnvironmentVariablesAction. The ActionPresentation attribute ties
 * this class to that action type, and the four overridden properties each return one icon size
 * built from the same resource.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Xaml;

using BelveNex.Plugins;
using BelveNex.Plugins.SystemPlugin.Actions;
using AS = BelveNex.Resources.Plugins.SystemPlugin;
using BelveNex.Plugins.UI;

namespace BelveNex.Plugins.SystemPlugin.UI.Actions
{
    [ActionPresentation(Presents = typeof(EnvironmentVariablesAction))]
    public class EnvironmentVariablesPresentation : ActionPresentation
    {
        #region Properties

        /// <summary>
        /// Each getter calls the helper again on every read; nothing here keeps the icon.
        /// </summary>
        public override Icon ActionIcon16 { get { return IconHelper.GetSize16(AS.R.ActionEnvironmentVariable); } }
        public override Icon ActionIcon32 { get { return IconHelper.GetSize32(AS.R.ActionEnvironmentVariable); } }
        public override Icon ActionIcon48 { get { return IconHelper.GetSize48(AS.R.ActionEnvironmentVariable); } }
        public override Icon ActionIcon64 { get { return IconHelper.GetSize64(AS.R.ActionEnvironmentVariable); } }

        #endregion
    }
}
