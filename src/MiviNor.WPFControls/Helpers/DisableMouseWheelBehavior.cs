/*
 * Swallows mouse wheel input on a FrameworkElement whose attached IsSupported property is true,
 * and leaves it unhandled only when that element is a ComboBox with its drop-down open. The wheel
 * handler is added when the property turns true. Each unload removes it and queues a one-shot
 * Loaded handler that adds it back, so the element blocks the wheel again once it re-enters the
 * tree.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MiviNor.WPFControls.Helpers
{
    public class DisableMouseWheelBehavior
    {
        // Using a DependencyProperty as the backing store for IsSupported.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsSupportedProperty =
            DependencyProperty.RegisterAttached("IsSupported", typeof(bool), typeof(DisableMouseWheelBehavior),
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
                    var element = (FrameworkElement)depObject;
                    element.AddHandler(UIElement.PreviewMouseWheelEvent, new MouseWheelEventHandler(OnPreviewMouseWheel), handledEventsToo: true);
                    element.Unloaded += OnUnloaded;
                }
            }
        }

        static void OnUnloaded(object sender, RoutedEventArgs e)
        {
            var element = (FrameworkElement)sender;
            element.RemoveHandler(UIElement.PreviewMouseWheelEvent, new MouseWheelEventHandler(OnPreviewMouseWheel));
            // Removing before adding keeps a single Loaded subscription even if Unloaded fires
            // twice before the next Loaded.
            element.Loaded -= OnLoaded;
            element.Loaded += OnLoaded;
        }

        static void OnLoaded(object sender, RoutedEventArgs e)
        {
            var element = (FrameworkElement)sender;
            element.Loaded -= OnLoaded;
            element.AddHandler(UIElement.PreviewMouseWheelEvent, new MouseWheelEventHandler(OnPreviewMouseWheel), handledEventsToo: true);
        }

        private static void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            e.Handled = true;

            // sender is the element the handler was added to, so this case applies only when the
            // attached property is set on the ComboBox itself, not on a container that holds one.
            var comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                e.Handled = !comboBox.IsDropDownOpen;
            }
        }
    }
}
