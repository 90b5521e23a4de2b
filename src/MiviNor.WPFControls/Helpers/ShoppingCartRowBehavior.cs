/*
 * Keeps the expanded state of parent shopping-cart rows in a RadTreeListView in step with their
 * ShoppingCartNodeViewModel. The behavior attaches only when the row's item is a parent node at
 * the moment IsSupported turns true. From then on, each expand or collapse is written to the
 * node's IsExpanded. Each load restores the row from the node, or expands it when the list's
 * OrderDetailsViewModel has ExpandAll set.
 */
using System.Dynamic;
using System.Windows;
using MiviNor.Client.Infrastructure.View_Models.Order;
using Telerik.Windows.Controls.TreeListView;

namespace MiviNor.WPFControls.Helpers
{
    public class ShoppingCartRowBehavior
    {
        //--------- IsSupported -----------
        public static readonly DependencyProperty IsSupportedProperty = DependencyProperty.RegisterAttached(
            "IsSupported", typeof(bool), typeof(ShoppingCartRowBehavior),
            new FrameworkPropertyMetadata(OnIsSupportedChangedCallback));

        public static bool GetIsSupported(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsSupportedProperty);
        }

        public static void SetIsSupported(DependencyObject obj, bool value)
        {
            obj.SetValue(IsSupportedProperty, value);
        }

        private static void OnIsSupportedChangedCallback(DependencyObject dep, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                var row = (TreeListViewRow)dep;
                var shoppingCartNode = row.Item as ShoppingCartNodeViewModel;

                if (shoppingCartNode == null)
                    return;

                if (shoppingCartNode.IsParentNode)
                {
                    row.IsExpandedChanged += OnRowIsExpandedChanged;
                    row.Loaded += OnRowLoaded;
                    row.Unloaded += OnRowUnloaded;
                }
            }
        }

        private static void OnRowLoaded(object sender, RoutedEventArgs e)
        {
            var row = (TreeListViewRow)sender;
            // Remove-then-add attaches again the handlers that Unloaded removed, without doubling
            // them on a first load, where the change callback has already attached them.
            row.IsExpandedChanged -= OnRowIsExpandedChanged;
            row.IsExpandedChanged += OnRowIsExpandedChanged;
            row.Unloaded -= OnRowUnloaded;
            row.Unloaded += OnRowUnloaded;
            var shoppingCartNode = row.Item as ShoppingCartNodeViewModel;

            if (shoppingCartNode == null)
                return;

            var treeListView = row.GridViewDataControl as Telerik.Windows.Controls.RadTreeListView;
            if (treeListView != null)
            {
                var viewModel = treeListView.DataContext as OrderDetailsViewModel;
                if (viewModel != null && viewModel.ExpandAll)
                {
                    // The change handler is already attached here, so if setting this raises
                    // IsExpandedChanged, true is also stored into the node's IsExpanded.
                    row.IsExpanded = true;
                    return;                    
                }
            }

            row.IsExpanded = shoppingCartNode.IsExpanded;
        }

        private static void OnRowIsExpandedChanged(object sender, RoutedEventArgs e)
        {
            var row = (TreeListViewRow)sender;
            var shoppingCartNode = row.Item as ShoppingCartNodeViewModel;

            if (shoppingCartNode == null)
                return;

            // The row is read after the change, so the node takes the row's new state.
            shoppingCartNode.IsExpanded = row.IsExpanded;
        }

        private static void OnRowUnloaded(object sender, RoutedEventArgs e)
        {
            var row = (TreeListViewRow)sender;
            // Loaded stays attached here, so a row loaded again restores its state and attaches
            // these handlers again.
            row.IsExpandedChanged -= OnRowIsExpandedChanged;
            row.Unloaded -= OnRowUnloaded;
        }
    }
}
