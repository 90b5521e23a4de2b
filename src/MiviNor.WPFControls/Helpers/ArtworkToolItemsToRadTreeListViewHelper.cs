using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Windows;
using System.Windows.Controls;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.ViewModels;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace MiviNor.WPFControls.Helpers
{
    /// <summary>
    /// Attached properties that fill a RadTreeListView from the artwork page view model. They also
    /// select the row, or expand its parent, whose tool item ID matches a search result or a
    /// requested item.
    /// </summary>
    public class ArtworkToolItemsToRadTreeListViewHelper : KeyValueListToRadTreeListViewSourceHelper
    {
        #region Declarations

        /// <summary>
        ///  Represents the ViewModel dependency property.
        /// </summary>
        public static readonly DependencyProperty ArtworkViewModelProperty =
            DependencyProperty.RegisterAttached("ArtworkViewModel", typeof(ToolItemArtworkPageViewModel),
                                                                typeof(ArtworkToolItemsToRadTreeListViewHelper),
                                                                new FrameworkPropertyMetadata(OnViewModelChangedCallback));

        /// <summary>
        /// Represents the ItemToBeSelected dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemToBeSelectedProperty = DependencyProperty.RegisterAttached(
            "ItemToBeSelected", typeof(ToolItemViewModel), typeof(ArtworkToolItemsToRadTreeListViewHelper), new PropertyMetadata(null, PropertyChangedCallback));

        #endregion


        #region Methods

        /// <summary>
        /// Gets the dependency property with the view model.
        /// </summary>
        /// <param name="obj">Object to be checked.</param>
        /// <returns>Returns the dependency property with the view model.</returns>
        public static ToolItemArtworkPageViewModel GetArtworkViewModel(DependencyObject obj)
        {
            return (ToolItemArtworkPageViewModel)obj.GetValue(ArtworkViewModelProperty);
        }

        /// <summary>
        /// Sets the dependency property with the view model.
        /// </summary>
        /// <param name="obj">Object to be assigned the property with.</param>
        /// <param name="value">Value to be assigned.</param>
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

        /// <summary>
        /// Called when the view model assigned to the list view changes.
        /// </summary>
        /// <param name="d">The list view the property is attached to.</param>
        /// <param name="e">Arguments holding the new view model.</param>
        private static void OnViewModelChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // This method should not be applied to the main Artwork grouped by Part Number and Description.
            var listView = d as RadTreeListView;
            var viewModel = e.NewValue as ToolItemArtworkPageViewModel;
            if (listView != null && viewModel != null)
            {
                // this handler needs to be called before the Loaded event and should be detached immediately after the loaded event.
                EventHandler<EventArgs> dataLoadedHandler =
                    (sender1, args1) => SetSelection(listView, viewModel, true);

                listView.DataLoaded +=
                    dataLoadedHandler;

                listView.Loaded +=
                    (sender, args) =>
                    {
                        SetSelection(listView, viewModel, false);
                        listView.DataLoaded -= dataLoadedHandler;
                    };



                // The grid gets its own copy of ArtworkToolItems. Later adds or removes on the
                // view model collection do not reach it. A null list is passed on as null.
                InitializeRadTreeListView(listView, viewModel.ArtworkToolItems != null
                    ? new List<KeyValueModel>(viewModel.ArtworkToolItems)
                    : null);

                var brandingInfo = GetClientBrandingInfo(listView);
                // The multi-select column is removed, and selection made single, only when
                // e-commerce access and "add item to" are both off.
                if (brandingInfo.CanAccessECommerce == false && viewModel.IsAddItemToVisible == false)
                {
                    Telerik.Windows.Controls.GridViewColumn column = listView.Columns["MultiSelectCheckBoxColumn"];
                    listView.Columns.Remove(column);
                    listView.SelectionMode = SelectionMode.Single;
                }
            }
        }

        /// <summary>
        /// Selects the row for the tool item set in ItemToBeSelected and scrolls it into view. It
        /// acts only when the element's DataContext is an ArtworkDataTransfer with a view model.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject dependencyObject,
                                           DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var listView = dependencyObject as RadTreeListView;
            var componentNumber = dependencyPropertyChangedEventArgs.NewValue as ToolItemViewModel;

            ArtworkDataTransfer transfer = (dependencyObject as FrameworkElement)?.DataContext as ArtworkDataTransfer;
            if (transfer?.ViewModel != null && componentNumber != null)
            {
                // This expects the element to be a RadTreeListView whose ItemsSource is an
                // IList<dynamic>, and the item to have a ToolItem. As on loading, a nested match's
                // parent is expanded first, then the match is selected.
                SetSelection(null, listView, (IList<dynamic>)listView.ItemsSource, componentNumber.ToolItem.Item.ID, transfer.ViewModel, true);
                SetSelection(null, listView, (IList<dynamic>)listView.ItemsSource, componentNumber.ToolItem.Item.ID, transfer.ViewModel, false);

                listView.ScrollIntoViewAsync(listView.SelectedItem, fe => { }, false);
            }
        }

        private static void SetSelection(RadTreeListView listView, ToolItemArtworkPageViewModel viewModel, bool expandParentOnly)
        {
            // Without a search result ID the grid is left as it is.
            if (viewModel.SelectedSearchResultId != null)
            {
                SetSelection(null, listView, (IList<dynamic>)listView.ItemsSource, viewModel.SelectedSearchResultId.Value, viewModel, expandParentOnly);
            }
        }

        /// <summary>
        /// Gets recursively a Tool Item.
        /// </summary>
        /// <param name="listView">RadTreeListView control where the item is placed.</param>
        /// <param name="items">List of Tool Items to be looked for.</param>
        /// <param name="searchResultId">Id of the Tool Item to be looked for.</param>
        /// <param name="viewModel">View model whose selected item is set.</param>
        private static void SetSelection(ExpandoObject parentObject, RadTreeListView listView, IEnumerable<dynamic> items, long searchResultId, ToolItemArtworkPageViewModel viewModel, bool expandParentOnly)
        {
            if (items == null)
            {
                return;
            }

            // Each item must be an ExpandoObject with a "Model" key holding a ToolItemViewModel
            // and a "Children" key holding a list.
            foreach (ExpandoObject item in items)
            {
                IDictionary<string, object> dictionary = item;
                var model = (ToolItemViewModel)dictionary["Model"];
               
                // An item without a ToolItem never matches, but its children are still searched.
                if (model.ToolItem != null && model.ToolItem.Item.ID == searchResultId)
                {
                    // A match at the top level has no parent to expand, so it is selected even
                    // when expandParentOnly is true.
                    if (expandParentOnly == true && parentObject != null)
                    {
                        listView.ExpandHierarchyItem(parentObject, true);
                        return;
                    }

                    viewModel.SelectedItem = item;
                    // A return ends only the current level. The caller's loop goes on with later
                    // siblings of the parent.
                    return;
                }

                // Depth-first: the whole subtree of an item is searched before its next sibling. A
                // null Children list ends that branch.
                var childrenList = (IList<dynamic>)dictionary["Children"];
                SetSelection(item, listView, childrenList, searchResultId, viewModel, expandParentOnly);
            }
        }
        #endregion
    }
}
