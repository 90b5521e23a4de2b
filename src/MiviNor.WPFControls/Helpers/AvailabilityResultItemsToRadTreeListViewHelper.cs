/*
 * Turns an AvailabilityViewModel's list of row dictionaries into RadTreeListView columns and rows
 * whenever the attached AvailabilityData property is set on a RadTreeListView. GetColumns first
 * collects every distinct key across all rows and gives each a generated member name.
 * CreateGridViewColumns then rebuilds the grid's columns from that map, and GetListViewItemSource
 * builds one ExpandoObject per row whose members use those same generated names, so each cell
 * template binds to the matching value. The fixed "OrderNumber" key is handled on its own in all
 * three steps and always forms the first column.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using MiviNor.Client.Infrastructure.ViewModels;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace MiviNor.WPFControls.Helpers
{
    /// <summary>
    /// This class helps binding of AvailabilityResult items to RadTreeListView
    /// </summary>
    public class AvailabilityResultItemsToRadTreeListViewHelper
    {
        #region Public Attached Property

        /// <summary>
        /// Setting this on any other element, or setting it to null, changes nothing, because the
        /// callback only acts on a RadTreeListView with a non-null view model.
        /// </summary>
        public static readonly DependencyProperty AvailabilityDataProperty =
            DependencyProperty.RegisterAttached(name: "AvailabilityData",
                                                propertyType: typeof(AvailabilityViewModel),
                                                ownerType: typeof(AvailabilityResultItemsToRadTreeListViewHelper),
                                                defaultMetadata: new FrameworkPropertyMetadata(
                                                    propertyChangedCallback:
                                                    new PropertyChangedCallback(
                                                        OnViewModelChangedCallback)));

        public static void SetAvailabilityData(DependencyObject element, AvailabilityViewModel value)
        {
            element.SetValue(dp: AvailabilityDataProperty, value: value);
        }

        public static AvailabilityViewModel GetAvailabilityData(DependencyObject element)
        {
            return (AvailabilityViewModel) element.GetValue(dp: AvailabilityDataProperty);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// call when AvailabilityData property is changed.
        /// </summary>
        /// <param name="d">reference object</param>
        /// <param name="e">property changed event args.</param>
        private static void OnViewModelChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var radTreeListView = d as RadTreeListView;
            var availabilityViewModel = e.NewValue as AvailabilityViewModel;
            if (radTreeListView == null || availabilityViewModel == null)
            {
                return;
            }

            InitializeRadTreeListView(listView: radTreeListView, availabilityViewModel: availabilityViewModel);
        }

        /// <summary>
        /// create columns and organize data inside cells
        /// </summary>
        /// <param name="listView">RadTree List View</param>
        /// <param name="availabilityViewModel">availability view model</param>
        private static void InitializeRadTreeListView(RadTreeListView listView,
                                                       AvailabilityViewModel availabilityViewModel)
        {
            // Columns are computed once and shared by both steps below, so the generated member
            // names in the cell templates match those on the row objects.
            var columns = GetColumns(
                itemToColumnInfoKeyValuePair: availabilityViewModel.ItemToColumnInfoKeyValuePair);
            CreateGridViewColumns(listView: listView, columns: columns);
            listView.ItemsSource = GetListViewItemSource(
                itemToColumnInfoKeyValuePair: availabilityViewModel.ItemToColumnInfoKeyValuePair,
                columns: columns);
        }

        /// <summary>
        /// prepare the collection which should be bind with ItemsSource property of RadTreeListView
        /// </summary>
        /// <param name="itemToColumnInfoKeyValuePair">available result item</param>
        /// <param name="columns">list of column names</param>
        /// <returns>list of dynamic objects</returns>
        private static ObservableCollection<object> GetListViewItemSource(
            List<Dictionary<string, object>> itemToColumnInfoKeyValuePair, Dictionary<string, string> columns)
        {
            var observableCollection = new ObservableCollection<object>();
            foreach (var itemToColumnInfoKeyValue in itemToColumnInfoKeyValuePair)
            {
                // Used through IDictionary so members can be added under runtime names; bindings
                // such as {Binding column1} then resolve against these members.
                IDictionary<string, object> dynamicListViewItemSource = new System.Dynamic.ExpandoObject();
                observableCollection.Add(item: dynamicListViewItemSource);
                // Every row must hold an "OrderNumber" key; the indexer throws
                // KeyNotFoundException otherwise.
                dynamicListViewItemSource.Add(key: "OrderNumber",
                                              value: itemToColumnInfoKeyValue[key: "OrderNumber"]);
                foreach (var columnKeyPair in columns)
                {
                    // Skips the "OrderNumber" entry of columns, already added above, since adding
                    // a duplicate key to the expando would throw.
                    if (!dynamicListViewItemSource.ContainsKey(key: columnKeyPair.Key))
                    {
                        // Keys missing from this row become null cells; e.g. row {OrderNumber: 1,
                        // Tool: "A"} with columns column1→Tool and column2→Qty gives {OrderNumber:
                        // 1, column1: "A", column2: null}.
                        dynamicListViewItemSource.Add(key: columnKeyPair.Key,
                                                      value: itemToColumnInfoKeyValue.ContainsKey(key: columnKeyPair.Value)
                                                                 ? itemToColumnInfoKeyValue[
                                                                     key: columnKeyPair.Value]
                                                                 : null);
                    }
                }
            }

            return observableCollection;
        }

        /// <summary>
        /// create columns
        /// </summary>
        /// <param name="listView">list view</param>
        /// <param name="columns">the columns to create</param>
        private static void CreateGridViewColumns(RadTreeListView listView, Dictionary<string, string> columns)
        {
            // Clearing first lets a new view model replace the old columns rather than append to
            // them.
            listView.Columns.Clear();
            var createdColumns = new HashSet<string>();

            // The order number column has an empty header and always comes first; createdColumns
            // records its key so the matching entry from GetColumns is skipped in the loop.
            GridViewColumn orderNumberColumn = new GridViewDataColumn
            {
                Header = string.Empty,
                DataMemberBinding = new Binding(path: "OrderNumber"),
                Tag = "OrderNumber"
            };
            createdColumns.Add(item: "OrderNumber");
            listView.Columns.Add(item: orderNumberColumn);

            foreach (var column in columns)
            {
                if (createdColumns.Contains(item: column.Key))
                {
                    continue;
                }

                // The cell template binds to the generated member name (column.Key), while the
                // header shows the original key (column.Value).
                var dynamicCellTemplateXaml =
                    "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'>" +
                    $"<ContentControl Content='{{Binding {column.Key}}}'/>" +
                    "</DataTemplate>";
                // XamlReader.Load parses the template from UTF-8 bytes; the stream is only needed
                // during parsing.
                using (var memoryStream = new MemoryStream(buffer: Encoding.UTF8.GetBytes(s: dynamicCellTemplateXaml)))
                {
                    var dataTemplate = (DataTemplate) XamlReader.Load(stream: memoryStream);
                    // Tag keeps the whole pair of generated name and original key.
                    GridViewColumn dynamicColumn = new GridViewDataColumn
                    {
                        Header = column.Value,
                        CellTemplate = dataTemplate,
                        Tag = column
                    };
                    createdColumns.Add(item: column.Key);
                    listView.Columns.Add(item: dynamicColumn);
                }
            }
        }

        /// <summary>
        /// gets the ordered columns from the unordered tool information key value pair.
        /// </summary>
        /// <param name="itemToColumnInfoKeyValuePair">unordered tool information key pair</param>
        /// <returns>ordered columns</returns>
        private static Dictionary<string, string> GetColumns(
            List<Dictionary<string, object>> itemToColumnInfoKeyValuePair)
        {
            var orderedColumns = new Dictionary<string, string>();
            // Distinct keeps the first occurrence of each key, so keys stay in the order in which
            // they first appear while scanning the rows in order.
            var unOrderedColumns = itemToColumnInfoKeyValuePair.SelectMany(selector: param => param.Keys).Select(selector: g => g).Distinct().ToList();
            orderedColumns.Add(key: "OrderNumber", value: string.Empty);
            for (int i = 0; i < unOrderedColumns.Count; i++)
            {
                // A raw "OrderNumber" key is skipped here, since it is already in the map.
                if (!orderedColumns.ContainsKey(key: unOrderedColumns[i]))
                {
                    // The index i also counts skipped keys, so names can have gaps; e.g. keys
                    // [OrderNumber, Tool, Qty] give OrderNumber→"", column1→Tool, column2→Qty.
                    orderedColumns.Add(key: $"column{i}", value: unOrderedColumns[i]);
                }
            }

            return orderedColumns;
        }
        #endregion
    }
}
