using System.Collections.ObjectModel;
using Telerik.Windows.Controls;

namespace System.Windows
{
    /// <summary>
    ///     Represents the collection of GridViewColumn objects at the current level.
    /// </summary>
    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
        #region Properties

        /// <summary>
        ///     Gets the collection item with the specified column unique name.
        /// </summary>
        public GridViewColumn this[string columnUniqueName]
        {
            get
            {
                // Linear scan that returns the first column whose UniqueName matches exactly,
                // case-sensitive. Null entries are skipped, and no match yields null.
                foreach (GridViewColumn column in this)
                {
                    if (column != null && column.UniqueName == columnUniqueName)
                    {
                        return column;
                    }
                }

                return null;
            }
        }

        #endregion
    }
}
