namespace MiviNor.Interface
{
    /// <summary>
    /// Row of a tree shown as a grid, wrapping one key-value item; covariant in T.
    /// </summary>
    public interface IGridTreeDataItem<out T> where T : IKeyValueModel
    {
        /// <summary>
        /// Image Name in content.
        /// </summary>
        string ImageName { get; }

        /// <summary>
        /// Text value of Tree Item.
        /// </summary>
        string FirtKeyValue { get;}

        /// <summary>
        /// TreeDataItem recursive visibility.
        /// </summary>
        bool IsExpanded { get; set; }

        /// <summary>
        /// TreeDataItem selection.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Data item has children.
        /// </summary>
        bool HasChildren { get; }

        /// <summary>
        /// KeyValueItem.
        /// </summary>
        T Item { get; }

        /// <summary>
        /// Indicator of hierarchy level item resides in.
        /// </summary>
        int Level { get; }

        /// <summary>
        /// Determines whether a data item visible in tree or not.
        /// </summary>
        bool IsVisible { get; }
    }

}
