using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.ViewModels;
using Telerik.Windows.Controls;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Constants;

namespace MiviNor.WPFControls.Helpers
{
    public class ArtworkToolItemsToRadTreeListViewHelper : KeyValueListToRadTreeListViewSourceHelper
    {
        #region Attached Dependency Properties

        public static readonly DependencyProperty ArtworkViewModelProperty =
            DependencyProperty.RegisterAttached("ArtworkViewModel", typeof(ToolItemArtworkPageViewModel), typeof(ArtworkToolItemsToRadTreeListViewHelper),
                new FrameworkPropertyMetadata(OnViewModelChangedCallback));

        /// <summary>
        /// Registered with a change callback, so setting this property runs
        /// PropertyChangedCallback below.
        /// </summary>
        public static readonly DependencyProperty ItemToBeSelectedProperty =
            DependencyProperty.RegisterAttached("ItemToBeSelected", typeof(ToolItemViewModel), typeof(ArtworkToolItemsToRadTreeListViewHelper), new PropertyMetadata(null, PropertyChangedCallback));

        public static ToolItemArtworkPageViewModel GetArtworkViewModel(DependencyObject obj)
        {
            return (ToolItemArtworkPageViewModel)obj.GetValue(ArtworkViewModelProperty);
        }

        public static void SetArtworkViewModel(DependencyObject obj, ToolItemArtworkPageViewModel value)
        {
            obj.SetValue(ArtworkViewModelProperty, value);
        }

        public static void SetItemToBeSelected(DependencyObject element, ToolItemViewModel value)
        {
            element.SetValue(ItemToBeSelectedProperty, value);
        }

        public static ToolItemViewModel GetItemToBeSelected(DependencyObject element)
        {
            return (ToolItemViewModel)element.GetValue(ItemToBeSelectedProperty);
        }

        #endregion

        #region Grid View Event Handlers

        private static void OnViewModelChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var listView = d as RadTreeListView;
            if (listView == null)
            {
                return;
            }

            var viewModel = e.NewValue as ToolItemArtworkPageViewModel;

            if (viewModel != null)
            {
                // DataLoaded can fire several times; until Loaded runs, each time only expands the
                // parent of the item to select, without selecting it.
                EventHandler<EventArgs> dataLoadedHandler = (sender1, args1) =>
                {
                    SetSelection(listView, viewModel, true);
                };

                listView.DataLoaded += dataLoadedHandler;
                // On Loaded the selection is applied in full, and the DataLoaded handler is then
                // detached so later reloads do not expand again.
                listView.Loaded += (sender, args) =>
                {
                    SetSelection(listView, viewModel, false);
                    listView.DataLoaded -= dataLoadedHandler;
                };
                // The items are copied into a new list so the tree does not share the view model's
                // collection; a null list passes through as null.
                InitializeRadTreeListView(listView, viewModel.ArtworkToolItems != null
                    ? new List<KeyValueModel>(viewModel.ArtworkToolItems)
                    : null);

                // Without e-commerce access and without "add item to", the check box column is
                // removed and only one row can be selected.
                if (!GetClientBrandingInfo(listView).CanAccessECommerce && !viewModel.IsAddItemToVisible)
                {
                    var multiSelectCheckBoxColumn = listView.Columns["MultiSelectCheckBoxColumn"];
                    listView.Columns.Remove(multiSelectCheckBoxColumn);
                    listView.SelectionMode = System.Windows.Controls.SelectionMode.Single;
                }
            }
        }

        /// <summary>
        /// Updates the selected ToolItemViewModel after the ViewModel property set has been updated.
        /// </summary>
        /// <param name="dependencyObject">The RadTreeListView.</param>
        /// <param name="dependencyPropertyChangedEventArgs">The ToolItemViewModel from the ViewModel to select in the tree.</param>
        private static void PropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            RadTreeListView listView = dependencyObject as RadTreeListView;
            var itemToSelect = dependencyPropertyChangedEventArgs.NewValue as ToolItemViewModel;
            var dataTransfer = listView?.DataContext as ArtworkDataTransfer;

            if (dataTransfer?.ViewModel != null && itemToSelect != null)
            {
                // Casting ItemsSource to IList<object> throws if the source is another collection
                // type; a null source is ignored by the recursive SetSelection.
                // As on loading, a nested match's parent is expanded first, then the match is selected.
                SetSelection(null, listView, (IList<object>) listView.ItemsSource, itemToSelect.ToolItem.Item.ID, dataTransfer.ViewModel, true);
                SetSelection(null, listView, (IList<object>) listView.ItemsSource, itemToSelect.ToolItem.Item.ID, dataTransfer.ViewModel, false);

                listView.ScrollIntoViewAsync(listView.SelectedItem, fe => { }, false);
            }
        }

        /// <summary>
        /// A SelectedItem on the view model takes precedence; the search result id is used only
        /// when no item is selected.
        /// </summary>
        private static void SetSelection(RadTreeListView listView, ToolItemArtworkPageViewModel viewModel, bool expandParentOnly)
        {
            if (viewModel.SelectedItem != null)
            {
                SetSelectionToViewModelSelectedItem(listView, viewModel, expandParentOnly);
                return;
            }

            if (viewModel.SelectedSearchResultId.HasValue)
            {
                SetSelection(null, listView, (IList<object>) listView.ItemsSource, viewModel.SelectedSearchResultId.Value, viewModel,
                    expandParentOnly);
            }
        }

        /// <summary>
        /// Sets the tree view selection to the ToolItemViewModel of the view model.
        /// Note: in some situations the tree view check box will not be checked even though it is in the UI tree.
        /// It is possible this is a timing issue or a Telerik bug.
        /// </summary>
        /// <param name="listView">The tree view to set the selection on.</param>
        /// <param name="viewModel">The view model containing the ToolItemViewModel.</param>
        /// <param name="expandParentOnly">If true the parent is expanded only and the matching child is not selected.</param>
        private static void SetSelectionToViewModelSelectedItem(RadTreeListView listView, ToolItemArtworkPageViewModel viewModel, bool expandParentOnly)
        {
            try
            {
                IDictionary<string, object> itemModel = viewModel.SelectedItem;
                var toolItemViewModel = (ToolItemViewModel) itemModel["Model"];
                var children = (IList<object>) itemModel["Children"];
                // For an item with children, the row searched for is the top-level row whose Items
                // contain the first child's ID.
                if (children.AnyOpt())
                {
                    var firstItemModel = (ToolItemViewModel) ((IDictionary<string, object>) children.First())["Model"];
                    long id = firstItemModel.ToolItem.Item.ID;
                    foreach (ExpandoObject item in (IList<object>)listView.ItemsSource)
                    {
                        var toolItem = (ToolItemViewModel)((IDictionary<string, object>)item)["Model"];
                        if (toolItem.Items.AnyOpt())
                        {
                            // The loop does not stop after a match unless expandParentOnly is set,
                            // so a later match overwrites SelectedItem.
                            if (toolItem.Items.Any(x => x.ToolItem.Item.ID == id))
                            {
                                listView.ExpandHierarchyItem(item);

                                if (expandParentOnly)
                                {
                                    break;
                                }

                                viewModel.SelectedItem = item;                                
                            }
                        }
                    }
                }
                else if (toolItemViewModel.ToolItem?.Item.ID != null)
                {
                    // We can set any object with an ID here.
                    SetSelection(null, listView, (IList<object>) listView.ItemsSource, toolItemViewModel.ToolItem.Item.ID, viewModel, expandParentOnly);
                }
            }
            catch (Exception)
            {
                // Possibly not necessary to catch but it is a nice safety net.
            }
        }

        /// <summary>
        /// Depth-first search by ID. With expandParentOnly set and a parent present, the parent is
        /// expanded instead of selecting the match; a top-level match is selected either way.
        /// </summary>
        private static void SetSelection(ExpandoObject parentObject, RadTreeListView listView, IEnumerable<object> items,
            long searchResultId, ToolItemArtworkPageViewModel viewModel, bool expandParentOnly)
        {
            if (items == null)
            {
                return;
            }

            foreach (ExpandoObject item in items)
            {
                IDictionary<string, object> itemDictionary = item;
                var toolItemViewModel = (ToolItemViewModel) itemDictionary["Model"];

                if (toolItemViewModel.ToolItem != null)
                {
                    if (toolItemViewModel.ToolItem.Item.ID == searchResultId)
                    {
                        if (expandParentOnly && parentObject != null)
                        {
                            listView.ExpandHierarchyItem(parentObject, true);
                            // This break ends only the current level; the callers at higher levels
                            // go on scanning their remaining siblings.
                            break;
                        }

                        viewModel.SelectedItem = item;
                        break;
                    }
                }

                // Rows without a "Children" key make this indexer throw, so every row must carry
                // one, even if its value is null.
                var children = (IList<object>)itemDictionary["Children"];
                SetSelection(item, listView, children, searchResultId, viewModel, expandParentOnly);
            }
        }
        
        /// <summary>
        /// Tries to parse the numeric property value from a given ExpandoObject.
        /// </summary>
        /// <param name="obj">Object which should be convert to <see cref="IDictionary{TKey,TValue}"/> for value obtaining find by <see cref="KeyValuePair{TKey,TValue}"/>.</param>
        /// <param name="propId"></param>
        /// <returns>If value successfully parsed - returns parsed value, otherwise - returns <see cref="double.MinValue"/>.</returns>
        private static double TryParseNumericPropertyValue(object obj, PropId propId)
        {
            // double.MinValue is the result for any value that cannot be read, so such rows sort
            // before all numeric rows in ascending order.
            if (!(obj is IDictionary<string, object> dict))
            {
                return double.MinValue;
            }

            if (!(dict.GetValueOrDefault(propId.ToString()) is string values))
            {
                return double.MinValue;
            }

            // Trailing asterisks are removed, so "12.5**" parses as 12.5. Parsing uses the current
            // culture.
            values = values.TrimEnd('*');
            if (!double.TryParse(values, out var numeric))
            {
                return double.MinValue;
            }

            return numeric;
        }

        /// <summary>
        /// From a given expression tries to obtains ID of property with sorting.
        /// Expression format - `x => TryParseNumericPropertyValue(x, PropId.TapMinMajDia)`.
        /// </summary>
        /// <param name="expression">An expression object for obtaining using PropId.</param>
        /// <typeparam name="T">A type of object.</typeparam>
        /// <returns>Obtained using expression argument <see cref="PropId"/> for sorting.</returns>
        private static PropId GetNumericSortingPropId<T>(Expression<Func<T, double>> expression)
        {
            var methodCallExpression = expression.Body as MethodCallExpression;

            // Expects a lambda whose PropId argument is a captured variable, stored as a field on
            // the closure's constant.
            var memberExpression = methodCallExpression?.Arguments.FirstOrDefault(arg => arg is MemberExpression) as MemberExpression;
            if (!(memberExpression?.Expression is ConstantExpression constantExpression))
            {
                // PropId.All is returned when the shape does not match, for example when the
                // PropId is given as a literal instead of a captured variable.
                return PropId.All;
            }

            var container = constantExpression.Value;
            var expressionValue = container.GetType().GetField(memberExpression.Member.Name).GetValue(container);
            if (!(expressionValue is PropId propId))
            {
                return PropId.All;
            }
            
            return propId;
        }

        #endregion
    }
}
