/*
 * Suppresses right mouse clicks on a FrameworkElement whose attached IsSupported property is set
 * to true. The change callback adds one shared handler for both the preview right-button down and
 * up events. That handler only marks each event handled, so descendants and the matching bubbling
 * events see an already handled click. Setting the property to false attaches nothing and detaches
 * nothing.
 */
using System.Windows;
using System.Windows.Input;

namespace MiviNor.WPFControls.Helpers
{
    /// <summary>
    /// https://stackoverflow.com/a/40883831
    /// </summary>
    public class DisableMouseRightClickBehavior
    {
        // Using a DependencyProperty as the backing store for IsSupported.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsSupportedProperty =
            DependencyProperty.RegisterAttached("IsSupported", typeof(bool), typeof(DisableMouseRightClickBehavior),
                new FrameworkPropertyMetadata(OnIsSupportedChangedCallback));
        public static bool GetIsSupported(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsSupportedProperty);
        }

        public static void SetIsSupported(DependencyObject obj, bool value)
        {
            obj.SetValue(IsSupportedProperty, value);
        }

        static void OnIsSupportedChangedCallback(DependencyObject depObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            if ((bool)eventArgs.NewValue)
            {
                if (eventArgs.NewValue != null)
                {
                    // The cast throws InvalidCastException when the property is set on a
                    // DependencyObject that is not a FrameworkElement.
                    var element = (FrameworkElement)depObject;
                    // handledEventsToo: true makes the handler run even when an outer element has
                    // already marked the tunneling event handled.
                    element.AddHandler(UIElement.PreviewMouseRightButtonDownEvent, new MouseButtonEventHandler(PreviewMouseRightButtonDown), handledEventsToo: true);
                    element.AddHandler(UIElement.PreviewMouseRightButtonUpEvent, new MouseButtonEventHandler(PreviewMouseRightButtonDown), handledEventsToo: true);
                    element.Unloaded += OnUnloaded;
                }
            }
        }

        static void OnUnloaded(object sender, RoutedEventArgs e)
        {
            var element = (FrameworkElement)sender;
            element.RemoveHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(PreviewMouseRightButtonDown));
            element.RemoveHandler(UIElement.PreviewMouseLeftButtonUpEvent, new MouseButtonEventHandler(PreviewMouseRightButtonDown));
        }

        static void PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
