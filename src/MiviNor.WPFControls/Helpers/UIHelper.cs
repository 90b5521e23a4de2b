using System.Windows;
using System.Windows.Media;

namespace MiviNor.WPFControls.Helpers
{
    /// <summary>
    /// Visual tree look-ups used by the behaviors.
    /// </summary>
    public static class UIHelper
    {
        /// <summary>
        /// The nearest visual ancestor of type T, or null when there is none.
        /// </summary>
        public static T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
        {
            var parent = child == null ? null : VisualTreeHelper.GetParent(child);
            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            return parent as T;
        }

        /// <summary>
        /// The first other child of the element's visual parent that is of type T, or null.
        /// </summary>
        public static T FindSibbling<T>(DependencyObject element) where T : DependencyObject
        {
            var parent = element == null ? null : VisualTreeHelper.GetParent(element);
            if (parent == null)
            {
                return null;
            }
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var sibbling = VisualTreeHelper.GetChild(parent, i) as T;
                if (sibbling != null && sibbling != element)
                {
                    return sibbling;
                }
            }
            return null;
        }
    }
}
