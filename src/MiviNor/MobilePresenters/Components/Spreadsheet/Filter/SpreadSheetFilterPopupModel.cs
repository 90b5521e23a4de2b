using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace MiviNor.MobilePresenters.Components.Spreadsheet.Filter
{
    /// <summary>
    /// What the filter popup of a column shows: the values to tick and the condition filters.
    /// FilterChanged is raised when a value is ticked or unticked.
    /// </summary>
    public class SpreadSheetFilterPopupModel
    {
        private bool _isSelectingAll;

        public SpreadSheetFilterPopupModel(IList<SpreadSheetFilterSingleValue> values, SpreadSheetFilter filter)
        {
            Values = values;
            Filter = filter;
            foreach (var value in values)
            {
                value.PropertyChanged += OnValuePropertyChanged;
            }
        }

        public event EventHandler FilterChanged;

        public IList<SpreadSheetFilterSingleValue> Values { get; }

        public SpreadSheetFilter Filter { get; }

        public bool SortingAvailable { get; set; }

        /// <summary>Every value of the column, in ascending order.</summary>
        public IList<SpreadSheetFilterSingleValue> AllUnfilteredValues => Values;

        /// <summary>Ticks or unticks every value; FilterChanged is raised once.</summary>
        public bool SelectAll
        {
            get { return Values.All(x => x.IsSelected); }
            set
            {
                _isSelectingAll = true;
                foreach (var item in Values)
                    item.IsSelected = value;
                _isSelectingAll = false;
                FilterChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Unticks every value and empties both condition filters.</summary>
        public void ClearFilters()
        {
            Filter.Filter1.Value = null;
            Filter.Filter2.Value = null;
            SelectAll = false;
        }

        /// <summary>The popup is gone: ticking values no longer raises FilterChanged.</summary>
        public void Close()
        {
            foreach (var value in Values)
                value.PropertyChanged -= OnValuePropertyChanged;
            FilterChanged = null;
        }

        private void OnValuePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SpreadSheetFilterSingleValue.IsSelected) && !_isSelectingAll)
                FilterChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
