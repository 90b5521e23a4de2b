/*
 * Adapts a spreadsheet model to an Android RecyclerView-based grid: each cell model type is
 * matched to a layout and view holder through the entry table, and the index of the matching entry
 * serves as the view type. Rows come from the model's visible rows, or from all rows including
 * hidden ones while measure mode is on. Per-row visibility changes are collected into pending
 * insert and remove sets and flushed as fine-grained notifications when the model raises its
 * visible-rows change. The adapter also picks representative rows for column measurement, answers
 * decoration state queries, and turns row clicks into single taps, double taps and drag starts.
 */
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.MobilePresenters.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using static MiviNor.CommonMobile.Bootstrapper;
using static MiviNor.CommonMobile.Logger;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;
using MiviNor.MobilePresenters.ComponentsOverrides.SpreadSheet.CellModels;
using MiviNor.UI.Shared;
using TaskStatus = System.Threading.Tasks.TaskStatus;

namespace MiviNor.UI.Droid.Infrastructure.SpreadSheet
{
	internal class SpreadSheetAdapterRows : SpreadSheetAdapterBase, SpreadSheetItemDecoration.IRowDecorationSource, IRowEventsCallback
	{
		/// <summary>
		/// Two clicks on the same row within 400 ms count as a double tap in RowClicked.
		/// </summary>
		private static readonly TimeSpan DoubleTapDelay = new TimeSpan(0, 0, 0, 0, 400);

		/// <summary>
		/// Describes one cell kind: its model type, layout, holder factory, and how to estimate a
		/// cell's width and hash it for deduplication when measuring columns.
		/// </summary>
		private class Entry
		{
			public bool StrictMeasurement { get; protected set; } = false;
			public Func<ISpreadSheetCellModel, int> MeasureModel { get; protected set; }
			public Func<ISpreadSheetCellModel, int> HashModel { get; protected set; }
			public Type ModelType { get; protected set; }

			public int LayoutResource { get; }
			public Func<View, IRowEventsCallback, SpreadSheetHolder> Ctor { get; }

			protected Entry(Func<View, IRowEventsCallback, SpreadSheetHolder> ctor, int layoutResource)
			{
				this.LayoutResource = layoutResource;
				this.Ctor = ctor;
			}

			/// <summary>
			/// T is inferred from the holder factory's return type, so the entry's ModelType is the
			/// holder's cell model type.
			/// </summary>
			public static Entry<T> Create<T>(Func<View, IRowEventsCallback, SpreadSheetHolder<T>> ctor,
				int layoutResource)
				where T : CellModelBase
			{
				return new Entry<T>(ctor, layoutResource);
			}
		}

		private class Entry<T> : Entry where T : CellModelBase
		{
			public Entry(Func<View, IRowEventsCallback, SpreadSheetHolder<T>> ctor, int layoutResource)
				: base(ctor, layoutResource)
			{
				this.ModelType = typeof(T);
			}

			/// <summary>
			/// Wraps the typed delegates in casts to the concrete model type; the casts hold
			/// because entries are only used for cells whose type matched ModelType. A null hash
			/// only suits strict entries, because only non-strict entries call HashModel.
			/// </summary>
			public Entry Measuring(Func<T, int> measure, Func<T, int> hash, bool strict = false)
			{
				MeasureModel = x => measure((T)x);
				HashModel = x => hash((T)x);
				StrictMeasurement = strict;
				return this;
			}
		}

		private const string LogTag = "SpreadsheetAdapterRows";

		private const int WidthMultiplier = 4;
		private const float MeasureTolerance = 0.75f;
		private readonly LayoutInflater _inflater;
		private IList<SpreadSheetRow> _allRows;
		private bool _isDragging;
		private bool _isDisposing;
		private bool _measureModeEnabled;

		/// <summary>
		/// Rows that became visible since the last visible-rows notification, keyed by StableId.
		/// </summary>
		private readonly Dictionary<long, SpreadSheetRow> _insertedRows = new Dictionary<long, SpreadSheetRow>();
		/// <summary>
		/// Rows that became hidden, keyed by StableId and mapped to the position they held in
		/// VisibleRows when hidden.
		/// </summary>
		private readonly Dictionary<long, int> _removedRows = new Dictionary<long, int>();

		/// <summary>
		/// Order matters: GetTypeViewType returns the first entry whose ModelType matches, and that
		/// index is the view type passed to OnCreateViewHolder.
		/// </summary>
		private readonly Entry[] _entries = new[]
		{
			Entry
				.Create((v, c) => new SpreadSheetHolderAddRelated(v, c),
					Resource.Layout.scell_add_related)
				.Measuring(x => x.Title?.Length ?? 0, x => x.Title?.GetHashCode() ?? 0),
			Entry
				.Create((v, c) => new SpreadSheetHolderEditInt(v, c),
					Resource.Layout.scell_edit_int)
				.Measuring(x => x.Value.ToString(CultureInfo.CurrentCulture).Length + 2, x => x.Value),
			Entry
				.Create((v, c) => new SpreadSheetHolderEditString(v, c),
					Resource.Layout.scell_edit_string)
				.Measuring(x => (x.Value?.Length ?? 0) + 2, x => x.Value?.GetHashCode() ?? 0),
			Entry
				.Create<EditableFirstCellModel>((v, c) => new SpreadSheetCellFirstEditable(v, c),
					Resource.Layout.scell_first_editable)
				.Measuring(MeasureFirstCell, HashFirstCell),
			Entry
				.Create((v, c) => new SpreadSheetHolderCheckable<MachiningSelectionCellModel>(v, c),
					Resource.Layout.scell_checkable)
				.Measuring(x => x.DeepLevel * 3 + 6, null, true),
			Entry
				.Create((v, c) => new SpreadSheetHolderCheckable<CheckableCellModel>(v, c),
					Resource.Layout.scell_checkable)
				.Measuring(x => x.DeepLevel * 3 + 6, null, true),
			Entry
				.Create((v, c) => new SpreadSheetHolderFirst<FirstCellModel>(v, c),
					Resource.Layout.scell_first)
				.Measuring(MeasureFirstCell, HashFirstCell),
			Entry
				.Create((v, c) => new SpreadSheetHolderImage(v, c),
					Resource.Layout.scell_image)
				.Measuring(MeasureImageCell, x => x.ImagePath.GetHashCode(), true),
			Entry
				.Create((v, c) => new SpreadSheetHolderMaterial(v, c),
					Resource.Layout.scell_materials)
				.Measuring(x => x.Materials?.Count ?? 0, null, true),
			Entry
				.Create((v, c) => new SpreadSheetHolderMultiImage(v, c),
					Resource.Layout.scell_multi_image)
				.Measuring(MeasureMultiImageCell, HashMultiImageCell),
			Entry
				.Create((v, c) => new SpreadSheetHolderUserMessage(v, c),
					Resource.Layout.scell_user_message)
				.Measuring(x => x.ToString().Length, x => x.ToString().GetHashCode()),
			Entry
				.Create((v, c) => new SpreadSheetHolderUserMessageAction(v, c),
					Resource.Layout.scell_user_action)
				.Measuring(MeasureActionCell, HashActionCell),
			Entry
				.Create((v, c) => new SpreadSheetHolderString(v, c),
					Resource.Layout.scell_string)
				.Measuring(x => x.StringValue?.Length ?? 0, x => x.StringValue?.GetHashCode() ?? 0),
			Entry
				.Create((v, c) => new SpreadSheetHolderString(v, c),
					Resource.Layout.scell_string)
				.Measuring(x => x.StringValue?.Length ?? 0, x => x.StringValue?.GetHashCode() ?? 0),
		};

		/// <summary>
		/// Constructor with a JNI handle, used by the Xamarin.Android runtime to wrap an existing
		/// Java instance.
		/// </summary>
		protected SpreadSheetAdapterRows(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference,
			transfer)
		{
		}

		/// <summary>
		/// Throws ArgumentException on a null model. Setting AllRows subscribes to each row's
		/// changes; stable ids are turned on and rely on GetCellId.
		/// </summary>
		public SpreadSheetAdapterRows(Context context, SpreadSheetModel model)
		{
			Model = model ?? throw new ArgumentException("Model can't be null for SpreadSheetAdapterRows");
			Model.PropertyChanged += ModelPropertyChanged;
			AllRows = Model.AllRowsIncludingHidden;

			_inflater = LayoutInflater.From(context);
			HasStableIds = true;
		}

		/// <summary>
		/// A new row list triggers a full refresh. A visible-rows change flushes the pending
		/// removals and insertions collected by RowOnPropertyChanged, falling back to a full
		/// refresh when none are pending. The layout request is posted so it runs after the current
		/// pass.
		/// </summary>
		private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(Model.AllRowsIncludingHidden))
			{
				AllRows = Model.AllRowsIncludingHidden;
				NotifyDataSetChanged();
				
				Controller?.Post(() => Controller.RequestLayout());
			}

			if (e.PropertyName == nameof(Model.VisibleRows))
			{
				var updated = false;

				if (_removedRows.Count > 0)
				{
					// Removals are sent from the highest position down, so each recorded index
					// still points at the right row when notified: removing 2 then 5 in ascending
					// order would shift the old row 5 to 4.
					var removedIndexes = _removedRows.Values.ToList();
					removedIndexes.Sort();
					removedIndexes.Reverse();

					foreach (var index in removedIndexes)
					{
						NotifyRowRemoved(index);
					}
					
					_removedRows.Clear();
					updated = true;
				}

				if (_insertedRows.Count > 0)
				{
					// Insert positions are taken from the updated VisibleRows list, in ascending
					// order.
					for (var pos = 0; pos < Model.VisibleRows.Count; pos++)
					{
						if (_insertedRows.ContainsKey(Model.VisibleRows[pos].StableId))
						{
							NotifyRowInserted(pos);
						}
					}
					
					_insertedRows.Clear();
					updated = true;
				}

				if (!updated)
				{
					NotifyDataSetChanged();
				}
				Controller?.Post(() => Controller?.RequestLayout());
			}
		}

		/// <summary>
		/// Moves the row PropertyChanged subscription from the old list to the new one and
		/// refreshes unless the adapter is being disposed.
		/// </summary>
		private IList<SpreadSheetRow> AllRows
		{
			get => _allRows;
			set
			{
				if (_allRows != null)
				{
					foreach (var row in _allRows)
					{
						row.PropertyChanged -= RowOnPropertyChanged;
					}
				}

				_allRows = value;
				if (_allRows != null)
				{
					foreach (var row in _allRows)
					{
						row.PropertyChanged += RowOnPropertyChanged;
					}
				}

				if (!_isDisposing)
				{
					NotifyDataSetChanged();
				}
			}
		}
		/// <summary>
		/// Measure mode switches row count, binding and ids to the list that includes hidden rows.
		/// </summary>
		private List<SpreadSheetRow> CurrentRows => MeasureModeEnabled ? Model?.AllRowsIncludingHidden :  Model?.VisibleRows;

		/// <summary>
		/// Selection changes on visible rows only redraw decorations. Visibility changes are
		/// recorded as pending, and an opposite change before the flush cancels the pending one, so
		/// showing and hiding a row between two notifications sends nothing. A hidden row's
		/// position is read from VisibleRows at that moment and is skipped when the row is not
		/// found there.
		/// </summary>
		private void RowOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var row = (SpreadSheetRow)sender;
			
			if (e.PropertyName == nameof(row.IsSelected) && row.IsVisible)
			{
				NotifyDecorationsChanged();
			}

			if (e.PropertyName == nameof(row.IsVisible))
			{
				if (row.IsVisible)
				{
					if (_removedRows.ContainsKey(row.StableId))
					{
						_removedRows.Remove(row.StableId);
					}
					else
					{
						_insertedRows[row.StableId] = row;
					}
				}
				else
				{
					if (_insertedRows.ContainsKey(row.StableId))
					{
						_insertedRows.Remove(row.StableId);
					}
					else
					{
						var pos = Model.VisibleRows.IndexOf(row);

						if (pos >= 0)
						{
							_removedRows[row.StableId] = pos;
						}
					}
				}
			}
		}

		/// <summary>
		/// Column count follows whichever header set the model is configured to use, and is 0 when
		/// that set is null.
		/// </summary>
		public override int ColumnCount => Model.UseHeaders2
			? Model.Headers2?.Count ?? 0
			: Model.Headers?.Count ?? 0;

		public override bool MeasureModeEnabled
		{
			get => _measureModeEnabled;
			set => _measureModeEnabled = value;
		}

		protected override int RowCount => CurrentRows?.Count ?? 0;

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var e = _entries[viewType];
			var view = _inflater.Inflate(e.LayoutResource, parent, false);
			return e.Ctor(view, this);
		}

		/// <summary>
		/// Cell id is the row's StableId plus the column index, for example StableId 1000 and
		/// column 3 give 1003.
		/// </summary>
		protected override long GetCellId(int row, int column)
		{
			return CurrentRows[row].StableId + column;
		}

		protected override void OnBindCell(RecyclerView.ViewHolder holder, int row, int column)
		{
			((SpreadSheetHolder)holder).Bind(CurrentRows[row].Columns[column], CurrentRows[row]);
		}

		protected override int GetCellViewType(int row, int column)
		{
			var type = CurrentRows[row].Columns[column].GetType();
			return GetTypeViewType(type);
		}

		public int CellViewTypeCount => _entries.Length;

		/// <summary>
		/// EnumCellModel cells share the entry whose model type is StringCellModel. Any type
		/// without an entry throws ArgumentException.
		/// </summary>
		private int GetTypeViewType(Type type)
		{
			if (type == typeof(EnumCellModel))
			{
				type = typeof(StringCellModel);
			}

			var index = 0;
			foreach (var entry in _entries)
			{
				if (entry.ModelType == type)
				{
					return index;
				}

				index++;
			}

			throw new ArgumentException("Unknown cell model type");
		}
		
		/// <summary>
		/// Returns indexes of rows whose cells in column col should be measured, chosen per entry
		/// type from the estimated sizes. Strict entries contribute only their single largest row,
		/// and the first one wins a tie. Other entries contribute every row of that type within 75%
		/// of the type's largest size, deduplicated by HashModel so the last row with a given hash
		/// is kept. Example: sizes 21, 16 and 10 give a threshold of (int)15.75 = 15, so rows sized
		/// 21 and 16 are candidates and 10 is not.
		/// </summary>
		public override int[] GetRowsToMeasureForColumn(int col)
		{
			var n = RowCount;
			
			var rows = new ISpreadSheetCellModel[n];
			
			var viewTypes = new int[n];
			var measuredCellSizes = new int[n];
			
			var maxSizes = new int[_entries.Length];
			var maxSizeIndexes = new int[_entries.Length];

			for (var i = 0; i < _entries.Length; i++)
			{
				// int.MinValue ensures the first row of a type always becomes its maximum.
				maxSizes[i] = int.MinValue;
			}

			for (var i = 0; i < _entries.Length; i++)
			{
				// An index of -1 marks an entry type with no rows in this column, and such types
				// are skipped below.
				maxSizeIndexes[i] = -1;
			}

			var j = 0;
			foreach (var row in CurrentRows)
			{
				var cell = row.Columns[col];
				var type = GetTypeViewType(cell.GetType());
				var size = _entries[type].MeasureModel(cell);
				rows[j] = cell;
				viewTypes[j] = type;
				measuredCellSizes[j] = size;
				if (maxSizes[type] < size)
				{
					maxSizes[type] = size;
					maxSizeIndexes[type] = j;
				}

				j++;
			}

			var result = new List<int>();
			for (var i = 0; i < _entries.Length; i++)
			{
				if (maxSizeIndexes[i] >= 0)
				{
					if (_entries[i].StrictMeasurement)
					{
						result.Add(maxSizeIndexes[i]);
					}
					else
					{
						//Предотвращение дубликатов в размерах строк
						var hashes = new Dictionary<int, int>();
						for (j = 0; j < n; j++)
						{
							var min = (int)(maxSizes[i] * MeasureTolerance);
							
							if (viewTypes[j] == i && measuredCellSizes[j] >= min)
							{
								hashes[_entries[i].HashModel(rows[j])] = j;
							}
						}

						result.AddRange(hashes.Values);
					}
				}
			}

			return result.ToArray();
		}

		/// <summary>
		/// Combines flags for row decorations. Selected rows also get Dragged while a drag is
		/// active. The pressed row gets LongPressed when the controller can start a drag from it,
		/// otherwise Pressed.
		/// </summary>
		public SpreadSheetItemDecoration.RowStates GetRowStates(int row)
		{
			var result = SpreadSheetItemDecoration.RowStates.None;

			if (CurrentRows[row].IsSelected)
			{
				result = result | SpreadSheetItemDecoration.RowStates.Selected;

				if (_isDragging)
				{
					result = result | SpreadSheetItemDecoration.RowStates.Dragged;
				}
			}

			if (row == _pressedRowIndex)
			{
				if (Controller?.CanStartDrag(_pressedRowIndex) == true)
				{
					result = result | SpreadSheetItemDecoration.RowStates.LongPressed;
				}
				else
				{
					result = result | SpreadSheetItemDecoration.RowStates.Pressed;
				}
			}

			return result;
		}

		/// <summary>
		/// IndexOf gives -1 for a row not in the current list, which matches no row.
		/// </summary>
		public void RowPressed(SpreadSheetRow row)
		{
			_pressedRowIndex = CurrentRows.IndexOf(row);
			NotifyDecorationsChanged();
		}

		public bool RowLongClickable(SpreadSheetRow row)
		{
			return Controller?.CanStartDrag(CurrentRows.IndexOf(row)) == true;
		}

		/// <summary>
		/// Selects the row first through RowClicked, then starts a drag if the controller allows it
		/// at that index.
		/// </summary>
		public void RowLongClicked(SpreadSheetRow row)
		{
			if (!row.IsSelected)
			{
				RowClicked(row);
			}

			var rowIndex = CurrentRows.IndexOf(row);
			if (Controller?.CanStartDrag(rowIndex) == true)
			{
				//Запускает Drag-and-drop перестановку строк.
				Controller.StartDrag(rowIndex);
			}
		}

		/// <summary>
		/// Double-tap tracking runs only when a double-tap action or override exists. A second
		/// click on the same index within DoubleTapDelay runs the override, or the model's
		/// DoubleTap if there is none, resets the tracking so a third click starts fresh, and skips
		/// the normal row click. Otherwise the row's click task runs, and if it has not already
		/// completed it is passed to the workflow aggregator to show loading.
		/// </summary>
		public void RowClicked(SpreadSheetRow row)
		{
			if (Model.DoubleTapAction != null || RowDoubleClickOverride != null)
			{
				var rowIndex = CurrentRows.IndexOf(row);
				var now = DateTime.Now;

				if (rowIndex == _lastClickedRowIndex && now - _lastClickTime < DoubleTapDelay)
				{
					var doubleClickOverride = RowDoubleClickOverride;
					if (doubleClickOverride != null)
					{
						doubleClickOverride();
					}
					else
					{
						Model.DoubleTap();
					}

					_lastClickedRowIndex = -1;
					_lastClickTime = DateTime.MinValue;
					return;
				}

				_lastClickedRowIndex = rowIndex;
				_lastClickTime = now;
			}

			var task = row.Click();
			if (task.Status != TaskStatus.RanToCompletion)
			{
				MiviNor.CommonMobile.Bootstrapper.Container.Resolve<IWorkflowAggregator>().StartLoading(task, null);
			}

			NotifyDecorationsChanged();
		}

		/// <summary>
		/// Takes priority over the model's DoubleTap when set.
		/// </summary>
		public Action RowDoubleClickOverride { get; set; }

		private int _pressedRowIndex = -1;
		private int _lastClickedRowIndex = -1;

		private DateTime _lastClickTime = DateTime.MinValue;

		public void StartDrag()
		{
			_isDragging = true;
		}

		public void StopDrag()
		{
			_isDragging = false;
		}

		/// <summary>
		/// Width estimate in character units: text length, plus 6 for an image, plus 6 for the
		/// current row, plus 3 per depth level. Example: "Abc" with an image, current, at depth 2
		/// gives 3 + 6 + 6 + 6 = 21.
		/// </summary>
		private static int MeasureFirstCell(FirstCellModel x)
		{
			var res = x.Text?.Length ?? 0;
			if (!string.IsNullOrEmpty(x.Image))
			{
				res += 6; // Width of image approx. Depends on scell_first layouting
			}

			if (x.IsCurrent)
			{
				res += 6;
			}

			res += x.DeepLevel * 3;

			return res;
		}

		/// <summary>
		/// Mixes the image-empty flag, the current flag and the depth into the text hash, so cells
		/// with the same text but different flags tend to hash apart.
		/// </summary>
		private static int HashFirstCell(FirstCellModel x)
		{
			var res = x.Text?.GetHashCode() ?? 0;
			if (string.IsNullOrEmpty(x.Image))
			{
				res ^= 941083987;
			}

			if (x.IsCurrent)
			{
				res ^= 805306457;
			}

			return res ^ (x.DeepLevel * 961748941);
		}

		/// <summary>
		/// Starts from a width of 100 and adds (ratio - 1) * 100 when the path has a cached ratio,
		/// capped at 400 (100 * WidthMultiplier). Example: ratio 1.5 gives 150, ratio 5 gives 500
		/// which is capped to 400.
		/// </summary>
		private static int MeasureImageCell(ImageCellModel x)
		{
			//Height = 100
			var obligatoryImageHeight = 100;
			var imageWidth = obligatoryImageHeight;
			if (x.ImagePath != null && ImageRatios.Cache.ContainsKey(x.ImagePath))
				imageWidth += (int)(((double)ImageRatios.Cache[x.ImagePath] - 1) * 100);
			imageWidth = Math.Min(obligatoryImageHeight * WidthMultiplier, imageWidth);
			return imageWidth;
		}

		/// <summary>
		/// Estimate is 6 per image plus 3 per nesting level, plus (ratio - 1) * 6 for each image
		/// with a cached ratio, plus the text length. Example: 2 images at level 1, one with ratio
		/// 2 and no text, give 12 + 3 + 6 = 21.
		/// </summary>
		private static int MeasureMultiImageCell(MultiImageCellModel x)
		{
			var res = x.Count * 6 + x.NestedLevel * 3;
			foreach (ImageCellModel image in x)
			{
				if (ImageRatios.Cache.ContainsKey(image.ImagePath))
					res += (int)((ImageRatios.Cache[image.ImagePath] - 1) * 6);
			}
			if (!string.IsNullOrEmpty(x.StringValue))
				res += x.StringValue.Length;

			return res;
		}

		/// <summary>
		/// Combines the text hash with the image count and, only when the sum is non-zero, the
		/// summed path hashes of images that have cached ratios.
		/// </summary>
		private static int HashMultiImageCell(MultiImageCellModel x)
		{
			var hash = x.StringValue?.GetHashCode() ?? 0;
			hash ^= (941083987 * x.Count);
			var ratios = 0;
			foreach (ImageCellModel image in x)
			{
				if (ImageRatios.Cache.ContainsKey(image.ImagePath))
					ratios += image.ImagePath.GetHashCode();
			}
			if (ratios != 0)
			{
				hash ^= 961748941 + ratios;
			}
			return hash;
		}

		/// <summary>
		/// Text length, plus 6 for an image, plus the action title length scaled by 1.3 and padded
		/// by 3 for the button. Example: a 10-character title adds (int)13.0 + 3 = 16.
		/// </summary>
		private static int MeasureActionCell(UserMessageWithActionCellModel x)
		{
			var stringValue = x.StringValue;
			var cellSize = 0;
			if (stringValue != null)
				cellSize += stringValue.Length;
			if (!string.IsNullOrEmpty(x.Image))
			{
				cellSize += 6; // Width of image approx. Depends on scell_first layouting
			}

			if (!string.IsNullOrEmpty(x.ActionTitle))
				cellSize += (int)((double)x.ActionTitle.Length * 1.3) + 3; // width of action title button

			return cellSize;
		}

		private static int HashActionCell(UserMessageWithActionCellModel x)
		{
			var res = x.StringValue?.GetHashCode() ?? 0;
			if (!string.IsNullOrEmpty(x.Image))
			{
				res ^= 941083987;
			}

			if (!string.IsNullOrEmpty(x.ActionTitle))
			{
				res ^= (x.ActionTitle.GetHashCode() * 0x1f);
			}

			return res;
		}

		/// <summary>
		/// The model handler is removed only when disposing from managed code. _isDisposing is set
		/// before clearing AllRows, so the setter unsubscribes every row without calling
		/// NotifyDataSetChanged on an adapter that is being torn down.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			Log.Debug("SpreadSheetAdapter Dispose start");
			if (disposing)
			{
				if (Model != null)
				{
					Model.PropertyChanged -= ModelPropertyChanged;
				}
			}

			_isDisposing = true;
			AllRows = null;
			base.Dispose(disposing);
			Log.Debug("SpreadSheetAdapter Dispose end");
		}

		/// <summary>
		/// Only the constructor subscribes to this model's PropertyChanged, so replacing it later
		/// leaves the handler on the original model.
		/// </summary>
		public SpreadSheetModel Model { get; set; }
		/// <summary>
		/// May be null; every use is null-guarded except inside posted callbacks and after a null
		/// check.
		/// </summary>
		public SpreadSheetView Controller { get; set; }
	}
}
