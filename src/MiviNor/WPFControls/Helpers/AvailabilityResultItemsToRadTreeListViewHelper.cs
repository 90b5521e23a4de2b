/*
 * Turns an AvailabilityViewModel set on a RadTreeListView into generated columns and rows. Setting
 * the attached AvailabilityData property clears the columns, builds one column per distinct key
 * across all item dictionaries, and sets an ExpandoObject row per item keyed by generated names
 * ("column0", "column1", ...). Headers show the key text plus, for a GlobalAvailabilityViewModel,
 * an image looked up by that text. The brand column is dropped when items hold at most one
 * distinct brand value, and brand enum values in cells are replaced by the matching brand image.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.ViewModels;
using Telerik.Windows.Controls;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Enum;

namespace MiviNor.WPFControls.Helpers
{
    public class AvailabilityResultItemsToRadTreeListViewHelper
    {
        #region Attached Dependency Properties

        /// <summary>
        /// The brand column is found by this localized text, so it must equal the key the item
        /// dictionaries use for the brand value.
        /// </summary>
        private static readonly string _brandColumnKey = Resource.Brand;
        /// <summary>
        /// The change callback rebuilds the whole grid each time a new view model is set on a
        /// RadTreeListView.
        /// </summary>
        public static readonly DependencyProperty AvailabilityDataProperty =
            DependencyProperty.RegisterAttached("AvailabilityData", typeof(AvailabilityViewModel),
                typeof(AvailabilityResultItemsToRadTreeListViewHelper),
                new FrameworkPropertyMetadata(new PropertyChangedCallback(OnViewModelChangedCallback)));

        public static void SetAvailabilityData(DependencyObject element, AvailabilityViewModel value)
        {
            element.SetValue(AvailabilityDataProperty, value);
        }

        public static AvailabilityViewModel GetAvailabilityData(DependencyObject element)
        {
            return (AvailabilityViewModel)element.GetValue(AvailabilityDataProperty);
        }

        #endregion

        #region Grid View Event Handlers

        private static void OnViewModelChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is RadTreeListView listView))
            {
                return;
            }

            // A null value leaves the existing columns and rows in place, so clearing the property
            // does not empty the grid.
            if (!(e.NewValue is AvailabilityViewModel viewModel))
            {
                return;
            }

            InitializeRadTreeListView(listView, viewModel);
        }

        public static void InitializeRadTreeListView(RadTreeListView listView, AvailabilityViewModel availabilityViewModel)
        {
            // Only the global view model supplies location images; for any other view model this
            // is null and headers are text only.
            var locationToImageId = (availabilityViewModel as GlobalAvailabilityViewModel)?.LocationToImage;

            var columns = GetColumns(availabilityViewModel.ItemToColumnInfoKeyValuePair);
            listView.Columns.Clear();
            CreateGridViewColumns(listView, columns, locationToImageId);
            // Columns are rebuilt on every view model change, so the data source
            // must match the current columns.
            listView.ItemsSource = GetListViewItemSource(availabilityViewModel.ItemToColumnInfoKeyValuePair, columns);
        }

        private static ObservableCollection<IDictionary<string, object>> GetListViewItemSource(List<Dictionary<string, object>> itemToColumnInfoKeyValuePair,
            Dictionary<string, string> columns)
        {
            // Each row gets an entry for every column, with null where the item lacks that key:
            // items {A:1} and {B:2} give columns column0→A and column1→B, and rows {column0:1,
            // column1:null} and {column0:null, column1:2}.
            var observableCollection = new ObservableCollection<IDictionary<string, object>>();

            foreach (var dict in itemToColumnInfoKeyValuePair)
            {
                IDictionary<string, object> expandoObject = new ExpandoObject();

                observableCollection.Add(expandoObject);

                foreach (var col in columns)
                {
                    // ExpandoObject's Add throws on a duplicate key, so an existing key is skipped
                    // rather than added again.
                    if (expandoObject.ContainsKey(col.Key))
                    {
                        continue;
                    }

                    object value = dict.GetValueOrDefault(col.Value);

                    //Color values for few Brands are not loading in eCommerce where the values supposed to be displayed on top of Color option.
                    // The logo image id is sent as key and the value is sent as Brands as enum, this needs to be converted to corresponding element.
                    if (col.Value == _brandColumnKey && value is Brand brand && 
                        brand != Brand.All)
                    {
                        // A brand with no matching branding entry becomes null; Brand.All keeps
                        // the enum value.
                        value = ClientBranding.Instance.Brands.FirstOrDefault(b => b.Brand == brand)?.Image;
                    }

                    expandoObject.Add(col.Key, value);
                }
            }

            return observableCollection;
        }

        private static void CreateGridViewColumns(RadTreeListView listView, Dictionary<string, string> columns,
            IReadOnlyDictionary<string, BrandedImageId> locationToImageId)

        {
            foreach (var col in columns)
            {
                // Tag keeps the generated key and the header text together so the column can be
                // matched to its row values.
                var column = new GridViewDataColumn
                {
                    Header = GetColumnHeader(col.Value, locationToImageId),
                    Tag = col

                };

                listView.Columns.Add(column);
            }
        }

        private static Dictionary<string, string> GetColumns(List<Dictionary<string, object>> itemToColumnInfoKeyValuePair)
        {
            var newDict = new Dictionary<string, string>();

            // Distinct keeps the first-seen order, so column order follows the order keys first
            // appear in the items.
            var cols = itemToColumnInfoKeyValuePair
                .SelectMany(param => param.Keys)
                .Select(g => g)
                .Distinct()
                .ToList(); //get unique column names.


            //if this condition is satisfied this implies that its a NON- Premium brand..hence no need to show Brand column.
            //so removing the brand column explicitly.
            if (itemToColumnInfoKeyValuePair.Select(dict => dict.GetValueOrDefault(_brandColumnKey)).Distinct().Count() <= 1)
            {
                cols.Remove(_brandColumnKey);
            }

            for (int i = 0; i < cols.Count; i++)
            {
                if (!newDict.ContainsKey(cols[i]))
                {
                    newDict.Add("column" + i, cols[i]);
                }
            }

            return newDict;
        }

        private static GridViewColumnHeader GetColumnHeader(string headerText, IReadOnlyDictionary<string, BrandedImageId> locationToImageId)
        {
            return new GridViewColumnHeader
            {
                Content = headerText,
                Image = GetLocationImageSource(headerText, locationToImageId)?.ToString()
            };
        }
        
        private static ImageSource GetLocationImageSource(string locationStr, IReadOnlyDictionary<string, BrandedImageId> locationToImageId)
        {
            if (locationToImageId != null && locationToImageId.TryGetValue(locationStr, out var brandedImageId))
            {
                var brand = brandedImageId.Brand;
                var imageId = brandedImageId.ImageId;

                // An image is only looked up for a positive id and a concrete brand; a lookup or
                // bitmap failure is swallowed and yields null, so the header falls back to text.
                if (imageId > 0 && brand != Brand.EMPTY && brand != Brand.All)
                {
                    try
                    {
                        return new BitmapImage(ApplicationObjectsProvider.Instance.Get<IImageCacheService>().FindSynchronous(imageId, MiviNor.Enumerations.Constants.ImageGroup.All, brand));
                    }
                    catch
                    {
                        // ignore
                    }
                }
            }

            return null;
        }
        
        #endregion
    }
}
