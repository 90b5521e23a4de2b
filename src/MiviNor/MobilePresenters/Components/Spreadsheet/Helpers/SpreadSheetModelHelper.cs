using System.Linq;
using System.Windows;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;
using Telerik.Windows.Controls;

namespace MiviNor.MobilePresenters.Components.Spreadsheet.Helpers
{
    public static class SpreadSheetModelHelper
    {
        /// <summary>
        /// Rebuilds Headers2 from the visible grid columns, one header per column in column order:
        /// the selection column takes the check-box header of the selector (when one is given), a
        /// column whose header has an image gets an image header, and every other column a text
        /// header that filters only when the grid allows filtering.
        /// </summary>
        public static void FillHeaders2<T>(SpreadSheetModel spreadSheet, RadTreeListView listView, CheckboxCellTemplateSelector<T> checkboxSelector)
            where T : NotifyObject
        {
            spreadSheet.Headers2.Clear();

            foreach (var column in listView.Columns.Where(x => x.IsVisible))
            {
                if (column is GridViewSelectColumn && checkboxSelector != null)
                {
                    spreadSheet.Headers2.Add(checkboxSelector.GetHeader());
                }
                else if (!string.IsNullOrEmpty(column.Header?.Image))
                {
                    spreadSheet.Headers2.Add(new ImageSpreadSheetHeader
                    {
                        Title = column.Header.Content,
                        ImagePath = column.Header.Image,
                        Tooltip = column.ToolTip
                    });
                }
                else
                {
                    spreadSheet.Headers2.Add(new SpreadSheetHeader(spreadSheet, column.Header?.Content ?? "", spreadSheet.Headers2.Count,
                        listView.IsFilteringAllowed && column.IsFilterable)
                    {
                        SortingAvailable = column.IsSortable,
                        TextAlignment = column.TextAlignment,
                        Tooltip = column.ToolTip
                    });
                }
            }

            spreadSheet.UseHeaders2 = true;
        }
    }
}
