/*
 * Stops a RadTreeView from consuming the mouse wheel so that its container can scroll instead.
 * When IgnoreScroll changes from false to true on an unfocused RadTreeView, a PreviewMouseWheel
 * handler is added. That handler marks the wheel event handled and raises a new bubbling
 * MouseWheel event, with the same delta and the tree view as source, on the tree view's logical
 * parent. The handler is never removed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.View_Models.Order;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.TreeListView;

namespace MiviNor.WPFControls.Helpers
{
    public class RadTreeViewBehaviours
    {
        public static DependencyProperty IgnoreScrollProperty = DependencyProperty.RegisterAttached("IgnoreScroll", typeof(bool), typeof(RadTreeViewBehaviours),
            new UIPropertyMetadata(false, IgnoreScrollChanged));

        public static bool GetIgnoreScroll(DependencyObject dependencyObject)
        {
            return (bool)dependencyObject.GetValue(IgnoreScrollProperty);
        }

        public static void SetIgnoreScroll(DependencyObject dependencyObject, bool value)
        {
            dependencyObject.SetValue(IgnoreScrollProperty, value);
        }

        private static void IgnoreScrollChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool newValue = (bool)e.NewValue;
            bool oldValue = (bool)e.OldValue;

            var control = d as FrameworkElement;
            if (control == null) return;
            // Every other case attaches nothing, including a tree view that has focus at the
            // moment the property is set, and the attachment is not retried later.
            if (newValue == false || oldValue == true || control.IsFocused) return;

            RadTreeView radTreeView = control as RadTreeView;
            if (radTreeView == null) return;

            radTreeView.PreviewMouseWheel += RadTreeViewOnPreviewMouseWheel;
        }

        private static void RadTreeViewOnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (sender is RadTreeView == false || e.Handled) return;

            e.Handled = true;

            var mouseWheel = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
            {
                RoutedEvent = UIElement.MouseWheelEvent,
                Source = sender
            };

            // When the logical parent is null or not a UIElement, the wheel event is simply
            // swallowed.
            var parent = ((Control)sender).Parent as UIElement;
            if (parent != null)
            {
                parent.RaiseEvent(mouseWheel);
            }
        }
    }
}
