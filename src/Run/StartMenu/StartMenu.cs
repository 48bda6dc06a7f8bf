using System.Collections.Generic;
using System.Collections.ObjectModel;
using BelveNex.Resources.Plugins.SystemPlugin;

namespace BelveNex.Plugins.SystemPlugin.UI.Run.StartMenu
{
    /// <summary>
    /// The roots the start-menu picker shows: the Programs folder and the Control Panel folder.
    /// </summary>
    public class StartMenu
    {
        #region Constants and Fields

        private readonly ReadOnlyCollection<StartMenuFolder> mItems;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="StartMenu"/> class.
        /// </summary>
        public StartMenu()
        {
            mItems = new ReadOnlyCollection<StartMenuFolder>(new StartMenuFolder[]
            {
                StartMenuFolder.CreateRoot(),
                new ControlPanelFolder()
            });
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the root folders.
        /// </summary>
        public ReadOnlyCollection<StartMenuFolder> Items
        {
            get { return mItems; }
        }

        #endregion

        #region ControlPanelFolder

        /// <summary>
        /// The Control Panel folder: it has no directories, its items are the applets of the
        /// system folder, loaded when it is first expanded.
        /// </summary>
        private class ControlPanelFolder : StartMenuFolder
        {
            public ControlPanelFolder()
                : base(R.StartMenuControlPanel)
            {
                mMenuItems.Add(new Placeholder(this));
            }

            protected override void LoadItems(List<IStartMenuItem> items)
            {
                items.AddRange(ControlPanelApplet.GetApplets());
                base.LoadItems(items);
            }
        }

        #endregion
    }
}
