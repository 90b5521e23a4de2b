/*
 * Hides a WPF window's minimize and maximize buttons by clearing their two style bits through
 * Win32 GetWindowLong and SetWindowLong.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace MiviNor.Client.UI.Helpers
{
    internal static class WindowExtensions
    {
        #region constants and Native Methods
        const int GWL_STYLE = -16;

        const int WS_MAXIMIZEBOX = 0x10000;
        const int WS_MINIMIZEBOX = 0x20000;

        [DllImport("user32.dll")]
        static extern int GetWindowLong(IntPtr hwnd, int index);

        [DllImport("user32.dll")]
        static extern int SetWindowLong(IntPtr hwnd, int index, int value);
        #endregion
        internal static void HideMinimizeAndMaximizeButtons(this Window window)
        {
            // Handle is zero until the window's native handle exists, so call this once the handle
            // has been created.
            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            var currentStyle = GetWindowLong(hwnd, GWL_STYLE);

            // Reads the current style first, so only the two button bits change.
            SetWindowLong(hwnd, GWL_STYLE, (currentStyle & ~WS_MAXIMIZEBOX & ~WS_MINIMIZEBOX));
        }
    }
}
