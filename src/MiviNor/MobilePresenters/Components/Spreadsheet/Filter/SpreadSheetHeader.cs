/*
 * Implements one column header of a SpreadSheetModel, which drives sorting, expanding and
 * collapsing of nested rows, and per-column value filtering. ApplySorting clears the sort state of
 * every header, sets its own state, and rebuilds the row order from AllRowsInitialOrder before
 * asking the model to refresh visible rows. ShowFiltersModel fills ColumnValues with distinct
 * values taken from the column. It then passes that list and the shared _filter to a popup model.
 * Filter changes update the active flag and make the model refilter. ReturnFilteredRows then
 * reports rows this header excludes, using ColumnValues and _filter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.WPFControls.Converters;
using Microsoft.Practices.ObjectBuilder2;
using Telerik.Windows.Controls;

namespace MiviNor.MobilePresenters.Components.Spreadsheet.Filter
{
	public class SpreadSheetHeader : SpreadSheetHeaderBase
	{
		/// <summary>
		/// One static converter instance is shared by all headers. It joins the sorted elements of
		/// a multi-value enum cell into a single combined label.
		/// </summary>
		private static readonly StringEnumeratorToStringConverter EnumConverter = new StringEnumeratorToStringConverter();
		private readonly SpreadSheetModel _spreadSheet;
	    private readonly int _columnNumber;
	    /// <summary>
	    /// This field holds the state as stored. The HeaderSortingState getter reports Hidden over
	    /// it when sorting is unavailable, while SortRows reads the field directly.
	    /// </summary>
	    private HeaderSortingState _headerSortingState = HeaderSortingState.Available;
		private bool _anyActiveFilterExists;
		private HeaderCollapseState _headerCollapseState = HeaderCollapseState.Collapsed;
		private SpreadSheetFilter _filter;

		public override bool FilteringAvailable { get; set; }

		public TextAlignment TextAlignment { get; set; }

		public bool EnableNeutralSorting { get; set; } = true;

		/// <summary>
		/// The setter raises notifications only on a real change, for HeaderFilterState and Image,
		/// because both are derived from this flag.
		/// </summary>
		private bool AnyActiveFilterExists
		{
			get { return _anyActiveFilterExists; }
			set
			{
				if (value == _anyActiveFilterExists)
					return;
				_anyActiveFilterExists = value;
				OnPropertyChanged(nameof(HeaderFilterState));
				OnPropertyChanged(nameof(Image));
			}
		}

		/// <summary>
		/// Hidden takes precedence, so an active flag has no effect while FilteringAvailable is
		/// false.
		/// </summary>
		public HeaderFilterState HeaderFilterState
		{
			get
			{
				if (!FilteringAvailable)
					return HeaderFilterState.Hidden;

				return AnyActiveFilterExists ? HeaderFilterState.Active : HeaderFilterState.Available;
			}
		}

		public HeaderSortingState HeaderSortingState
		{
			get
			{
				if (!SortingAvailable)
					return HeaderSortingState.Hidden;
				return _headerSortingState;
			}
			// Unlike the other setters, this one notifies even when the value is unchanged.
			// ResetSortingState therefore raises events for every header on each sort.
			private set
			{
				_headerSortingState = value;
				OnPropertyChanged(nameof(SortingImage));
				OnPropertyChanged(nameof(HeaderSortingState));
				OnPropertyChanged(nameof(SortingVisible));
			}
		}

		public bool SortingVisible
		{
			get
			{
				return HeaderSortingState == HeaderSortingState.ActiveAscending ||
				       HeaderSortingState == HeaderSortingState.ActiveDescending;
			}
		}

		public string SortingImage
		{
			get
			{
				// Hidden and Available both show no arrow. Values outside the enum throw.
				switch (HeaderSortingState)
				{
					case HeaderSortingState.Hidden:
					case HeaderSortingState.Available:
						return null;
					case HeaderSortingState.ActiveAscending:
						return "/Icons/Filters/arrow_up.png";
					case HeaderSortingState.ActiveDescending:
						return "/Icons/Filters/arrow_down.png";
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		public bool SortNestedRows { get; set; } = true;

		/// <summary>
		/// Clicks cycle Available → Ascending → Descending → Available (neutral order). With
		/// EnableNeutralSorting false, Descending goes back to Ascending. A hidden header ignores
		/// clicks.
		/// </summary>
		public void ChangeSorting()
		{
			if (HeaderSortingState == HeaderSortingState.Hidden)
				return;
			if (HeaderSortingState == HeaderSortingState.Available)
				ApplySorting(true);
			else if (HeaderSortingState == HeaderSortingState.ActiveDescending)
				ApplySorting(EnableNeutralSorting ? (bool?)null : true);
			else // ActiveAscending
				ApplySorting(false);
		}

		/// <summary>
		/// Passing null restores the initial row order, and true or false sorts ascending or
		/// descending.
		/// </summary>
		public void ApplySorting(bool? ascending)
		{
			if (HeaderSortingState == HeaderSortingState.Hidden)
				return;
			// Every header, this one included, is reset before the new state is set. This leaves
			// only this column showing an arrow. Reversing the order would wipe the state just
			// assigned.
			_spreadSheet.Headers2.OfType<SpreadSheetHeader>().ForEach(x => x.ResetSortingState());
			HeaderSortingState = !ascending.HasValue
				? HeaderSortingState.Available
				: ascending.Value ? HeaderSortingState.ActiveAscending : HeaderSortingState.ActiveDescending;
			SortRows();
			_spreadSheet.RefreshVisibleRows();
		}

		internal void ResetSortingState()
		{
			// A reset header returns to Available, or to Hidden where sorting is not offered.
			HeaderSortingState = SortingAvailable ? HeaderSortingState.Available : HeaderSortingState.Hidden;
		}

		/// <summary>
		/// The collected values are discarded and the filter is replaced by a fresh one of the same
		/// data type. The active flag is cleared without calling FilterRows.
		/// </summary>
		internal void ResetFilter()
		{
			ColumnValues = new List<SpreadSheetFilterSingleValue>();
			_filter = new SpreadSheetFilter(_filter.DataType);
			AnyActiveFilterExists = false;
		}

		/// <summary>
		/// Sorting always starts from AllRowsInitialOrder, so successive sorts do not stack. In the
		/// neutral state the initial order is applied only when it is non-empty.
		/// </summary>
		private void SortRows()
		{
			if (_headerSortingState == HeaderSortingState.Available)
			{
				if (_spreadSheet.AllRowsInitialOrder.Count > 0)
					_spreadSheet.SetAllRowsSorted(_spreadSheet.AllRowsInitialOrder);
			}
			else
			{
				List<SpreadSheetRow> rows = new List<SpreadSheetRow>();
				// Only root rows (not IsChild) are sorted at this level. Children are placed under
				// their parent by the recursion.
				AddChildRowsRecursively(rows, _spreadSheet.AllRowsInitialOrder.Where(x => !x.IsChild));
				_spreadSheet.SetAllRowsSorted(rows);
			}
		}

		/// <summary>
		/// Rows are grouped by SortGroup and sorted only within their group, and groups are
		/// concatenated in the dictionary's key order. For example, group 0 with values 5 and 2
		/// plus group 1 with value 1, ascending, gives 2, 5, 1. Rows never cross groups.
		/// </summary>
		private void AddChildRowsRecursively(List<SpreadSheetRow> listToAddRowsTo, IEnumerable<SpreadSheetRow> childRows)
		{
			if (childRows == null)
				return;
			Dictionary<int,List<SpreadSheetRow>> sortGroups = new Dictionary<int, List<SpreadSheetRow>>();
			IEnumerable<SpreadSheetRow> rowsToSort = new List<SpreadSheetRow>();
			foreach (SpreadSheetRow childRow in childRows)
			{
				if(sortGroups.ContainsKey(childRow.SortGroup))
					sortGroups[childRow.SortGroup].Add(childRow);
				else
					sortGroups.Add(childRow.SortGroup,new List<SpreadSheetRow>(){childRow});
			}

			if (_headerSortingState == HeaderSortingState.ActiveAscending)
			{
				// The sort key is an object from GetColumnValueForSorting, compared with the
				// default comparer. Null keys (unparseable cells) therefore sort first when
				// ascending.
				rowsToSort = sortGroups.Keys.Aggregate(rowsToSort,
					(current, group) => current.Concat(sortGroups[group].OrderBy(x => GetColumnValueForSorting(x.Columns[_columnNumber]))));
			}
			else if (_headerSortingState == HeaderSortingState.ActiveDescending)
			{
				rowsToSort = sortGroups.Keys.Aggregate(rowsToSort,
					(current, group) => current.Concat(sortGroups[group].OrderByDescending(x => GetColumnValueForSorting(x.Columns[_columnNumber]))));
			}
			else
			{
				// This point is reached only if the method runs while the header is neutral.
				// SortRows handles that case itself.
				throw new InvalidProgramException("Sorting algorithm ran with sorting disabled");
			}
			// The output is depth-first: each row is followed immediately by its children. These
			// are sorted recursively, or kept in their given order when SortNestedRows is false.
			foreach (SpreadSheetRow row in rowsToSort)
			{
				listToAddRowsTo.Add(row);
				if (SortNestedRows)
					AddChildRowsRecursively(listToAddRowsTo, row.ChildRows);
				else
					AddChildRowsRecursivelyNoSort(listToAddRowsTo, row.ChildRows);
			}
		}

		private void AddChildRowsRecursivelyNoSort(List<SpreadSheetRow> listToAddRowsTo, IEnumerable<SpreadSheetRow> childRows)
		{
			if (childRows == null)
				return;
			foreach (SpreadSheetRow row in childRows)
			{
				listToAddRowsTo.Add(row);
				AddChildRowsRecursivelyNoSort(listToAddRowsTo, row.ChildRows);
			}
		}

		/// <summary>
		/// The private setter notifies only on change and is used by RefreshCollapseState.
		/// ChangeCollapseState writes the field directly.
		/// </summary>
		public HeaderCollapseState HeaderCollapseState
		{
			get { return _headerCollapseState; }
			private set
			{
				if (value == _headerCollapseState)
					return;
				_headerCollapseState = value;
				OnPropertyChanged(nameof(HeaderCollapseState));
			}
		}

		public string CollapseImage
		{
			get
			{
				switch (HeaderCollapseState)
				{
					case HeaderCollapseState.Expanded:
						return "/Icons/expanded_hq.png";
					case HeaderCollapseState.Collapsed:
						return "/Icons/collapsed_hq.png";
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		/// <summary>
		/// The field is toggled directly, so both notifications are raised explicitly at the end.
		/// CollapseImage is included, which the property setter does not raise.
		/// </summary>
		public void ChangeCollapseState()
		{
			if (!CollapseAvailable)
				return;
            if (_headerCollapseState == HeaderCollapseState.Collapsed)
            {
                _headerCollapseState = HeaderCollapseState.Expanded;
                SetCollapseStateForRootRows(true);
            }
            else if (_headerCollapseState == HeaderCollapseState.Expanded)
            {
                _headerCollapseState = HeaderCollapseState.Collapsed;
                SetCollapseStateForRootRows(false);
            }
            OnPropertyChanged(nameof(HeaderCollapseState));
            OnPropertyChanged(nameof(CollapseImage));
		}

		private void SetCollapseStateForRootRows(bool expanded)
		{
			// The change applies to root rows in AllRowsIncludingHidden, so rows currently hidden
			// by filters reappear in the same expand state.
			IEnumerable<SpreadSheetRow> rootRows = _spreadSheet.AllRowsIncludingHidden.Where(x => !x.IsChild);
			foreach (SpreadSheetRow rootRow in rootRows)
			{
				rootRow.ChangeChildRowsVisibility(expanded, true);
			}
			_spreadSheet.RefreshVisibleRows();
		}

		/// <summary>
		/// The header reads Collapsed if any visible root row is collapsed. It reads Expanded when
		/// none is, including when there are no visible rows.
		/// </summary>
		public void RefreshCollapseState()
		{
			bool anyDropDownCollapsed = _spreadSheet.VisibleRows.Any(x => !x.IsChild && x.DropDownState == DropDownState.Collapsed);
			HeaderCollapseState = anyDropDownCollapsed ? HeaderCollapseState.Collapsed : HeaderCollapseState.Expanded;
		}

        /// <summary>
        /// These are the distinct values last built by ShowFiltersModel. The popup edits their
        /// IsSelected flags, and filtering reads them.
        /// </summary>
        private IList<SpreadSheetFilterSingleValue> ColumnValues { get; set; }

        public string Image
        {
            get
            {
                switch (HeaderFilterState)
                {
                    case HeaderFilterState.Hidden:
                        return null;
                    case HeaderFilterState.Available:
                        return "/Icons/FilterAvailable.png";
                    case HeaderFilterState.Active:
                        return "/Icons/FilterActive.png";
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// The constructor subscribes FiltersModelOnFilterChanged to the Filter event of the filter
        /// it creates, through WeakEventManager.SetAnyHandler with add and remove delegates.
        /// </summary>
        internal SpreadSheetHeader(SpreadSheetModel spreadSheet, string title, int columnNumber, bool filteringAvailable = false, ColumnDataType dataType = ColumnDataType.String)
        {
            _spreadSheet = spreadSheet;
            _columnNumber = columnNumber;
            Title = title;
            FilteringAvailable = filteringAvailable;
            ColumnValues = new List<SpreadSheetFilterSingleValue>();
            SpreadSheetFilter newFilter = new SpreadSheetFilter(dataType);
            _filter = newFilter;
            WeakEventManager.SetAnyHandler<SpreadSheetHeader>(this, e => newFilter.Filter += e,
                e => newFilter.Filter -= e,
                (host, sender, e) => host.FiltersModelOnFilterChanged(sender, e));
        }

        /// <summary>
        /// The result holds rows to exclude, not rows to keep. It is empty when the header is not
        /// active or no values have been built.
        /// </summary>
        public HashSet<SpreadSheetRow> ReturnFilteredRows(IEnumerable<SpreadSheetRow> rows)
        {
            HashSet<SpreadSheetRow> result = new HashSet<SpreadSheetRow>();
            if (HeaderFilterState != HeaderFilterState.Active)
                return result;

            if (ColumnValues.Count == 0)
                return result;
            IList<SpreadSheetFilterSingleValue> selectedValues = ColumnValues;
            // Enabled condition filters first narrow the values. If any value is then selected,
            // only the selected ones count. With A selected and B and C not, every row whose cell
            // is not in A's Values is excluded.
            if (_filter.Filter1.IsEnabled || _filter.Filter2.IsEnabled)
            {
	            selectedValues = selectedValues.Where(x => _filter.IsFilterPassed(x)).ToList();
			}
            if (selectedValues.Any(x => x.IsSelected))
            {
                selectedValues = selectedValues.Where(x => x.IsSelected).ToList();
            }

            // Values holds cell model objects, so matching against them is by reference.
            List<object> selectedCellValues = selectedValues.SelectMany(x => x.Values).ToList();
            result.UnionWith(rows.Where(row => !RowPassesFilter(row, selectedCellValues)));
            return result;
        }

        private bool RowPassesFilter(SpreadSheetRow row, List<object> selectedCellValues)
        {
            ISpreadSheetCellModel columnValue = row.Columns[_columnNumber];
            // Object == compares references, so a row passes only if its exact cell object was
            // gathered into a kept value. This is why the builders also collect cells from hidden
            // rows.
            return selectedCellValues.Any(x => x == columnValue);
        }

        /// <summary>
        /// The method returns null for a hidden filter. Otherwise it rebuilds ColumnValues for the
        /// data type each time and subscribes to the new popup's FilterChanged event.
        /// </summary>
        public SpreadSheetFilterPopupModel ShowFiltersModel()
        {
            if (HeaderFilterState == HeaderFilterState.Hidden)
                return null;
            if (_filter.DataType == ColumnDataType.String)
            {
                ColumnValues = BuildFilterableValues<string>(GetStringValue);
            }
            else if (_filter.DataType == ColumnDataType.Date)
            {
                ColumnValues = BuildFilterableValues<DateTime>(GetDateValue, GetStringValue);
            }
            else if (_filter.DataType == ColumnDataType.Numeric || _filter.DataType == ColumnDataType.NumericInteger)
            {
                ColumnValues = BuildFilterableValues<decimal>(GetNumericValue, GetStringValue);
            }
			else if (_filter.DataType == ColumnDataType.Enum)
			{
				ColumnValues = BuildFilterableValuesEnum();
			}
            var result = new SpreadSheetFilterPopupModel(ColumnValues, _filter) { SortingAvailable = SortingAvailable };
            result.FilterChanged += FiltersModelOnFilterChanged;
            return result;
        }

		/// <summary>
		/// Cells of the column's data type are converted to a typed sort key. Cells that cannot be
		/// read as that type yield null. Enum cells sort by StringValue.
		/// </summary>
		private object GetColumnValueForSorting(ISpreadSheetCellModel cell)
		{
			if (_filter.DataType == ColumnDataType.String)
			{
				string value;
				if (GetStringValue(cell, out value))
					return value;
				return null;
			}
			
			if (_filter.DataType == ColumnDataType.Date)
			{
				DateTime value;
				if (GetDateValue(cell, out value))
					return value;
				return null;
			}

			if (_filter.DataType == ColumnDataType.Numeric || _filter.DataType == ColumnDataType.NumericInteger)
			{
				decimal value;
				if (GetNumericValue(cell, out value))
					return value;
				return null;
			}

			if (_filter.DataType == ColumnDataType.Enum)
			{
				return ((EnumCellModel)cell).StringValue;
			}
			return cell.ToString();
		}

		/// <summary>
		/// Candidates come from rows that pass every filter except this header's, so values this
		/// header hides stay selectable. Entries are keyed by typed value; dates are reduced to the
		/// day, so two times on one date share an entry.
		/// </summary>
		private IList<SpreadSheetFilterSingleValue> BuildFilterableValues<T>(TryGetFunc<T> getTypedValue, TryGetFunc<string> getStringValue = null)
            where T : IEquatable<T>
        {
            var spreadSheetCellModels = _spreadSheet.FilterRowsExceptForCurrentHeader(this).Select(x => x.Columns[_columnNumber]);
            var valueDictionary = new Dictionary<T, SpreadSheetFilterTypedValue<T>>();
            foreach (var cellModel in spreadSheetCellModels)
            {
                T typedValue;
                if (getTypedValue(cellModel, out typedValue))
                {
                    if (valueDictionary.ContainsKey(typedValue))
                    {
                        valueDictionary[typedValue].Values.Add(cellModel);
                    }
                    else
                    {
                        SpreadSheetFilterTypedValue<T> item;
                        if (getStringValue == null)
                            item = new SpreadSheetFilterTypedValue<T>(typedValue, cellModel);
                        else
                        {
                            string stringValue = string.Empty;
                            // The display text is taken from the first cell seen with each value.
                            getStringValue(cellModel, out stringValue);
                            item = new SpreadSheetFilterTypedValue<T>(typedValue, stringValue, cellModel);
                        }
                        // A selection made earlier is carried over when a value with the same
                        // typed key existed in the previous ColumnValues.
                        var alreadyExistingItem = ColumnValues.FirstOrDefault(x => ((SpreadSheetFilterTypedValue<T>)x).Value.Equals(typedValue));
                        if(alreadyExistingItem != null && alreadyExistingItem.IsSelected)
                            item.IsSelected = true;
                        valueDictionary[typedValue] = item;
                    }
                }
            }
            // Cells from all rows, hidden ones included, are added only to values already found.
            // This lets RowPassesFilter match them by reference. Values present only in rows
            // filtered out elsewhere get no entry.
            foreach (var cellModel in _spreadSheet.AllRowsIncludingHidden.Select(x => x.Columns[_columnNumber]))
            {
                T typedValue;
                if (getTypedValue(cellModel, out typedValue) && valueDictionary.ContainsKey(typedValue) &&
                    !valueDictionary[typedValue].Values.Contains(cellModel))
                {
                    valueDictionary[typedValue].Values.Add(cellModel);
                }
            }
            // Values are ordered by their typed value.
            return valueDictionary.Values.OrderBy(x => x.Value).Cast<SpreadSheetFilterSingleValue>().ToList();
        }

		private IList<SpreadSheetFilterSingleValue> BuildFilterableValuesEnum()
		{
			var spreadSheetCellModels = _spreadSheet.FilterRowsExceptForCurrentHeader(this).Select(x => x.Columns[_columnNumber]);
			
			var valueDictionary = new Dictionary<string, SpreadSheetFilterTypedValue<string>>();
			var concatenatedValuesDictionary = new Dictionary<string, SpreadSheetFilterTypedValue<string>>();

			foreach (var cellModel in spreadSheetCellModels)
			{
				// Enum cells hold a list of strings, and each element gets its own entry. A cell
				// with more than one element gets one extra pass for a combined entry. For
				// example, ["B","A"] gives "B" and "A", then the converted sorted ["A","B"]. A
				// cell with no elements produces only the combined entry of an empty list.
				var elements = ((IEnumerable<string>)((StringCellModel)cellModel).Value).ToList();
				var iterations = elements.Count > 1 ? elements.Count + 1 : 1;
				for (int i = 0; i < iterations; i ++)
				{
					string value;
					Dictionary<string, SpreadSheetFilterTypedValue<string>> dict;
					if (i < elements.Count)
					{
						value = elements[i];
						dict = valueDictionary;
					}
					else
					{
						var sortedElements = new List<string>(elements);
						sortedElements.Sort();
						value = (string) EnumConverter.Convert(sortedElements, null, null, null);
						dict = concatenatedValuesDictionary;
					}
					if (dict.ContainsKey(value))
					{
						dict[value].Values.Add(cellModel);
					}
					else
					{
						SpreadSheetFilterTypedValue<string> item = new SpreadSheetFilterTypedValue<string>(value, cellModel);
						var alreadyExistingItem = ColumnValues.FirstOrDefault(x => ((SpreadSheetFilterTypedValue<string>) x).Value.Equals(value));
						if (alreadyExistingItem != null && alreadyExistingItem.IsSelected)
							item.IsSelected = true;
						dict[value] = item;
					}
				}
			}
			// This second pass mirrors the first over all rows, including hidden ones. It attaches
			// cells only to entries that already exist.
			foreach (var cellModel in _spreadSheet.AllRowsIncludingHidden.Select(x => x.Columns[_columnNumber]))
			{
				var elements = ((IEnumerable<string>)((StringCellModel)cellModel).Value).ToList();
				var iterations = elements.Count > 1 ? elements.Count + 1 : 1;
				for (int i = 0; i < iterations; i++)
				{
					string value;
					Dictionary<string, SpreadSheetFilterTypedValue<string>> dict;
					if (i < elements.Count)
					{
						value = elements[i];
						dict = valueDictionary;
					}
					else
					{
						var sortedElements = new List<string>(elements);
						sortedElements.Sort();
						value = (string)EnumConverter.Convert(sortedElements, null, null, null);
						dict = concatenatedValuesDictionary;
					}
					if (dict.ContainsKey(value) && !dict[value].Values.Contains(cellModel))
					{
						dict[value].Values.Add(cellModel);
					}
				}
			}
			// Single values come first in sorted order, followed by the combined values, also
			// sorted.
			var result = valueDictionary.Values.OrderBy(x => x.Value).Cast<SpreadSheetFilterSingleValue>().ToList();
			result.AddRange(concatenatedValuesDictionary.Values.OrderBy(x => x.Value).ToList());
			return result;
		}

		/// <summary>
		/// This is the try-pattern signature shared by the value readers, so BuildFilterableValues
		/// can take any of them.
		/// </summary>
		private delegate bool TryGetFunc<T>(ISpreadSheetCellModel cell, out T value);

		/// <summary>
		/// StringValueForFilter is preferred over ToString. An empty string becomes "[...]" so
		/// blank cells still form a selectable entry. A null result reports failure and the cell is
		/// skipped.
		/// </summary>
		private bool GetStringValue(ISpreadSheetCellModel spreadSheetCellModel, out string retval)
        {
            var model = spreadSheetCellModel as ISpreadSheetCellModelWithValueForFilter;
            retval = model != null ? model.StringValueForFilter : spreadSheetCellModel.ToString();
            if (retval == string.Empty)
                retval = "[...]";
            return retval != null;
        }

        /// <summary>
        /// A DateTime stored in the cell is used directly, keeping only the date. Otherwise the
        /// filter text, or ToString when it is empty, is parsed with DateTime.TryParse.
        /// </summary>
        private bool GetDateValue(ISpreadSheetCellModel spreadSheetCellModel, out DateTime retval)
        {
            var model = spreadSheetCellModel as StringCellModel;
            if (model?.Value is DateTime)
            {
                retval = ((DateTime)model.Value).Date;
                return true;
            }
            var model2 = spreadSheetCellModel as ISpreadSheetCellModelWithValueForFilter;
            return DateTime.TryParse(!string.IsNullOrEmpty(model2?.StringValueForFilter) ? model2.StringValueForFilter : spreadSheetCellModel.ToString(), out retval);
        }

        /// <summary>
        /// A stored decimal is used directly. Otherwise the same text fallback as for dates is
        /// parsed with decimal.TryParse.
        /// </summary>
        private bool GetNumericValue(ISpreadSheetCellModel spreadSheetCellModel, out decimal retval)
        {
            var model = spreadSheetCellModel as StringCellModel;
            if (model?.Value is decimal)
            {
                retval = (decimal)model.Value;
                return true;
            }
            var model2 = spreadSheetCellModel as ISpreadSheetCellModelWithValueForFilter;
            return decimal.TryParse(!string.IsNullOrEmpty(model2?.StringValueForFilter) ? model2.StringValueForFilter : spreadSheetCellModel.ToString(), out retval);
        }

        private void FiltersModelOnFilterChanged(object sender, EventArgs args)
        {
            // The filter is active when the selection is partial, or when either condition filter
            // is enabled. All values selected, or none, counts as inactive. The model then
            // refilters all rows.
            AnyActiveFilterExists = ColumnValues.Any(x => x.IsSelected) && ColumnValues.Any(x => !x.IsSelected) || _filter.Filter1.IsEnabled || _filter.Filter2.IsEnabled;
            _spreadSheet.FilterRows();
        }

        /// <summary>
        /// The header displays as its Title.
        /// </summary>
        public override string ToString()
        {
            return Title;
        }
    }
}
