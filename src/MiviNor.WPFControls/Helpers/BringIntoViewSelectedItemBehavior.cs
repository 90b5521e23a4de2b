using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace MiviNor.WPFControls.Helpers
{
    /// <summary>
    /// Attached behavior used to bring the SelectedItem to be visible
    /// For use with Telerik's RadTreeListView control. 
    /// </summary>
    public class BringIntoViewSelectedItemBehavior
    {
        /// <summary>
        /// Used to specify wether or not to apply the effect.
        /// </summary>
        public static readonly DependencyProperty IsSupportedProperty =
            DependencyProperty.RegisterAttached("IsSupported", typeof(bool), typeof(BringIntoViewSelectedItemBehavior),
                                                new FrameworkPropertyMetadata(OnApplyBehaviorChangedCallback));

        /// <summary>
        /// Use to make sure we call the handler code only once when the SelectedItem changes.
        /// </summary>
        public static readonly DependencyProperty HandleOnceProperty =
            DependencyProperty.RegisterAttached("HandleOnce", typeof(bool), typeof(BringIntoViewSelectedItemBehavior),
                                                new FrameworkPropertyMetadata(true, null));

        /// <summary>
        /// Use to make sure we handle the value change after the control is loaded. You shuld set to true when binding data to the control after 
        /// the control is loaded or when the Data source is changed by the user.
        /// </summary>
        public static readonly DependencyProperty HandleAfterLoadedProperty =
            DependencyProperty.RegisterAttached("HandleAfterLoaded", typeof(bool), typeof(BringIntoViewSelectedItemBehavior),
                                                new FrameworkPropertyMetadata(default(bool), null));

        /// <summary>
        /// Getter for IsSupported attached property.
        /// </summary>
        public static bool GetIsSupported(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsSupportedProperty);
        }

        /// <summary>
        /// Setter for IsSupported attached property.
        /// </summary>
        public static void SetIsSupported(DependencyObject obj, bool value)
        {
            obj.SetValue(IsSupportedProperty, value);
        }

        /// <summary>
        /// Getter for HandleOnce attached property.
        /// </summary>
        public static bool GetHandleOnce(DependencyObject obj)
        {
            return (bool)obj.GetValue(HandleOnceProperty);
        }

        /// <summary>
        /// Setter for HandleOnce attached property.
        /// </summary>
        public static void SetHandleOnce(DependencyObject obj, bool value)
        {
            obj.SetValue(HandleOnceProperty, value);
        }

        /// <summary>
        /// Getter for HandleAfterLoaded attached property.
        /// </summary>
        public static bool GetHandleAfterLoaded(DependencyObject obj)
        {
            return (bool)obj.GetValue(HandleAfterLoadedProperty);
        }

        /// <summary>
        /// Setter for HandleAfterLoaded attached property.
        /// </summary>
        public static void SetHandleAfterLoaded(DependencyObject obj, bool value)
        {
            obj.SetValue(HandleAfterLoadedProperty, value);
        }

        /// <summary>
        /// Applies only to a RadTreeListView; any other target makes the cast throw. Setting the
        /// property to true again adds the Loaded, Unloaded and DataLoaded handlers a second time.
        /// </summary>
        private static void OnApplyBehaviorChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadTreeListView treeListView = (RadTreeListView)d;

            if ((bool)e.NewValue)
            {
                // The final true argument makes the handler run even when SelectionChanged was
                // already marked handled by the control or by another listener.
                treeListView.AddHandler(RadTreeListView.SelectionChangedEvent, new EventHandler<SelectionChangeEventArgs>(OnSelectionChanged), true);
                treeListView.Unloaded += OnRadTreeListViewUnloaded;
                treeListView.Loaded += OnRadTreeListViewLoaded;
                treeListView.DataLoaded += OnDataLoaded;
            }
            else
            {
                // RemoveHandler matches by delegate target and method, so a new delegate built
                // over the same static method removes the one added earlier.
                treeListView.RemoveHandler(RadTreeListView.SelectionChangedEvent, new EventHandler<SelectionChangeEventArgs>(OnSelectionChanged));
                treeListView.Unloaded -= OnRadTreeListViewUnloaded;
                treeListView.Loaded -= OnRadTreeListViewLoaded;
                treeListView.DataLoaded -= OnDataLoaded;
            }
        }

        private static void OnDataLoaded(object sender, EventArgs e)
        {
            // DataLoaded and Loaded only scroll when HandleAfterLoaded is set; otherwise only a
            // selection change brings the row into view.
            if (GetHandleAfterLoaded((RadTreeListView)sender))
            {
                HandleBringIntoView(sender);
            }
        }

        private static void OnRadTreeListViewLoaded(object sender, RoutedEventArgs e)
        {
            if (GetHandleAfterLoaded((RadTreeListView)sender))
            {
                HandleBringIntoView(sender);
            }
        }

        private static void OnRadTreeListViewUnloaded(object sender, RoutedEventArgs e)
        {
            // Unloading removes every handler, including the Loaded handler, so a control that is
            // later loaded again does not scroll until IsSupported is set once more.
            RadTreeListView treeListView = (RadTreeListView)sender;
            treeListView.RemoveHandler(RadTreeListView.SelectionChangedEvent, new EventHandler<SelectionChangeEventArgs>(OnSelectionChanged));
            treeListView.Unloaded -= OnRadTreeListViewUnloaded;
            treeListView.Loaded -= OnRadTreeListViewLoaded;
            treeListView.DataLoaded -= OnDataLoaded;
        }

        private static void OnSelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            HandleBringIntoView(sender);
        }

        private static void HandleBringIntoView(object sender)
        {
            RadTreeListView treeListView = (RadTreeListView)sender;

            if (treeListView.SelectedItem != null)
            {
                // Updating the first scroll viewer's layout before scrolling lets
                // ScrollIntoViewAsync work from current row positions and not stale ones.
                GridViewScrollViewer[] viewers = treeListView.ChildrenOfType<GridViewScrollViewer>().ToArray();
                if (viewers.Any())
                {
                    viewers.First().UpdateLayout();
                }

                // The callback is empty because nothing needs to happen once the row has been
                // realized.
                treeListView.ScrollIntoViewAsync(treeListView.SelectedItem, (fe) =>
                    {
                    }, false);
            }

            // HandleOnce defaults to true, so after the first call the selection handler is
            // removed and later selection changes are ignored. The Loaded and DataLoaded paths
            // still run. With no selected item the handler is still removed.
            if (GetHandleOnce(treeListView))
            {
                treeListView.RemoveHandler(RadTreeListView.SelectionChangedEvent, new EventHandler<SelectionChangeEventArgs>(OnSelectionChanged));
            }
        }
    }
}
