/*
 * Attached properties that change a WPF window's chrome and keyboard handling. Setting
 * IsMinimizeAndRestoreVisible clears the minimize and maximize style bits through user32
 * GetWindowLong and SetWindowLong. When the native handle does not exist yet, that change is
 * deferred to SourceInitialized. Setting CloseOnEscape hooks the window's PreviewKeyDown so that
 * Escape closes it.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace MiviNor.WPFControls.Helpers
{
    public class WindowBehavior
    {
        /// <summary>
        /// The callback runs only when the value actually changes, so an explicit True on a fresh
        /// window never reaches it, while False does.
        /// </summary>
        public static readonly DependencyProperty IsMinimizeAndRestoreVisibleProperty =
            DependencyProperty.RegisterAttached("IsMinimizeAndRestoreVisible", typeof(bool),
                typeof(WindowBehavior), new FrameworkPropertyMetadata(true, MinimizeAndRestoreVisibleChangedCallback));

        public static readonly DependencyProperty CloseOnEscapeProperty =
        DependencyProperty.RegisterAttached("CloseOnEscape", typeof(bool),
            typeof(WindowBehavior), new FrameworkPropertyMetadata(false, OnEscapeClosesWindowChanged));

        /// <summary>
        /// Index passed to GetWindowLong and SetWindowLong to read and write the style bits from
        /// which the two masks below are cleared.
        /// </summary>
        private const int Style = -16;
        private const int MaximizeIcon = 0x010000;
        private const int MinimizeIcon = 0x020000;

        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        internal static extern int GetWindowLong(nint hWnd, int index);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        internal static extern int SetWindowLong(nint hWnd, int index, int newLong);

        [System.Windows.AttachedPropertyBrowsableForType(typeof(Window))]
        public static bool GetIsMinimizeAndRestoreVisible(Window obj)
        {
            return (bool)obj.GetValue(IsMinimizeAndRestoreVisibleProperty);
        }

        [System.Windows.AttachedPropertyBrowsableForType(typeof(Window))]
        public static void SetIsMinimizeAndRestoreVisible(Window obj, bool value)
        {
            obj.SetValue(IsMinimizeAndRestoreVisibleProperty, value);
        }

        private static void MinimizeAndRestoreVisibleChangedCallback(
            DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            if (!(dependencyObject is Window window))
                return;

            nint hWnd = new WindowInteropHelper(window).Handle;

            //Do this where we know the window handle is not null/zero
            if (hWnd == System.IntPtr.Zero)
            {
                // Before the window is shown its handle is zero, so the style update waits for
                // SourceInitialized, when the native window exists.
                window.SourceInitialized += OnSourceInitialized;
                return;
            }
            UpdateWindowStyle(window, hWnd);
        }

        private static void OnSourceInitialized(object sender, System.EventArgs e)
        {
            Window window = (Window)sender;
            nint hWnd = new WindowInteropHelper(window).Handle;
            UpdateWindowStyle(window, hWnd);
            // Unsubscribing after the single update leaves no handler attached to the window.
            window.SourceInitialized -= OnSourceInitialized;
        }

        private static void UpdateWindowStyle(Window window, nint hWnd)
        {
            // Both bits are cleared on every call, whatever the property's new value, and all
            // other style bits are written back unchanged.
            int currentStyle = GetWindowLong(hWnd, Style);

            //Always set these
            currentStyle &= ~MinimizeIcon;
            currentStyle &= ~MaximizeIcon;

            SetWindowLong(hWnd, Style, currentStyle);

        }
        public static bool GetCloseOnEscape(DependencyObject d)
        {
            return (bool)d.GetValue(CloseOnEscapeProperty);
        }

        public static void SetCloseOnEscape(DependencyObject d, bool value)
        {
            d.SetValue(CloseOnEscapeProperty, value);
        }

        private static void OnEscapeClosesWindowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Window window = (Window)d;

            if (window != null)
            {
                // This runs on each change of CloseOnEscape; because the default is false, setting
                // it to true is what attaches the handler.
                window.PreviewKeyDown += WindowPreviewKeyDown;
            }
        }

        private static void WindowPreviewKeyDown(object sender, KeyEventArgs e)
        {
            Window window = (Window)sender;
            // PreviewKeyDown tunnels from the window downward, so Escape closes the window before
            // focused child controls see the key.
            if (e.Key == Key.Escape)
            {
                window?.Close();
            }
        }
    }
}
