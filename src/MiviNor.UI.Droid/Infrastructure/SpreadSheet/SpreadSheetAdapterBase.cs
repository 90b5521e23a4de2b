/*
 * Maps RecyclerView's flat item positions to spreadsheet cells in row-major order and passes
 * binding, view types and IDs to the subclass's per-cell methods. Each position-based override
 * first decodes the position into the shared `_row` and `_column` fields and then reads them at
 * once. A pre-measure mode can be switched on for one column. In that mode, binds of that column's
 * row-0 position are redirected through the list of rows from `GetRowsToMeasureForColumn`, one row
 * per bind. Any other position ends the mode. Row-level insert and remove notices become item
 * ranges of one full row.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;

namespace MiviNor.UI.Droid.Infrastructure.SpreadSheet
{
    public abstract class SpreadSheetAdapterBase : RecyclerView.Adapter, AndroidViews.SpreadSheetLayoutManager.IGridAdapterHelper
    {
        private int _row;
        private int _column;

        /// <summary>
        /// A value of -1 means no column is being pre-measured.
        /// </summary>
        private int _measuredColumn = -1;
        private int[] _cellsToMeasure;
        private int _measuredRowIndex;

        public abstract int ColumnCount { get; }

        protected abstract long GetCellId(int row, int column);
        protected abstract int RowCount { get; }
        protected abstract void OnBindCell(RecyclerView.ViewHolder holder, int row, int column);
        protected abstract int GetCellViewType(int row, int column);

        public abstract bool MeasureModeEnabled { get; set; }
        public abstract int[] GetRowsToMeasureForColumn(int col);

        protected SpreadSheetAdapterBase(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected SpreadSheetAdapterBase()
        {
        }

        /// <summary>
        /// This member is required for SpreadSheetLayoutManager implementation. Adapter implementation is responsible for mapping (row, column) --> adapter position
        /// </summary>
        public int GetAdapterPositionFromRowColumn(int p0, int p1)
        {
            // Row-major layout: with 4 columns, row 2, column 1 maps to position 2*4+1 = 9.
            return p0 * ColumnCount + p1;
        }

        private void ParseAdapterPosition(int pos)
        {
            // This is the inverse of `GetAdapterPositionFromRowColumn`: with 4 columns, position 9
            // gives row 2, column 1.
            _row = pos / ColumnCount;
            _column = pos % ColumnCount;
            if (_measuredColumn >= 0)
            {
                // While measuring, the measured column's row-0 slot stands in for the next listed
                // row. Decoding any other position turns measure mode off.
                if (_column == _measuredColumn && _row == 0)
                {
                    _row = _cellsToMeasure[_measuredRowIndex];
                }
                else
                {
                    SetPreMeasureModeForColumn(-1);
                }
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ParseAdapterPosition(position);
            OnBindCell(holder, _row, _column);
            // The index advances only after a bind, so the next bind of that slot takes the
            // following listed row. `GetItemViewType` and `GetItemId` decode positions too but
            // never advance it.
            if (_column == _measuredColumn)
            {
                _measuredRowIndex++;
            }
        }

        public override int GetItemViewType(int position)
        {
            ParseAdapterPosition(position);
            return GetCellViewType(_row, _column);
        }

        public override long GetItemId(int position)
        {
            ParseAdapterPosition(position);
            return GetCellId(_row, _column);
        }

        public override int ItemCount => RowCount * ColumnCount;

        /// <summary>
        /// This stays true while the listed rows are not yet all bound.
        /// </summary>
        public bool HasNextCellForPreMeasuring => _measuredColumn != -1 && _measuredRowIndex < _cellsToMeasure.Length;

        public void SetPreMeasureModeForColumn(int col)
        {
            // Asking again for the current column keeps the current progress instead of restarting
            // the row list.
            if (col == _measuredColumn)
            {
                return;
            }

            // -1 and any other out-of-range column clear the mode and drop the row list.
            if (col >= 0 && col < ColumnCount)
            {
                MeasureModeEnabled = true;
                _measuredRowIndex = 0;
                _cellsToMeasure = GetRowsToMeasureForColumn(col);
                _measuredColumn = col;
            }
            else
            {
                _measuredColumn = -1;
                _cellsToMeasure = null;
                MeasureModeEnabled = false;
            }
        }

        public RecyclerView ParentView { get; set; }

        protected void NotifyDecorationsChanged()
        {
            ((View)ParentView)?.PostInvalidate();
        }

        protected void NotifyRowInserted(int index)
        {
            // With 4 columns, inserting row 3 reports positions 12 to 15 as inserted.
            NotifyItemRangeInserted(index * ColumnCount, ColumnCount);
        }

        protected void NotifyRowRemoved(int index)
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(index), "Row index should not be negative");
            }
            NotifyItemRangeRemoved(index * ColumnCount, ColumnCount);
        }
    }
}
