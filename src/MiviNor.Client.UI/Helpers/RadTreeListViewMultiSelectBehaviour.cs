/*
 * Attached behaviour that mirrors a RadTreeListView's selection into a bound collection. Setting
 * the SelectedItems attached property on a tree list view creates a behaviour instance, copies the
 * bound collection into the grid's selection, and starts listening to grid selection changes, each
 * of which is copied back into the bound collection. Every copy goes through Transfer, which hands
 * the work to the data context's IDataTransfer when OverrideTransferMethod is true, then notifies
 * the data context and adjusts the selection mode. Loaded and Unloaded attach and detach the
 * listener, and the header's select-all check box clears partial selections.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using MiviNor.Client.Infrastructure.Data;
using Telerik.Windows.Controls;
using Checkbox = System.Windows.Controls.CheckBox;

namespace MiviNor.Client.UI.Helpers
{
    public partial class RadTreeListViewMultiSelectBehaviour
    {
        #region Availiative Properties

        /// <summary>
        /// When true, Transfer delegates copying to the DataContext as IDataTransfer instead of
        /// clear-and-add; defaults to false.
        /// </summary>
        public static readonly DependencyProperty OverrideTransferMethodProperty =
            DependencyProperty.RegisterAttached("OverrideTransferMethod", typeof(bool), typeof(RadTreeListViewMultiSelectBehaviour),
                new PropertyMetadata(false));

        /// <summary>
        /// The bound value is cast to IList by Attach and the change handler; if it is not a list,
        /// Transfer skips the copy.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.RegisterAttached("SelectedItems", typeof(INotifyCollectionChanged), typeof(RadTreeListViewMultiSelectBehaviour),
                new PropertyMetadata(OnSelectedItemsPropertyChanged));

        public static void SetOverrideTransferMethod(DependencyObject element, bool value)
        {
            element.SetValue(OverrideTransferMethodProperty, value);
        }

        public static bool GetOverrideTransferMethod(DependencyObject element)
        {
            return (bool)element.GetValue(OverrideTransferMethodProperty);
        }

        public static void SetSelectedItems(DependencyObject dependencyObject, INotifyCollectionChanged selectedItems)
        {
            dependencyObject.SetValue(SelectedItemsProperty, selectedItems);
        }

        public static INotifyCollectionChanged GetSelectedItems(DependencyObject dependencyObject)
        {
            return (INotifyCollectionChanged)dependencyObject.GetValue(SelectedItemsProperty);
        }

        private static void OnSelectedItemsPropertyChanged(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs e)
        {
            var grid = dependencyObject as RadTreeListView;
            var selectedItems = e.NewValue as INotifyCollectionChanged;

            // Only a RadTreeListView with a non-null new value gets a behaviour; other targets and
            // clearing the property do nothing.
            if (grid != null && selectedItems != null)
            {
                var behaviour = new RadTreeListViewMultiSelectBehaviour(grid, selectedItems);
                behaviour.Attach();
            }
        }

        #endregion

        #region Data

        private readonly RadTreeListView _grid;
        private readonly INotifyCollectionChanged _selectedItems;
        /// <summary>
        /// Guards the collection-changed handler so it is never added twice or removed when it was
        /// not added.
        /// </summary>
        private bool _isSubscribedToEvents;
        /// <summary>
        /// Both data context views are taken once at construction, so a later DataContext change is
        /// not seen.
        /// </summary>
        private readonly IDataTransfer _dataContext;
        private readonly ISetSelectedItem _selectableDataContext;

        #endregion

        private void Attach()
        {
            if (_grid != null && _selectedItems != null)
            {
                // The first copy runs from the bound collection into the grid, so a preselected
                // view-model list shows in the grid; the listener is attached afterwards so this
                // copy does not echo back.
                Transfer(GetSelectedItems(_grid) as IList, _grid.SelectedItems);
                SubscribeToEvents();
            }
        }

        public RadTreeListViewMultiSelectBehaviour(RadTreeListView grid, INotifyCollectionChanged selectedItems)
        {
            _grid = grid;
            _dataContext = grid.DataContext as IDataTransfer;
            _selectableDataContext = grid.DataContext as ISetSelectedItem;

            _grid.Unloaded += GridUnloaded;
            _grid.Loaded += GridLoaded;
            _selectedItems = selectedItems;
            
        }

        private void CheckboxChecked(object sender, RoutedEventArgs e)
        {
            try
            {
                var checkbox = sender as Checkbox;
                // The listener is detached while clearing, so the cleared grid selection is not
                // copied into the bound collection.
                UnsubscribeEvents();
                // Clears only a partial selection: with 3 of 5 items selected the selection is
                // cleared, with 5 of 5 it is left.
                if (_grid.SelectedItems.Count != _grid.Items.Count)
                {
                    _grid.SelectedItems.Clear();
                }
                SubscribeToEvents();
                
                if (checkbox != null)
                {
                    // The box ends up checked whether or not the selection was cleared.
                    checkbox.IsChecked = true;
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// The header's select-all check box exists once the grid is loaded; the check boxes of the
        /// rows are left alone.
        /// </summary>
        private void GridLoaded(object sender, RoutedEventArgs e)
        {
            foreach (var checkbox in _grid.ChildrenOfType<Checkbox>())
            {
                if (checkbox.ParentOfType<Telerik.Windows.Controls.GridView.GridViewRow>() == null)
                {
                    // Removing before adding keeps the handler from being attached twice when
                    // Loaded fires again.
                    checkbox.Checked -= CheckboxChecked;
                    checkbox.Checked += CheckboxChecked;
                }
            }

            if (_selectedItems != null)
            {
                // Re-attaches the listener that GridUnloaded removed.
                SubscribeToEvents();
            }
        }

        /// <summary>
        /// Detaches the selection handler while the grid is unloaded; the Loaded and Unloaded
        /// handlers stay attached so GridLoaded attaches it again when the grid is loaded again.
        /// </summary>
        private void GridUnloaded(object sender, RoutedEventArgs e)
        {
            UnsubscribeEvents();
        }

        private void GridSelectedItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Detached around the copy so any change made to the grid's selection during Transfer
            // does not re-enter this handler.
            UnsubscribeEvents();

            // The direction is grid to bound collection, the reverse of the copy in Attach.
            Transfer(_grid.SelectedItems, GetSelectedItems(_grid) as IList);

            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            if (!_isSubscribedToEvents)
            {
                _grid.SelectedItems.CollectionChanged += GridSelectedItemsCollectionChanged;
                _isSubscribedToEvents = true;
            }
        }

        private void UnsubscribeEvents()
        {
            if (_isSubscribedToEvents)
            {
                _grid.SelectedItems.CollectionChanged -= GridSelectedItemsCollectionChanged;
                _isSubscribedToEvents = false;
            }
        }

        /// <summary>
        /// Takes items from source and transfers them to target.
        /// </summary>
        /// <param name="source">The Source</param>
        /// <param name="target">The Destination</param>
        private void Transfer(IList source, IList target)
        {
            // If either side is not a list, nothing is copied and neither the selected-item
            // notification nor the mode change happens.
            if (source == null || target == null) return;
            if (GetOverrideTransferMethod(_grid))
            {
                _dataContext.Transfer(source, target);
            }
            else
            {
                // Clearing first leaves the target holding exactly the source's items in source
                // order.
                target.Clear();
                foreach (var item in source)
                {
                    try
                    {
                        // An item the target refuses is skipped and the remaining items are still
                        // added.
                        target.Add(item);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // The data context is notified after either copy path, when it implements
            // ISetSelectedItem.
            _selectableDataContext?.SetSelectedItem();
            if (_grid.SelectionMode != System.Windows.Controls.SelectionMode.Single)
            {
                // The mode follows the target count: 2 or more items give Multiple, 0 or 1 give
                // Extended; a grid in Single mode is left unchanged.
                _grid.SelectionMode = target.Count > 1 ? System.Windows.Controls.SelectionMode.Multiple : System.Windows.Controls.SelectionMode.Extended;
            }
        }
    }
}
