/*
 * Keeps an Expander in step with a bool dependency property and opens it when the hosted
 * TabControl changes selection. Setting IsExpanded pushes the new value to Expander through the
 * change callback. The push is one-way, so opening through tab selection leaves IsExpanded
 * unchanged. UnhookEvents detaches the selection handler.
 */
using System.Windows;
using System.Windows.Controls;

namespace MiviNor.WPFControls.Controls
{
    public partial class TabbedCollapsiblePanel
    {
        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
            "IsExpanded", typeof(bool), typeof(TabbedCollapsiblePanel), new PropertyMetadata(false, PropertyChangedCallback));

        private static void PropertyChangedCallback(DependencyObject dependencyObject,
                                                    DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var publisher = dependencyObject as TabbedCollapsiblePanel;
            if (publisher != null)
            {
                publisher.Expander.IsExpanded = (bool)dependencyPropertyChangedEventArgs.NewValue;
            }
        }

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        private void TabControlOnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from nested selectors, such as list boxes or combo boxes
            // inside a tab. Checking the original source means only the tab control's own
            // selection opens the expander.
            if (e.OriginalSource is TabControl)
            {
                Expander.IsExpanded = true;
            }
        }

        /// <summary>
        /// Drops the tab selection subscription, so an unloaded page leaves no live handler behind.
        /// </summary>
        public void UnhookEvents()
        {
            TabControl.SelectionChanged -= TabControlOnSelectionChanged;
        }
    }
}
