/*
 * Makes a CheckComboBox filter its drop-down as the user types. After each key release that
 * changed the editable text, it opens the drop-down and refreshes the ItemsSource multi-binding.
 * The last processed text is kept per control in the LastTextProcessed attached property, so key
 * releases that leave the text unchanged do nothing. Unloading detaches the handlers and queues a
 * one-shot Loaded handler, which attaches them again only if IsSupported is still true, so turning
 * the property off takes effect at the next reload.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using MiviNor.WPFControls.Controls;

namespace MiviNor.WPFControls.Helpers
{
    public class DropDownAreaFilteringBehavior
    {
        public static readonly DependencyProperty IsSupportedProperty = DependencyProperty.RegisterAttached(
            "IsSupported", typeof(bool), typeof(DropDownAreaFilteringBehavior),
            new FrameworkPropertyMetadata(OnIsSupportedChangedCallback));

        public static readonly DependencyProperty LastTextProcessedProperty = DependencyProperty.RegisterAttached(
            "LastTextProcessed", typeof(string), typeof(DropDownAreaFilteringBehavior), null);

        public static bool GetIsSupported(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsSupportedProperty);
        }

        public static void SetIsSupported(DependencyObject obj, bool value)
        {
            obj.SetValue(IsSupportedProperty, value);
        }

        public static string GetLastTextProcessed(DependencyObject obj)
        {
            return (string)obj.GetValue(LastTextProcessedProperty);
        }

        public static void SetLastTextProcessed(DependencyObject obj, string value)
        {
            obj.SetValue(LastTextProcessedProperty, value);
        }

        private static void OnIsSupportedChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast runs before the value check, so attaching the property to anything other
            // than a CheckComboBox throws even when the value is false.
            CheckComboBox control = (CheckComboBox)d;
            if ((bool)e.NewValue)
            {
                control.KeyUp += OnComboBoxKeyUp;
                control.Unloaded += OnComboBoxUnloaded;
            }
        }

        private static void OnComboBoxKeyUp(object sender, KeyEventArgs e)
        {
            var control = (CheckComboBox)sender;
            string currentValue = control.GetEditableTextBoxText();

            // Example: typing "ab" and then pressing Shift alone processes "a" and "ab", and skips
            // the Shift release because the text is still "ab".
            if (currentValue == GetLastTextProcessed(control))
            {
                return;
            }

            SetLastTextProcessed(control, currentValue);
            control.IsDropDownOpen = true;

            MultiBindingExpression expression = BindingOperations.GetMultiBindingExpression(control, ItemsControl.ItemsSourceProperty);
            if (expression != null)
            {
                // UpdateTarget re-reads the multi-binding's sources and runs its converter, and
                // the typed text is then written back into the editable text box after the
                // refresh.
                expression.UpdateTarget();
                control.UpdateTextBoxTextWithoutBreakingBinding(currentValue);
            }
        }

        private static void OnComboBoxUnloaded(object sender, RoutedEventArgs e)
        {
            var control = (CheckComboBox)sender;
            // Both handlers are removed on unload and are attached again when the control is
            // loaded again.
            control.KeyUp -= OnComboBoxKeyUp;
            control.Unloaded -= OnComboBoxUnloaded;
            control.Loaded -= OnComboBoxLoaded;
            control.Loaded += OnComboBoxLoaded;
        }

        private static void OnComboBoxLoaded(object sender, RoutedEventArgs e)
        {
            var control = (CheckComboBox)sender;
            control.Loaded -= OnComboBoxLoaded;
            if (GetIsSupported(control))
            {
                // Removing first keeps exactly one subscription of each handler, even if some are
                // still attached.
                control.KeyUp -= OnComboBoxKeyUp;
                control.Unloaded -= OnComboBoxUnloaded;
                control.KeyUp += OnComboBoxKeyUp;
                control.Unloaded += OnComboBoxUnloaded;
            }
        }
    }
}
