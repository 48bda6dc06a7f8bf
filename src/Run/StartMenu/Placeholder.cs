namespace BelveNex.Plugins.SystemPlugin.UI.Run.StartMenu
{
    /// <summary>
    /// The child of a folder that is not loaded yet, so the folder shows as expandable until
    /// <see cref="StartMenuFolder.Expand"/> replaces it with the folder's items.
    /// </summary>
    public class Placeholder : IStartMenuItem
    {
        #region Constants and Fields

        private readonly StartMenuFolder mParent;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Placeholder"/> class.
        /// </summary>
        /// <param name="parent">The folder that holds it.</param>
        public Placeholder(StartMenuFolder parent)
        {
            mParent = parent;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the folder that holds the placeholder.
        /// </summary>
        public StartMenuFolder Parent
        {
            get { return mParent; }
        }

        #endregion

        #region IStartMenuItem Members

        public string Label
        {
            get { return string.Empty; }
        }

        public ItemType ItemType
        {
            get { return ItemType.Placeholder; }
        }

        #endregion
    }
}
