/*
 * Converts a tool advisor result into a spreadsheet by building the desktop tree-list grid off
 * screen and reusing its visible columns. Every cell comes from the injected cell converter, given
 * a column and an item. Headers and filtered headers are taken from the same columns, so cells and
 * headers line up by index.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MiviNor.Client.Infrastructure.View_Models.Machining;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.Client.UI.Helpers;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.CommonMobile.Presenters.ToolAdvisor;
using MiviNor.MobilePresenters.Presenters.AssemblyView.ConverterToSpreadSheet;
using Telerik.Windows.Controls;

namespace MiviNor.MobilePresenters.Presenters.ToolAdvisor
{
    /// <summary>
    /// Builds the spreadsheet of a tool advisor result: the columns of the desktop result grid,
    /// one row per displayed assembly (selection check box first) with its tool items as child
    /// rows below it.
    /// </summary>
    public class PreAssembliesToSpreadSheetConverter
    {
        private readonly TelerikGridToSpreadSheetConverterForToolAdvisor _cellConverter;

        public PreAssembliesToSpreadSheetConverter(TelerikGridToSpreadSheetConverterForToolAdvisor cellConverter)
        {
            _cellConverter = cellConverter;
        }

        public SpreadSheetModel Convert(PreAssembliesDataViewModel preAssemblies)
        {
            // This grid is never shown; it exists only so the desktop helper can define the
            // columns.
            var grid = new RadTreeListView();
            ToolAdvisorResultGridHelper.CreateResultGrid(grid, preAssemblies);
            // Hidden columns are dropped here, so every row has one cell per remaining column.
            var columns = grid.Columns.Where(x => x.IsVisible).ToList();

            var rows = new List<SpreadSheetRow>();
            foreach (var assembly in preAssemblies.DisplayedAssemblies)
            {
                var row = CreateRow(columns, assembly);
                row.ChildRows = assembly.ResultToolItems.Select(item => CreateRow(columns, item)).ToList();
                row.ChildRows.ForEach(x => x.IsChild = true);
                rows.Add(row);
                // Child rows are attached to their parent and also added to the flat list directly
                // after it. For example, an assembly with two items yields the rows parent, item,
                // item.
                rows.AddRange(row.ChildRows);
            }

            var spreadSheet = new SpreadSheetModel(rows)
            {
                Headers = columns.Select(x => x.Header?.Content ?? "").ToList()
            };
            FeatureSequencePagePresenter.SetupFilteredHeaders(spreadSheet, columns);
            return spreadSheet;
        }

        private SpreadSheetRow CreateRow(List<GridViewColumn> columns, ResultItemViewModel item)
        {
            var row = new SpreadSheetRow { Model = item };
            foreach (var column in columns)
            {
                row.Columns.Add(_cellConverter.CreateCell(column, item));
            }
            return row;
        }
    }
}
