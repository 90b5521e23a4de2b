using System.Windows;
using System.Windows.Input;

namespace MiviNor.WPFControls.Helpers
{
    /// <summary>
    /// Attached behavior used to execute a command when the element is clicked.
    /// </summary>
    public class ExecuteCommandOnClickBehavior
    {
        /// <summary>
        /// The command executed when the element is clicked.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(ExecuteCommandOnClickBehavior),
                                                new FrameworkPropertyMetadata(OnCommandChangedCallback));


        /// <summary>
        /// Only the string value "Right" changes behaviour. Any other value, or no value, runs the
        /// command for every single left click.
        /// </summary>
        public static readonly DependencyProperty MouseButtonProperty = DependencyProperty.RegisterAttached("MouseButton", typeof(string),
            typeof(ExecuteCommandOnClickBehavior));

        /// <summary>
        /// Getter for Command attached property.
        /// </summary>
        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandProperty);
        }

        /// <summary>
        /// Setter for Command attached property.
        /// </summary>
        public static void SetCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }

        /// <summary>
        /// Getter for MouseButton attached property.
        /// </summary>
        public static string GetMouseButton(DependencyObject obj)
        {
            return (string)obj.GetValue(MouseButtonProperty);
        }

        /// <summary>
        /// Setter for MouseButton attached property.
        /// </summary>
        public static void SetMouseButton(DependencyObject obj, string value)
        {
            obj.SetValue(MouseButtonProperty, value);
        }

        private static void OnCommandChangedCallback(DependencyObject depObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            if (eventArgs.NewValue != null)
            {
                FrameworkElement element = (FrameworkElement)depObject;
                OnLoaded(element, null);
                element.Loaded -= OnLoaded;
                element.Loaded += OnLoaded;
            }
        }

        private static void OnLoaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = (FrameworkElement)sender;
            element.RemoveHandler(UIElement.PreviewMouseDownEvent, new MouseButtonEventHandler(PreviewMouseLeftButtonDown));
            element.Unloaded -= OnUnloaded;

            // Passing true for handledEventsToo means the command still runs when a child has
            // already handled the mouse-down.
            element.AddHandler(UIElement.PreviewMouseDownEvent, new MouseButtonEventHandler(PreviewMouseLeftButtonDown), true);
            element.Unloaded += OnUnloaded;
        }

        private static void OnUnloaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = (FrameworkElement)sender;
            element.Unloaded -= OnUnloaded;
            element.RemoveHandler(UIElement.PreviewMouseDownEvent, new MouseButtonEventHandler(PreviewMouseLeftButtonDown));
        }

        private static void PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 1)
            {
                FrameworkElement element = (FrameworkElement)sender;
                // This handler receives every PreviewMouseDown; only the button selected by
                // MouseButton (Right for "Right", otherwise Left) goes on to run the command.
                if (e.ChangedButton != (GetMouseButton(element) == "Right" ? MouseButton.Right : MouseButton.Left))
                {
                    return;
                }
                // The command is executed without a parameter and without checking CanExecute. It
                // runs only on the first press, so the second click of a double click does not run
                // it again.
                ICommand command = GetCommand(element);
                if (command != null)
                {
                    command.Execute(null);
                }
            }
        }
    }
}
