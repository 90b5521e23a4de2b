/*
 * Command handler that opens the sender's own context menu placed on the sender, ignoring senders
 * that are not framework elements or that have no context menu.
 */
using System.Windows;
using System.Windows.Input;

namespace MiviNor.Client.UI.Helpers
{
    public static class ContextMenuHelper
    {
        public static void ShowContextMenu(object sender, ExecutedRoutedEventArgs e)
        {
            var source = sender as FrameworkElement;
            if (source == null)
            {
                return;
            }

            if (source.ContextMenu == null)
            {
                return;
            }

            // The placement target is set before opening so the menu is positioned on the source
            // element.
            source.ContextMenu.PlacementTarget = source;
            source.ContextMenu.IsOpen = true;
        }
    }
}
