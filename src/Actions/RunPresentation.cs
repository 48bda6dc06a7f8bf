/*
 * Supplies the icons for RunAction and builds a StartMenu object for it on demand. The attribute
 * ties the class to RunAction. The StartMenu property creates its object on first read and returns
 * that same instance afterwards, while the icon properties call the helper on every read.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Xaml;

using BelveNex.Plugins;
using BelveNex.Plugins.UI;
using BelveNex.Plugins.SystemPlugin.Actions;
using AS = BelveNex.Resources.Plugins.SystemPlugin;

namespace BelveNex.Plugins.SystemPlugin.UI.Actions
{
    [ActionPresentation(Presents = typeof(RunAction))]
    public class RunPresentation : ActionPresentation
    {
        #region Constructors

        public RunPresentation()
        {
            // Null marks the menu as not yet built, so the first StartMenu read creates it.
            mStartMenu = null;
        }

        #endregion

        public Run.StartMenu.StartMenu StartMenu
        {
            get
            {
                // Building on first read delays the cost until a caller needs the menu, and later
                // reads share one instance.
                if(mStartMenu == null)
                    mStartMenu = new Run.StartMenu.StartMenu();

                return mStartMenu;
            }
        }

        public override Icon ActionIcon16 { get { return IconHelper.GetSize16(AS.R.ActionRun); } }
        public override Icon ActionIcon32 { get { return IconHelper.GetSize32(AS.R.ActionRun); } }
        public override Icon ActionIcon48 { get { return IconHelper.GetSize48(AS.R.ActionRun); } }
        public override Icon ActionIcon64 { get { return IconHelper.GetSize64(AS.R.ActionRun); } }

        #region Variables

        Run.StartMenu.StartMenu mStartMenu;

        #endregion
    }
}
