namespace BelveNex.Plugins.SystemPlugin.UI.Controls
{
    /// <summary>
    /// One entry of the QueryBuilder's value list: a condition such as "Name = 'x'" (Child), shown,
    /// filtered and added to the WHERE clause, under the header of the instance it was read from
    /// (ItemType, "Object N").
    /// </summary>
    public class ValueItem
    {
        public ValueItem(string child, string itemType)
        {
            Child = child;
            ItemType = itemType;
        }

        public string Child { get; private set; }

        public string ItemType { get; private set; }

        /// <summary>The condition, as the value search box's Enter matches it.</summary>
        public override string ToString()
        {
            return Child;
        }
    }
}
