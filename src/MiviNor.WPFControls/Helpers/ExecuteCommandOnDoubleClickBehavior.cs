/*
 * Runs an ICommand, with an optional CommandParameter, when a FrameworkElement receives a second
 * or later left click in a sequence. Setting a non-null Command attaches a preview left-button
 * handler with handledEventsToo, plus Loaded and Unloaded handlers. Unloaded removes the click
 * handler, and Loaded adds it back only while a command is still set. The command and its
 * parameter are both read at click time, so later changes to either take effect without attaching
 * anything again.
 */
using System.Windows;
using System.Windows.Input;

namespace MiviNor.WPFControls.Helpers
{
    /// <summary>
    /// https://www.codeproject.com/Tips/1042652/Execute-Command-on-Double-Click-in-WPF-Attached-Be
    /// </summary>
    public class ExecuteCommandOnDoubleClickBehavior
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached(
            "Command", typeof(ICommand), typeof(ExecuteCommandOnDoubleClickBehavior),
            new FrameworkPropertyMetadata(OnCommandChangedCallback));

        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }

        public static readonly DependencyProperty CommandParameterProperty =
                                                   DependencyProperty.RegisterAttached(
                                                    "CommandParameter",
                                                    typeof(object),
                                                    typeof(ExecuteCommandOnDoubleClickBehavior));

        public static object GetCommandParameter(DependencyObject obj)
        {
            return obj.GetValue(CommandParameterProperty);
        }

        public static void SetCommandParameter(DependencyObject obj, object value)
        {
            obj.SetValue(CommandParameterProperty, value);
        }

        /// <summary>
        /// A null command adds no handler, and setting another command later replaces the existing
        /// handler, so the command runs once per double click.
        /// </summary>
        private static void OnCommandChangedCallback(DependencyObject depObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            if (eventArgs.NewValue != null)
            {
                var element = (FrameworkElement)depObject;
                element.RemoveHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(PreviewMouseLeftButtonDown));
                element.AddHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(PreviewMouseLeftButtonDown), handledEventsToo: true);
                // The lifecycle handlers use the same remove-then-add, so changing the command
                // repeatedly leaves one subscription of each. Neither is ever removed, so every
                // reload checks the command again.
                element.Unloaded -= OnUnloaded;
                element.Unloaded += OnUnloaded;
                element.Loaded -= OnLoaded;
                element.Loaded += OnLoaded;
            }
        }

        private static void OnLoaded(object sender, RoutedEventArgs e)
        {
            var element = (FrameworkElement)sender;
            element.RemoveHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(PreviewMouseLeftButtonDown));
            // Clearing the command to null leaves the click handler attached until the next load,
            // where this check drops it; until then the null-conditional call below makes clicks
            // do nothing.
            if (GetCommand(element) != null)
                element.AddHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(PreviewMouseLeftButtonDown), handledEventsToo: true);
        }

        private static void OnUnloaded(object sender, RoutedEventArgs e)
        {
            var element = (FrameworkElement)sender;
            element.RemoveHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(PreviewMouseLeftButtonDown));
        }

        private static void PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // ClickCount grows with each quick successive click, so a double click executes the
            // command once (counts 1, 2) and a triple click executes it twice (counts 2, 3).
            if (e.ClickCount > 1)
            {
                var element = (FrameworkElement)sender;
                var command = GetCommand(element);
                var commandParameter = GetCommandParameter(element);

                // The event is not marked handled, so the element still processes the click after
                // the command runs.
                command?.Execute(commandParameter);
            }
        }
    }
}
