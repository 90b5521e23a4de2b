using System;
using System.Collections.Generic;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Data holder only; ItemsSource is null until someone assigns a list.
    /// </summary>
    public class GridViewDistinctValuesLoadingEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Gets the column for which the distinct values are queried.
        /// </summary>
        public GridViewDataColumn Column { get; set; }
        /// <summary>
        /// Gets the collection of distinct values.
        /// </summary>
        public List<Object> ItemsSource { get; set; }

        #endregion
    }
}
