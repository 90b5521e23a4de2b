/*
 * Adds drag and drop to a RadTreeListView through the IsEnabled attached property, keeping one
 * behavior object per tree list that adds or removes Telerik DragDropManager handlers as the
 * property changes. A drag from a row carries the data context's SelectedItems under the
 * "DataToDrop" key. Dragging over the view sets the clue image, expands and scrolls to the hovered
 * item, and asks the data context (ISupportDragDrop) whether it accepts the target. Empty space in
 * the root panel stands for a DummyDropTargetViewModel kept in the panel's Tag. The drop then
 * passes the row item or that Tag to PerformDrop.
 */
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.View_Interfaces;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.ImageResources;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TreeListView;
using Telerik.Windows.DragDrop;
using Telerik.Windows.DragDrop.Behaviors;
using DragDropEffects = System.Windows.DragDropEffects;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;

namespace MiviNor.Client.UI.Helpers
{
    /// <summary>
    /// One instance serves one tree list; it is created on first use by GetAttachedBehavior and
    /// found again there.
    /// </summary>
    public class TreeViewDragDropBehavior
    {
        /// <summary>
        /// Holds each tree list weakly, so a closed view's tree list and its behavior can be
        /// collected.
        /// </summary>
        private static readonly ConditionalWeakTable<RadTreeListView, TreeViewDragDropBehavior> __instances;

        public static readonly DependencyProperty IsEnabledProperty;
        /// <summary>
        /// Registers the attached property and creates the weak table before any change callback
        /// can run.
        /// </summary>
        static TreeViewDragDropBehavior()
        {
            IsEnabledProperty = DependencyProperty.RegisterAttached("IsEnabled", typeof(bool), typeof(TreeViewDragDropBehavior),
                 new PropertyMetadata(OnIsEnabledPropertyChanged));

            __instances = new ConditionalWeakTable<RadTreeListView, TreeViewDragDropBehavior>();
        }

        public static bool GetIsEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsEnabledProperty);
        }

        private RadTreeListView AssociatedObject { get; set; }

        public static void SetIsEnabled(DependencyObject obj, bool value)
        {
            // Direct calls only set the value; the change callback attaches or detaches handlers.
            obj.SetValue(IsEnabledProperty, value);
        }

        private static void OnIsEnabledPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            TreeViewDragDropBehavior behavior = GetAttachedBehavior(dependencyObject as RadTreeListView);
            // Reassigns the control the table lookup just matched, so the instance stays bound to
            // the control whose property changed.
            behavior.AssociatedObject = dependencyObject as RadTreeListView;
            // WPF calls this only when the value actually changes, so setting true twice does not
            // add handlers twice.
            if ((bool)e.NewValue)
            {
                behavior.Initialize();
            }
            else
            {
                behavior.CleanUp();
            }
        }

        private static TreeViewDragDropBehavior GetAttachedBehavior(RadTreeListView gridview)
        {
            // GetValue runs the factory only for a tree list not yet in the table, so later calls
            // return the same instance and CleanUp removes the exact delegates Initialize added.
            return __instances.GetValue(gridview, x => new TreeViewDragDropBehavior()
            {
                AssociatedObject = x
            });
        }

        private void Initialize()
        {
            // Passing true lets these handlers run even when the row or its children already
            // marked the drag events handled.
            DragDropManager.AddDragInitializeHandler(this.AssociatedObject, this.OnDragInitialize, true);             
            DragDropManager.AddDropHandler(this.AssociatedObject, this.OnDrop, true);
            DragDropManager.AddDragDropCompletedHandler(this.AssociatedObject, this.OnDragDropCompleted, true);
            DragDropManager.AddDragOverHandler(this.AssociatedObject, this.OnDragOver, true);
            this.AssociatedObject.DataLoaded += new System.EventHandler<System.EventArgs>(this.RadTreeListViewDataLoaded);                        
        }

        private void CleanUp()
        {
            DragDropManager.RemoveDragInitializeHandler(this.AssociatedObject, this.OnDragInitialize);           
            DragDropManager.RemoveDropHandler(this.AssociatedObject, this.OnDrop);
            DragDropManager.RemoveDragDropCompletedHandler(this.AssociatedObject, this.OnDragDropCompleted);
            DragDropManager.RemoveDragOverHandler(this.AssociatedObject, this.OnDragOver);
            this.AssociatedObject.DataLoaded -= new System.EventHandler<System.EventArgs>(this.RadTreeListViewDataLoaded);            
        }

        private void OnDragInitialize(object sender, DragInitializeEventArgs e)
        {
            var row = e.OriginalSource as TreeListViewRow ?? (e.OriginalSource as FrameworkElement).ParentOfType<TreeListViewRow>();
            if (row != null)
            {
                var payload = DragDropPayloadManager.GeneratePayload(null);

                // The payload holds the whole selection, not only the row under the mouse. If the
                // data context lacks ISelectableItems, e.Data is left as it was.
                var dataSource = this.AssociatedObject.DataContext as ISelectableItems<ItemBaseViewModel>;
                if (dataSource != null)
                {
                    DragDropPayloadManager.SetData(payload, "DataToDrop", dataSource.SelectedItems);
                    e.Data = payload;
                    // The resource is one shared element; pointing its DataContext at the data
                    // source lets the drag visual show the current selection.
                    var dataTemplate = Application.Current.Resources["DragClueTemplate"] as FrameworkElement;
                    if (dataTemplate != null)
                    {
                        dataTemplate.DataContext = dataSource;
                        e.DragVisual = dataTemplate;
                    }
                }
            }
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            var row = e.OriginalSource as TreeListViewRow ?? (e.OriginalSource as FrameworkElement).ParentOfType<TreeListViewRow>();
            var dataSource = this.AssociatedObject.DataContext as ISupportDragDrop;
            if (dataSource != null)
            {
                dataSource.DragClueImage = StaticImageResource.Cancel;
            }
            ItemBaseViewModel target = null;
            if (row == null)
            {
                var panel = e.OriginalSource as Grid;
                // The name match ignores case. Each pass over the empty panel puts a new dummy
                // target in Tag, which OnDrop reads back.
                if ((panel != null) && (panel.Name.ToUpperInvariant() == "PART_RootPanel".ToUpperInvariant()))
                {
                    target = new DummyDropTargetViewModel(null, null);
                    panel.Tag = target;
                }
                else
                {
                    // Outside rows and the root panel the drop is refused, and expanding and
                    // scrolling are skipped.
                    e.Effects = DragDropEffects.None;
                    e.Handled = true;
                    return;
                }
            }
            else
            {

                target = row.Item as ItemBaseViewModel;
            }

            // Yields null when SelectedItems is not an ObservableCollection<ItemBaseViewModel>; in
            // that case no item gets expanded.
            var objectsDroped = DragDropPayloadManager.GetDataFromObject(e.Data, "DataToDrop") as ObservableCollection<ItemBaseViewModel>;
            
            // Opens a collapsed item under the mouse, unless it is one of the items being dragged.
            if ((null != target) &&
                (objectsDroped != null) &&
                !objectsDroped.Contains(target) &&
                !target.IsExpanded)
            {
                target.IsExpanded = true;
            }

            // Refusing the target does not return, so the view still scrolls to it below.
            if (dataSource == null || !dataSource.CanDragDrop(target))
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }

            this.AssociatedObject.ScrollIntoViewAsync(target);
            e.Handled = true;
        }

        private void OnDragDropCompleted(object sender, DragDropCompletedEventArgs e)
        {
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            if (e.Data != null && e.AllowedEffects != 0)
            {
                var row = e.OriginalSource as TreeListViewRow ?? (e.OriginalSource as FrameworkElement).ParentOfType<TreeListViewRow>();
                object target = null;
                if (row == null)
                {
                    var panel = e.OriginalSource as Grid;
                    if ((panel != null) && (panel.Name.ToUpperInvariant() == "PART_RootPanel".ToUpperInvariant()))
                    {
                        // Uses the dummy target stored by OnDragOver; if the panel name does not
                        // match, PerformDrop gets null.
                        target = panel.Tag;
                    }
                }
                else
                {
                    target = row.Item;
                }

                var dataSource = this.AssociatedObject.DataContext as ISupportDragDrop;
                if (dataSource != null)
                {
                    dataSource.PerformDrop(target);
                }
            }
        }

        /// <summary>
        /// Removes itself on its first DataLoaded, so it runs at most once after each Initialize.
        /// </summary>
        private void RadTreeListViewDataLoaded(object sender, System.EventArgs e)
        {
            //  Even when source is updated with customrequest, does not allow DataLoaded to run again. So just detach the event.             
            this.AssociatedObject.DataLoaded -= new System.EventHandler<System.EventArgs>(this.RadTreeListViewDataLoaded);          
        }       
    }
}
