/*
 * Walks an element's visual tree depth first and collects every TreeViewItem it meets, each parent
 * before its descendants. It expands each collapsed item on the way so that its children exist to
 * be walked, so a call leaves the whole tree expanded.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MiviNor.WPFControls.Helpers
{
    /// <summary>
    /// This class implements the extensions
    /// </summary>
    public static class Extenion
    {
        #region Public Methods

        /// <summary>
        /// yields the tree view item of passed element
        /// </summary>
        /// <param name="this">visual element</param>
        /// <returns>tree view items</returns>
        public static List<TreeViewItem> FindTreeViewItems(this Visual @this)
        {
            if (@this == null)
            {
                return null;
            }

            var treeViewItems = new List<TreeViewItem>();
            (@this as FrameworkElement)?.ApplyTemplate();

            for (int i = 0, count = VisualTreeHelper.GetChildrenCount(reference: @this); i < count; i++)
            {
                var visualChild = VisualTreeHelper.GetChild(reference: @this, childIndex: i) as Visual;
                var treeViewItem = visualChild as TreeViewItem;
                if (treeViewItem != null)
                {
                    treeViewItems.Add(item: treeViewItem);
                    if (!treeViewItem.IsExpanded)
                    {
                        treeViewItem.IsExpanded = true;
                        // Forcing layout generates the newly expanded item's child containers
                        // before the recursion below walks into it.
                        treeViewItem.UpdateLayout();
                    }
                }

                // Recurses into every child, whether or not it is a TreeViewItem, since items sit
                // inside template elements.
                treeViewItems.AddRange(collection: FindTreeViewItems(@this: visualChild));
            }

            return treeViewItems;
        }
        #endregion
    }
}
