/*
 * Feeds a spreadsheet's header row into the shared cell adapter base, as a single row with one
 * cell per header column. UseHeaders2 picks Headers2 or Headers, and the column count, view type
 * and binding all follow the same choice, so they must stay in step. View type 0 is used for every
 * plain header and for SpreadSheetHeader or ImageSpreadSheetHeader entries, and it inflates
 * HeaderCellEx; any other Headers2 entry gets type 1 and HeaderCell.
 */
using Android.Support.V7.Widget;
using Android.Views;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;

namespace MiviNor.UI.Droid.Infrastructure.SpreadSheet
{
    class SpreadSheetAdapterHeaders : SpreadSheetAdapterBase
    {
        /// <summary>
        /// A one-element array holding 0, shared by every column, so measuring only looks at row 0,
        /// the only row there is.
        /// </summary>
        private static readonly int[] ZerothRow = new int[1];

        public SpreadSheetAdapterHeaders(SpreadSheetModel model)
        {
            Model = model;
        }

        public SpreadSheetModel Model { get; set; }

        public override bool MeasureModeEnabled { get; set; }

        public override int ColumnCount
        {
            get
            {
                if (Model.UseHeaders2)
                    return Model.Headers2.Count;
                return Model.Headers.Count;
            }
        }

        protected override int RowCount => 1;

        protected override long GetCellId(int row, int column)
        {
            // With a single row, the column index alone is a unique cell id.
            return column;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(viewType == 0 ? Resource.Layout.HeaderCellEx:Resource.Layout.HeaderCell, parent, false);

            return new SpreadSheetHolderHeader(view, null);
        }

        protected override void OnBindCell(RecyclerView.ViewHolder holder, int row, int column)
        {
            // Headers2 entries get the full header binding; plain headers bind their text only.
            if (Model.UseHeaders2)
            {
                ((SpreadSheetHolderHeader) holder).Bind(Model.Headers2[column], null);
            }
            else
            {
                ((SpreadSheetHolderHeader) holder).BindOnlyText(Model.Headers[column]);
            }
        }

        protected override int GetCellViewType(int row, int column)
        {
            if (!Model.UseHeaders2)
                return 0;
            // These two header kinds share the type-0 layout with plain headers; every other
            // Headers2 entry is type 1.
            if (Model.Headers2[column] is SpreadSheetHeader || Model.Headers2[column] is ImageSpreadSheetHeader)
                return 0;
            return 1;
        }

        public override int[] GetRowsToMeasureForColumn(int col)
        {
            return ZerothRow;
        }
    }
}
