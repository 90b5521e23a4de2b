using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using MiviNor.AndroidViews;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.UI.Droid.Infrastructure.SpreadSheet;

namespace MiviNor.UI.Droid.Infrastructure
{
	/// <summary>
	/// Shows a SpreadSheetModel: a header row above the rows, each a RecyclerView laid out by a
	/// SpreadSheetLayoutManager, the two paired so the columns line up. A row long-pressed while
	/// DragCallback allows it is dragged with the finger and dropped onto or between rows.
	/// </summary>
	public class SpreadSheetView : FrameLayout
	{
		/// <summary>
		/// Decides which rows may be dragged and where they may land; CanDropTo also updates the
		/// feedback view that follows the finger.
		/// </summary>
		public interface IDragCallback
		{
			bool DropBetweenRows { get; }
			bool CanDragRow(int rowIndex);
			bool CanDropTo(int rowIndex, View feedbackView, out int dropBefore, out int leftOffset);
			void Drop();
		}

		private RecyclerView _headers;
		private RecyclerView _rows;
		private SpreadSheetLayoutManager _headersLayout;
		private SpreadSheetLayoutManager _rowsLayout;
		private SpreadSheetItemDecoration _rowDecoration;
		private LinearLayout _dragFeedback;
		private SpreadSheetAdapterHeaders _headersAdapter;
		private SpreadSheetAdapterRows _rowsAdapter;
		private SpreadSheetModel _model;
		private Action _rowDoubleClickOverride;
		private Dictionary<int, int> _columnMaxWidths = new Dictionary<int, int>();
		private List<int> _columnsToMeasure;
		private bool _dragging;
		private bool _dropAllowed;

		public SpreadSheetView(Context context) : this(context, null)
		{
		}

		public SpreadSheetView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			var content = new LinearLayout(context) { Orientation = Orientation.Vertical };

			_headersLayout = new SpreadSheetLayoutManager();
			_rowsLayout = new SpreadSheetLayoutManager();
			_rowsLayout.Pair(_headersLayout);

			var styled = context.Theme.ObtainStyledAttributes(new[] { Resource.Attribute.spreadsheetHeaderBackground, Resource.Attribute.oddBackgroundSelector, Resource.Attribute.evenBackgroundSelector });
			_headers = new RecyclerView(context) { Background = styled.GetDrawable(0) };
			_headers.SetLayoutManager(_headersLayout);
			_headers.AddItemDecoration(new SpreadSheetHeaderDecoration(context));

			_rows = new RecyclerView(context);
			_rows.SetLayoutManager(_rowsLayout);
			var pressed = new ColorDrawable(new Color(0xdd, 0xdd, 0xdd));
			var selected = new ColorDrawable(new Color(0xb3, 0xd7, 0xf5));
			_rowDecoration = new SpreadSheetItemDecoration(context)
			{
				PositionSource = _rowsLayout,
				Pressed = pressed,
				Selected = selected,
				LongPress = new TransitionDrawable(new Drawable[] { pressed, selected }),
				Lifted = new ColorDrawable(new Color(0x80, 0xb3, 0xd7, 0xf5)),
			};
			_rowDecoration.SetRowBackgroundDrawables(styled.GetDrawable(1) ?? new ColorDrawable(Color.White), styled.GetDrawable(2) ?? new ColorDrawable(new Color(0xf4, 0xf4, 0xf4)));
			styled.Recycle();
			_rowDecoration.AttachTo(_rows);

			content.AddView(_headers, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
			content.AddView(_rows, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
			AddView(content, new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));

			// FolderDragDropHelper and the fragments fill it: child 0 the image, child 1 the message.
			_dragFeedback = new LinearLayout(context) { Orientation = Orientation.Horizontal, Visibility = ViewStates.Gone };
			var size = ViewHelper.DpToPx(32f);
			_dragFeedback.AddView(new ImageViewEx(context), new LinearLayout.LayoutParams(size, size));
			_dragFeedback.AddView(new TextView(context) { Visibility = ViewStates.Gone }, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent));
			AddView(_dragFeedback, new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent));
		}

		protected SpreadSheetView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public SpreadSheetModel Model
		{
			get => _model;
			set
			{
				if (_model == value)
					return;
				if (_model != null)
				{
					_model.ScrollToRow -= ModelScrollToRow;
					_model.ResizeColumns -= ModelResizeColumns;
				}
				var oldHeaders = _headersAdapter;
				var oldRows = _rowsAdapter;
				_model = value;
				_headersAdapter = null;
				_rowsAdapter = null;
				if (value != null)
				{
					_headersAdapter = new SpreadSheetAdapterHeaders(value) { ParentView = _headers };
					_rowsAdapter = new SpreadSheetAdapterRows(Context, value) { ParentView = _rows, Controller = this, RowDoubleClickOverride = _rowDoubleClickOverride };
					value.ScrollToRow += ModelScrollToRow;
					value.ResizeColumns += ModelResizeColumns;
				}
				_headersLayout.GridHelper = _headersAdapter;
				_rowsLayout.GridHelper = _rowsAdapter;
				_rowDecoration.DataSource = _rowsAdapter;
				_headers.SetAdapter(_headersAdapter);
				_rows.SetAdapter(_rowsAdapter);
				// The old adapters stop listening to their model only once they are off the views.
				oldHeaders?.Dispose();
				oldRows?.Dispose();
			}
		}

		private void ModelScrollToRow(object sender, ScrollToRowEventArgs e)
		{
			if (_rowsAdapter != null && e.RowIndex >= 0)
				_rows.ScrollToPosition(_rowsAdapter.GetAdapterPositionFromRowColumn(e.RowIndex, 0));
		}

		private void ModelResizeColumns(object sender, EventArgs e)
		{
			_headersLayout.ListChanged();
			_rowsLayout.ListChanged();
			RequestLayout();
		}

		/// <summary>
		/// Runs on a double tap of a row instead of the model's DoubleTapAction.
		/// </summary>
		public Action RowDoubleClickOverride
		{
			get => _rowDoubleClickOverride;
			set
			{
				_rowDoubleClickOverride = value;
				if (_rowsAdapter != null)
					_rowsAdapter.RowDoubleClickOverride = value;
			}
		}

		/// <summary>
		/// The column that takes the width left over; -1 for none.
		/// </summary>
		public int StretchColumn
		{
			get => _rowsLayout.StretchColumn;
			set
			{
				_headersLayout.StretchColumn = value;
				_rowsLayout.StretchColumn = value;
			}
		}

		/// <summary>
		/// When the columns are wider than the view, the stretch column shrinks to fit.
		/// </summary>
		public bool SquashStretchColumn
		{
			get => _rowsLayout.SquashStretchedColumn;
			set
			{
				_headersLayout.SquashStretchedColumn = value;
				_rowsLayout.SquashStretchedColumn = value;
			}
		}

		/// <summary>
		/// Column index to its largest width in pixels.
		/// </summary>
		public Dictionary<int, int> ColumnMaxWidths
		{
			get => _columnMaxWidths;
			set
			{
				_columnMaxWidths = value;
				var widths = new SparseIntArray();
				if (value != null)
				{
					foreach (var pair in value)
						widths.Put(pair.Key, pair.Value);
				}
				_headersLayout.ColumnMaxWidths = widths;
				_rowsLayout.ColumnMaxWidths = widths;
			}
		}

		/// <summary>
		/// The columns whose width is measured from their cells.
		/// </summary>
		public List<int> ColumnsToMeasure
		{
			get => _columnsToMeasure;
			set
			{
				_columnsToMeasure = value;
				_headersLayout.SetColumnsToMeasure(value?.ToArray());
				_rowsLayout.SetColumnsToMeasure(value?.ToArray());
			}
		}

		/// <summary>
		/// False lets each row take the height of its tallest cell.
		/// </summary>
		public bool FixedRowHeight
		{
			get => _rowsLayout.RowHeightFixed;
			set => _rowsLayout.RowHeightFixed = value;
		}

		/// <summary>
		/// Height in pixels of the header row and of each row of fixed height.
		/// </summary>
		public int DefaultRowHeight
		{
			get => _rowsLayout.DefaultRowHeight;
			set
			{
				_headersLayout.DefaultRowHeight = value;
				_rowsLayout.DefaultRowHeight = value;
			}
		}

		public bool ShowHeaders
		{
			get => _headers.Visibility == ViewStates.Visible;
			set => _headers.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
		}

		/// <summary>
		/// The cell view at a visible row and column, or null while that cell is not laid out.
		/// </summary>
		public View FindViewByPosition(int row, int column)
		{
			return _rowsAdapter == null ? null : _rowsLayout.FindViewByPosition(_rowsAdapter.GetAdapterPositionFromRowColumn(row, column));
		}

		#region Drag and drop

		/// <summary>
		/// Rows can be dragged only while a callback is set.
		/// </summary>
		public IDragCallback DragCallback { get; set; }

		public bool CanStartDrag(int rowIndex)
		{
			return DragCallback?.CanDragRow(rowIndex) == true;
		}

		/// <summary>
		/// From here on the touches of the gesture move the feedback view and the drop line, until
		/// the finger is lifted.
		/// </summary>
		public void StartDrag(int rowIndex)
		{
			if (DragCallback == null || _rowsAdapter == null)
				return;
			_dragging = true;
			_dropAllowed = false;
			_rowsAdapter.StartDrag();
			_dragFeedback.Visibility = ViewStates.Visible;
			_rows.Invalidate();
		}

		public override bool DispatchTouchEvent(MotionEvent e)
		{
			if (!_dragging)
				return base.DispatchTouchEvent(e);

			switch (e.Action)
			{
				case MotionEventActions.Move:
					DragTo(e.GetX(), e.GetY());
					break;
				case MotionEventActions.Up:
					DragTo(e.GetX(), e.GetY());
					EndDrag();
					if (_dropAllowed)
						DragCallback?.Drop();
					break;
				case MotionEventActions.Cancel:
					EndDrag();
					break;
			}
			return true;
		}

		private void DragTo(float x, float y)
		{
			_dragFeedback.TranslationX = x;
			_dragFeedback.TranslationY = y - _dragFeedback.Height;

			var callback = DragCallback;
			var row = callback == null ? -1 : _rowsLayout.FindRowAtY(y - _rows.Top - ((View)_rows.Parent).Top, callback.DropBetweenRows);
			if (row < 0)
			{
				_dropAllowed = false;
				_rowDecoration.SetDropTarget(-1, 0, false);
			}
			else
			{
				_dropAllowed = callback.CanDropTo(row, _dragFeedback, out var dropBefore, out var leftOffset);
				_rowDecoration.SetDropTarget(dropBefore, leftOffset, _dropAllowed);
			}
			_rows.Invalidate();
		}

		private void EndDrag()
		{
			_dragging = false;
			_dragFeedback.Visibility = ViewStates.Gone;
			_rowDecoration.SetDropTarget(-1, 0, false);
			_rowsAdapter?.StopDrag();
			// The pressed row never got the end of its touch.
			_rowsAdapter?.RowPressed(null);
			_rows.Invalidate();
		}

		#endregion
	}
}
