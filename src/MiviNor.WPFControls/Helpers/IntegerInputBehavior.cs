/*
 * Restricts a TextBox's keyboard input by marking unwanted keys handled in PreviewKeyDown. Digit
 * keys, numpad digits, Backspace, Delete, Left, Right, Return and Tab still reach the box. Only a
 * true value subscribes the handlers. Unloading removes them and arranges a one-shot Loaded
 * handler that puts them back.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace MiviNor.WPFControls.Helpers
{
  public class IntegerInputBehavior
  {
    public static readonly DependencyProperty IsSupportedProperty = DependencyProperty.RegisterAttached("IsSupported", typeof(bool), typeof(IntegerInputBehavior), new FrameworkPropertyMetadata(OnIsSupportedChangedCallback));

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
        var textBox = (TextBox)dep;
        textBox.PreviewKeyDown += OnPreviewKeyDown;
        textBox.Unloaded += OnUnloaded;
      }
    }

    private static void OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
      // For the top-row digit keys, the Win32 virtual-key code equals the code of the digit
      // character, so char.IsDigit on the cast value recognises them.
      var keyValue = KeyInterop.VirtualKeyFromKey(e.Key);
      var isNumPadKey = e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9;
      var isAscii = char.IsDigit((char)keyValue);
      var isLeftRightKey = e.Key == Key.Left || e.Key == Key.Right;
      // Setting Handled to true stops the key before the TextBox acts on it. Every key outside the
      // listed ones is suppressed.
      e.Handled = !isNumPadKey && !isAscii && e.Key != Key.Back && e.Key != Key.Delete && !isLeftRightKey && e.Key != Key.Return && e.Key != Key.Tab;
    }

    private static void OnUnloaded(object sender, RoutedEventArgs e)
    {
      var textBox = (TextBox)sender;
      textBox.PreviewKeyDown -= OnPreviewKeyDown;
      textBox.Unloaded -= OnUnloaded;
      // Waiting for Loaded restores filtering if the same TextBox is shown again.
      textBox.Loaded += OnLoaded;
    }

    private static void OnLoaded(object sender, RoutedEventArgs e)
    {
      var textBox = (TextBox)sender;
      textBox.Loaded -= OnLoaded;
      textBox.PreviewKeyDown += OnPreviewKeyDown;
      textBox.Unloaded += OnUnloaded;
    }
  }
}
