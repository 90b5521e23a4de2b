/*
 * Builds an unsortable preferred-item column whose header shows a cached brand image and whose
 * cells use the PreferredToolCellTemplate resource.
 */
using System.Windows;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Enum;
using Telerik.Windows.Controls;

namespace MiviNor.WPFControls.Helpers
{
    public class GridHelper
    {
        public static GridViewDataColumn GetPreferredItemColumn(RadTreeListView treeListView, Brand brand, int imageId, string tooltip)
        {
            // An imageId of zero or below gives no header, which also hides the column through
            // IsVisible; FindResource throws if the template resource is missing.
            var headerTemplate = imageId > 0
                ? new GridViewColumnHeader {Image = ApplicationObjectsProvider.Instance.Get<IImageCacheService>().FindSynchronous(imageId, MiviNor.Enumerations.Constants.ImageGroup.All, brand).ToString()}
                : null;

            var column = new GridViewDataColumn
            {
                IsSortable = false,
                Header = headerTemplate,
                ToolTip = tooltip,
                IsVisible = headerTemplate != null,
                CellTemplate = (DataTemplate)treeListView.FindResource("PreferredToolCellTemplate")
            };

            return column;
        }
    }
}
