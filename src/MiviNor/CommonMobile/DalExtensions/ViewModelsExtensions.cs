/*
 * Queries an assembly view's spreadsheet rows, including hidden ones. Rows are split by whether
 * their first cell is an add-related-item cell, and first-column titles are read as text.
 */
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.ProductView;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.CommonMobile.DalExtensions
{
    public static class ViewModelsExtensions
    {
        public static List<SpreadSheetRow> GetAddedItems2(this AssemblyViewPresenterModel assemblyViewModel)
        {
            // Rows whose first cell is an AddRelatedItemCellModel count as placeholders, and every
            // other row counts as added. Each row needs at least one column, or the index throws.
            return assemblyViewModel.SpreadSheet.AllRowsIncludingHidden.Where(x => !(x.Columns[0] is AddRelatedItemCellModel)).ToList();
        }

        public static List<SpreadSheetRow> GetNonAddedItems2(this AssemblyViewPresenterModel assemblyViewModel)
        {
            return assemblyViewModel.SpreadSheet.AllRowsIncludingHidden.Where(x => x.Columns[0] is AddRelatedItemCellModel).ToList();
        }

        public static List<string> GetFirstColumnTitles(this AssemblyViewPresenterModel assemblyViewModel)
        {
            // Child rows are skipped, so only top-level rows give titles, each taken from the
            // first cell's ToString.
            return assemblyViewModel.SpreadSheet.AllRowsIncludingHidden.Where(x => !x.IsChild).Select(x => x.Columns[0].ToString()).ToList();
        }

        public static List<string> GetAddedFirstColumnTitles(this AssemblyViewPresenterModel assemblyViewModel)
        {
            // Like GetFirstColumnTitles, but also drops the add-related-item placeholder rows.
            return assemblyViewModel.SpreadSheet.AllRowsIncludingHidden.Where(x => !x.IsChild)
                .Where(x => !(x.Columns[0] is AddRelatedItemCellModel)).Select(x => x.Columns[0].ToString()).ToList();
        }
    }
}
