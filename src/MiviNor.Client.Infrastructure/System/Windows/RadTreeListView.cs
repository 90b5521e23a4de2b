/*
 * Holds tree-list state as plain properties: columns, sort descriptors, items, selection and data
 * context. FindResource builds a new Style carrying the requested template name. The expand and
 * scroll calls do nothing. Columns can be found by unique name through GridViewColumnCollection.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace System.Windows
{
    public class RadTreeListView : DependencyObject
    {
        /// <summary>
        /// Starts empty, so callers can add descriptors without a null check.
        /// </summary>
        public List<ColumnSortDescriptor> SortDescriptors { get; set; } = new List<ColumnSortDescriptor>();

        /// <summary>
        /// No member of this class raises Loaded or DataLoaded.
        /// </summary>
        public event System.Windows.RoutedEventHandler Loaded;

        public GridViewColumnCollection Columns { get; set; }
        public RadTreeListView()
        {
            Columns = new GridViewColumnCollection();
        }

        public event EventHandler<EventArgs> DataLoaded;
        public bool IsFilteringAllowed
        {
            get; set;
        }

        /// <summary>
        /// A property holding a delegate rather than an event, so assigning it replaces any earlier
        /// handler.
        /// </summary>
        public EventHandler<GridViewDistinctValuesLoadingEventArgs> DistinctValuesLoading { get; set; }

        public IEnumerable<IDictionary<string, object>> ItemsSource
        {
            get; set;
        }

        public object SelectedItem
        {
            get; set;
        }

        public object DataContext
        {
            get; set;
        }

        public object SelectionMode
        {
            get; set;
        }



        public Style FindResource(string templateName)
        {
            // Each call returns a new Style, with no resource lookup.
            var style = new Style();
            style.TemplateName = templateName;
            return style;
        }

        public void ExpandHierarchyItem(ExpandoObject parentObject, bool b)
        {
        }
        public void ExpandHierarchyItem(ExpandoObject parentObject)
        {
        }
        public void ScrollIntoViewAsync(object selectedItem, Action<FrameworkElement> action, bool b)
        {
        }
    }

    /// <summary>
    /// Pairs a grid column with the direction it is sorted in.
    /// </summary>
    public class ColumnSortDescriptor
    {
        public GridViewDataColumn Column { get; set; }
        public ListSortDirection SortDirection { get; set; }
    }
}
