using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using MiviNor.Client.ImageResources;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.ViewModels;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TreeListView;
using Telerik.Windows.DragDrop;
using Telerik.Windows.DragDrop.Behaviors;
using DragDropEffects = System.Windows.DragDropEffects;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;
using GiveFeedbackEventArgs = Telerik.Windows.DragDrop.GiveFeedbackEventArgs;

namespace MiviNor.Client.UI.Helpers
{
    /// <summary>
    /// Handles drag and drop behavior for reordering assemblies in the tool list
    /// </summary>
    public class ToolListRowReorderingBehavior
    {
        /// <summary>
        /// Payload key under which the original drag data object is stored;
        /// GetCurrentDraggingViewModel and GetCurrentDraggingExpando read it back as a collection
        /// whose first element is the dragged row.
        /// </summary>
        private const string DataFormat = "DragData";

        /// <summary>
        /// Refers to a method that handle the drag and drop
        /// </summary>
        public static readonly DependencyProperty DragDropHandlerProperty =
            DependencyProperty.RegisterAttached(
                "DragDropHandler",
                typeof(Action<IEnumerable<AssemblyViewModel>>),
                typeof(ToolListRowReorderingBehavior));

        /// <summary>
        /// Indicates whether the row dragging is supported
        /// </summary>
        public static readonly DependencyProperty IsSupportedProperty =
            DependencyProperty.RegisterAttached(
                "IsSupported",
                typeof(bool),
                typeof(ToolListRowReorderingBehavior),
                new FrameworkPropertyMetadata(OnIsSupportedChangedCallback));

        /// <summary>
        /// Returns the Drag and drop handlers.
        /// </summary>
        /// <param name="obj"></param>
        public static Action<IEnumerable<AssemblyViewModel>> GetDragDropHandler(DependencyObject obj)
        {
            return (Action<IEnumerable<AssemblyViewModel>>)obj.GetValue(DragDropHandlerProperty);
        }

        /// <summary>
        /// Sets the drag and drop handler.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public static void SetDragDropHandler(DependencyObject obj, Action<IEnumerable<AssemblyViewModel>> value)
        {
            obj.SetValue(DragDropHandlerProperty, value);
        }

        /// <summary>
        /// Gets a value indicating whether they can be drag and drop.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns><c>true</c> if this instance is supported; otherwise, <c>false</c>.</returns>
        public static bool GetIsSupported(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsSupportedProperty);
        }

        /// <summary>
        /// Sets the drag and drop value.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public static void SetIsSupported(DependencyObject obj, bool value)
        {
            obj.SetValue(IsSupportedProperty, value);
        }

        /// <summary>
        /// Raised when is supported changes to true. Initialized the drag and drop.
        /// </summary>
        /// <param name="depObject"></param>
        /// <param name="eventArgs"></param>
        private static void OnIsSupportedChangedCallback(DependencyObject depObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            // Only a change to true wires up handlers; setting the property back to false leaves
            // them attached until the control unloads.
            if ((bool)eventArgs.NewValue)
            {
                // The cast throws if the property is attached to anything other than a
                // RadTreeListView.
                var rtlv = (RadTreeListView)depObject;
                Initialize(rtlv);
                // Cleanup is tied to Unloaded; a control that is unloaded and loaded again is
                // re-initialized on Loaded while IsSupported is still true.
                rtlv.Unloaded += OnRadTreeListViewUnloaded;
            }
        }

        /// <summary>
        /// Raised when the radtreelistview is loaded again after an unload. Restores the behavior.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private static void OnRadTreeListViewLoaded(object sender, EventArgs e)
        {
            var rtlv = (RadTreeListView)sender;
            rtlv.Loaded -= OnRadTreeListViewLoaded;
            if (GetIsSupported(rtlv))
            {
                CleanUp(rtlv);
                Initialize(rtlv);
                rtlv.Unloaded -= OnRadTreeListViewUnloaded;
                rtlv.Unloaded += OnRadTreeListViewUnloaded;
            }
        }

        /// <summary>
        /// Raised when the radtreelistview unloaded. Cleanup the behavior.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private static void OnRadTreeListViewUnloaded(object sender, EventArgs e)
        {
            var rtlv = (RadTreeListView)sender;
            CleanUp(rtlv);
            rtlv.Unloaded -= OnRadTreeListViewUnloaded;
            rtlv.Loaded -= OnRadTreeListViewLoaded;
            rtlv.Loaded += OnRadTreeListViewLoaded;
        }

        /// <summary>
        /// Adding event handlers for drag initialize, drag over, give feedback, and drop.
        /// </summary>
        /// <param name="rtlv">The RadTreeListView.</param>
        private static void Initialize(RadTreeListView rtlv)
        {
            // Passing true registers for events that were already marked handled, so inner row
            // elements cannot swallow the drag.
            DragDropManager.AddDragInitializeHandler(rtlv, OnDragInitialize, true);
            DragDropManager.AddDropHandler(rtlv, OnDrop, true);
            DragDropManager.AddDragOverHandler(rtlv, OnDragOver, true);
            DragDropManager.AddGiveFeedbackHandler(rtlv, OnGiveFeedback);
            DragDropManager.AddDragLeaveHandler(rtlv, OnDragLeave, true);
        }

        /// <summary>
        /// Removing the event handlers for drag initialize, drag over, give feedback and drop.
        /// </summary>
        /// <param name="rtlv">The RadTreeListView.</param>
        private static void CleanUp(RadTreeListView rtlv)
        {
            DragDropManager.RemoveDragInitializeHandler(rtlv, OnDragInitialize);
            DragDropManager.RemoveDropHandler(rtlv, OnDrop);
            DragDropManager.RemoveDragOverHandler(rtlv, OnDragOver);
            DragDropManager.RemoveGiveFeedbackHandler(rtlv, OnGiveFeedback);
            DragDropManager.RemoveDragLeaveHandler(rtlv, OnDragLeave);
        }

        /// <summary>
        /// Gets fired when a drag drop operation is initiated. Allow the operation to start
        /// only if the source is a ToolAssembly.
        /// Sets the data for the drag drop operation.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DragInitializeEventArgs"/> instance containing the event data.</param>
        private static void OnDragInitialize(object sender, DragInitializeEventArgs e)
        {
            // The drag may start on a cell or text element inside a row, so the row is found by
            // walking up the visual tree.
            var row = e.OriginalSource as TreeListViewRow ?? (e.OriginalSource as FrameworkElement).ParentOfType<TreeListViewRow>();
            if (row == null)
            {
                return;
            }

            var item = row.Item as KeyValueModel; 
            // Only root assemblies may be dragged; child items such as spare parts cancel the drag
            // before it begins.
            if (item is AssemblyViewModel)
            {
                var payload = DragDropPayloadManager.GeneratePayload(null);
                payload.SetData(row.Item);
                // The original e.Data is stored inside the new payload under DataFormat before
                // e.Data is replaced, so later handlers read it from there.
                DragDropPayloadManager.SetData(payload, DataFormat, e.Data);
                e.Data = payload;
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Gets fired while an item is dragged and the mouse hovers the RadTreeListView.
        /// Updates the image the mouse holds and bring item into view is possible.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DragEventArgs"/> instance containing the event data.</param>
        private static void OnDragOver(object sender, DragEventArgs e)
        {
            var row = e.OriginalSource as TreeListViewRow ?? (e.OriginalSource as FrameworkElement).ParentOfType<TreeListViewRow>() ;
            if (row == null)
            {
                return;
            }

            RadTreeListView curTreeListView = (RadTreeListView)sender;

            var targetViewModel = row.Item as KeyValueModel;

            if (!(targetViewModel is AssemblyViewModel))
            {
                SetupNonDropTarget(e);
            }
            else if (targetViewModel != null)
            {
                // Hovering over the dragged row itself is not a valid drop.
                if (GetCurrentDraggingViewModel(e) == targetViewModel)
                {
                    SetupNonDropTarget(e);
                }
                else
                {
                    KeyValueModel current = GetCurrentDraggingExpando(e);

                    // Current comes from the payload, so oldIndex is -1 if the dragged item is no
                    // longer in ItemsSource.
                    int oldIndex = GetRootNodeIndex(curTreeListView, current as AssemblyViewModel);
                    int targetIndex = GetRootNodeIndex(curTreeListView, targetViewModel as AssemblyViewModel);

                    DropPosition position = GetPosition(curTreeListView, e.GetPosition(row));                    
                    // Dropping on a direct neighbour only changes order from its far side.
                    // Example: dragging index 2 over index 3 is accepted only in the After zone,
                    // and over index 1 only in the Before zone; other zones would leave the order
                    // unchanged.
                    if ((oldIndex + 1 == targetIndex && position != DropPosition.After) ||
                        (oldIndex - 1 == targetIndex && position != DropPosition.Before))
                    {
                        SetupNonDropTarget(e);
                    }
                    else
                    {
                        SetCurrentDraggingRowImage(e, StaticImageResource.CheckMark);
                    }
                }
            }

            // Runs even for rejected targets so the list keeps scrolling while the pointer moves
            // past non-droppable rows.
            BringNextRowIntoView(e, curTreeListView, row, targetViewModel);
            e.Handled = true;
        }

        /// <summary>
        /// Sets up the invalid drop.
        /// </summary>
        /// <param name="e">The e.</param>
        private static void SetupNonDropTarget(DragEventArgs e)
        {
            SetCurrentDraggingRowImage(e, StaticImageResource.Cancel);
            e.Effects = DragDropEffects.None;
        }

        /// <summary>
        /// Gets fired when drop operation completes on the target. 
        /// Updates all necessary data structures for a smooth reordering.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DragEventArgs"/> instance containing the event data.</param>
        private static void OnDrop(object sender, DragEventArgs e)
        {
            // AllowedEffects of 0 means no drop is permitted, so nothing is reordered.
            if (e.Data == null || e.AllowedEffects == 0)
            {
                return;
            }

            var row = e.OriginalSource as TreeListViewRow ?? (e.OriginalSource as FrameworkElement).ParentOfType<TreeListViewRow>();
            if (row == null)
            {
                return;
            }

            var treeListView = (RadTreeListView)sender;
            // Reordering assumes ItemsSource is an ObservableCollection of AssemblyViewModel;
            // another collection type throws here.
            var myTreeData = (ObservableCollection<AssemblyViewModel>)treeListView.ItemsSource;
            AssemblyViewModel current = GetCurrentDraggingExpando(e);
            if (current == null)
            {
                return;
            }

            var oldIndex = myTreeData.IndexOf(current);
            // Casting row.Item throws if the drop lands on a child row; unlike OnDragOver there is
            // no type check here.
            var newIndex = GetRootNodeIndex(treeListView, (AssemblyViewModel)row.Item);
            // Both Before and Inside keep newIndex at the target, so an Inside drop places the
            // item in front of the target.
            if (GetPosition(treeListView, e.GetPosition(row)) == DropPosition.After)
            {
                newIndex++;
            }

            // Removing the item first shifts later indices down by one. Example: moving index 1 to
            // After index 3 gives newIndex 4, then 3 after the removal, so it lands right after
            // the former index 3.
            if (newIndex > oldIndex)
            {
                newIndex--;
            }

            myTreeData.Remove(current);
            // Clamps to 0..Count so an out-of-range index cannot make Insert throw.
            int index = newIndex >= myTreeData.Count ? myTreeData.Count : (newIndex < 0 ? 0 : newIndex);
            myTreeData.Insert(index, current);

            // Raised after the insert so listeners see the final order.
            current.NotifyAssemblyMoved();
        }

        /// <summary>
        /// Raised while an item is dragged. Changes the cursor image.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="GiveFeedbackEventArgs"/> instance containing the event data.</param>
        private static void OnGiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // Always forces the hand cursor instead of the default drag cursors.
            e.SetCursor(Cursors.Hand);
            e.Handled = true;
        }

        /// <summary>
        /// Gets fired when a draggable item leaves the potential drop target area.
        /// Sets the image which the mouse holds to cancel.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DragEventArgs"/> instance containing the event data.</param>
        private static void OnDragLeave(object sender, DragEventArgs e)
        {
            SetCurrentDraggingRowImage(e, StaticImageResource.Cancel);
        }

        /// <summary>
        /// Sets the image the mouse holds for the current dragging.
        /// </summary>
        /// <param name="e">The <see cref="DragEventArgs"/> instance containing the event data.</param>
        /// <param name="dragImage">The drag image.</param>
        private static void SetCurrentDraggingRowImage(DragEventArgs e, ImageSource dragImage)
        {
            var viewModel = GetCurrentDraggingViewModel(e);
            if (viewModel != null)
            {
                viewModel.DragDropImage = dragImage;
            }
        }

        /// <summary>
        /// Gets the current dragging view model.
        /// </summary>
        /// <param name="e">The <see cref="DragEventArgs"/> instance containing the event data.</param>
        /// <returns>The current dragging view model.</returns>
        private static AssemblyViewModel GetCurrentDraggingViewModel(DragEventArgs e)
        {
            // Returns null when the payload has no DataFormat entry, for example a drag that
            // started elsewhere.
            var data = DragDropPayloadManager.GetDataFromObject(e.Data, DataFormat) as Collection<object>;
            if (data != null)
            {
                var item = data[0] as KeyValueModel;
                if (item != null)
                {
                    return item as AssemblyViewModel;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the current dragging expando.
        /// </summary>
        /// <param name="e">The <see cref="DragEventArgs"/> instance containing the event data.</param>
        /// <returns>The dragged item as an AssemblyViewModel.</returns>
        private static AssemblyViewModel GetCurrentDraggingExpando(DragEventArgs e)
        {
            var collection = DragDropPayloadManager.GetDataFromObject(e.Data, DataFormat) as Collection<object>;
            // Returns null when the payload has no DataFormat entry.
            return collection != null ? collection[0] as AssemblyViewModel : null;
        }

        /// <summary>
        /// Scrolls the root row next to the drop position into view.
        /// </summary>
        /// <param name="e">The <see cref="DragEventArgs"/> instance containing the event data.</param>
        /// <param name="rtlv">The RadTreeListView.</param>
        /// <param name="row">The row.</param>
        /// <param name="expando">The expando.</param>
        private static void BringNextRowIntoView(DragEventArgs e, RadTreeListView rtlv, TreeListViewRow row, KeyValueModel expando)
        {
            var treeData = (ObservableCollection<AssemblyViewModel>)rtlv.ItemsSource;
            // Maps a child row to its root assembly so scrolling always works in terms of root
            // rows.
            AssemblyViewModel currentAssemblyViewModel = GetParentAssembly(rtlv, expando);
            AssemblyViewModel viewModelInList = null;
            foreach (AssemblyViewModel viewModel in treeData)
            {
                // Matching is done by ToolAssembly.Info.Id rather than by reference;
                // currentAssemblyViewModel is null when no parent is found, and dereferencing it
                // throws.
                if (viewModel.ToolAssembly.Info.Id == currentAssemblyViewModel.ToolAssembly.Info.Id)
                {
                    viewModelInList = viewModel;
                }
            }

            if (viewModelInList != null)
            {
                DropPosition position = GetPosition(rtlv, e.GetPosition(row));
                // Inside the middle half of a row nothing needs scrolling.
                if (position == DropPosition.Inside)
                {
                    return;
                }

                AssemblyViewModel parentOfViewModelInList = null;
                int index = treeData.IndexOf(viewModelInList);

                // Scrolls one root row ahead in the direction of movement so the user can keep
                // dragging past the visible edge; the first and last rows have no neighbour to
                // scroll to.
                if (position == DropPosition.After)
                {
                    if (index < treeData.Count - 1)
                    {
                        parentOfViewModelInList = treeData[++index];
                    }
                }
                else if (position == DropPosition.Before)
                {
                    if (index > 0)
                    {
                        parentOfViewModelInList = treeData[--index];
                    }
                }

                if (parentOfViewModelInList != null)
                {
                    rtlv.ScrollIntoViewAsync(parentOfViewModelInList);
                }
            }
        }

        /// <summary>
        /// Gets the parent ToolAssembly of the item dependent on the item type 
        /// </summary>
        /// <param name="rtlv">RadTreeListView that contains the itemViewModel</param>
        /// <param name="itemViewModel">KeyValueModel item</param>
        /// <returns>The parent assembly</returns>
        private static AssemblyViewModel GetParentAssembly(RadTreeListView rtlv, KeyValueModel itemViewModel)
        {
            if (itemViewModel is AssemblyViewModel)
            {
                // The itemViewModel contains an AssemblyViewModel
                return itemViewModel as AssemblyViewModel;
            }

            var treeData = rtlv.ItemsSource as ObservableCollection<AssemblyViewModel>;
            if (treeData == null)
            {
                return null; 
            }

            // cast child viewModels
            AssemblyMiscItemViewModel miscItem = itemViewModel as AssemblyMiscItemViewModel;
            SparePartViewModel sparePart = itemViewModel as SparePartViewModel;

            // Extract the parent ToolItemViewModel from child viewModels
            KeyValueModel parentToolItemViewModel;
            if (miscItem != null) 
            {
                parentToolItemViewModel = miscItem.Parent;
            }
            else if (sparePart != null)
            {
                parentToolItemViewModel = sparePart.Parent;
            }
            else
            {
                // The itemViewModel does not contain a child so set the parentToolItemViewModel to itemViewModel
                parentToolItemViewModel = itemViewModel;
            }

            // loop through each assembly where itemViewModel is contained and find the ToolAssemblyVM
            foreach (AssemblyViewModel assemblyVM in treeData)
            {
                // Reference comparison: only direct children of an assembly are matched, not
                // deeper descendants.
                if (assemblyVM.Items.FirstOrDefault(p => p == parentToolItemViewModel) != null)
                {
                    return assemblyVM;
                }
            }

            // assemblyVM is null, do nothing
            return null;
        }

        /// <summary>
        /// Gets the position of the dropping point.
        /// </summary>
        /// <param name="rtlv">The RadTreeListView.</param>
        /// <param name="point">The point.</param>
        /// <returns>Initiates position of the drop point.</returns>
        private static DropPosition GetPosition(RadTreeListView rtlv, Point point)
        {
            // The row is split into quarters by height: the top quarter is Before, the bottom
            // quarter After, and the middle half Inside. Example: with RowHeight 24, Y below 6
            // gives Before and Y above 18 gives After.
            if (point.Y < rtlv.RowHeight / 4)
            {
                return DropPosition.Before;
            }

            if (point.Y > (rtlv.RowHeight * 3) / 4)
            {
                return DropPosition.After;
            }

            return DropPosition.Inside;
        }

        /// <summary>
        /// Gets the index of the source.
        /// </summary>
        /// <param name="rtlv">The RadTreeListView.</param>
        /// <param name="assemblyViewModel">The expando.</param>
        /// <returns>Returns the index.</returns>
        private static int GetRootNodeIndex(RadTreeListView rtlv, AssemblyViewModel assemblyViewModel)
        {
            // Returns -1 when the item is not a root entry, for example a child row.
            var myTreeData = (ObservableCollection<AssemblyViewModel>)rtlv.ItemsSource;
            return myTreeData.IndexOf(assemblyViewModel);
        }
    }
}
