/*
 * Spreadsheet model for tool assemblies that can move a row up or down when given the underlying
 * data object instead of the row.
 */
using MiviNor.Client.Infrastructure;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.MobilePresenters.ComponentsOverrides.SpreadSheet
{
    public class ToolAssembliesSpreadSheetModel : CommonMobile.Presenters.ProductView.SpreadSheetModel
    {
        public ToolAssembliesSpreadSheetModel(List<CommonMobile.Presenters.ProductView.SpreadSheetRow> rows) : base(rows)
        {
        }

        public void MoveRowUpOrDownByModel(object rowModel, bool up)
        {
            // Hidden rows are searched too. Each Model checked is hard-cast to the tool assembly
            // entry type, and its DalModel is compared with == against an object, which is a
            // reference comparison.
            var row = AllRowsIncludingHidden.FirstOrDefault(r => ((CommonMobile.Presenters.Jobs.ToolAssembliesForJob.ToolAssemblyTableViewEntry_Base)r.Model).DalModel == rowModel);
            if (row == null)
            {
                // No matching row means nothing moves.
                return;
            }

            MoveRowUpOrDown(row, up);
        }
    }
}
