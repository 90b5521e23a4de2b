using System;
using System.Collections.Generic;

namespace MiviNor.MobilePresenters.Components.Spreadsheet.Filter
{
    /// <summary>
    /// What the filter popup of a column shows: the values to tick and the condition filters.
    /// FilterChanged is raised when a value is ticked or unticked.
    /// </summary>
    public class SpreadSheetFilterPopupModel
    {
        public SpreadSheetFilterPopupModel(IList<SpreadSheetFilterSingleValue> values, SpreadSheetFilter filter)
        {
            Values = values;
            Filter = filter;
            foreach (var value in values)
            {
                value.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == nameof(SpreadSheetFilterSingleValue.IsSelected))
                        FilterChanged?.Invoke(this, EventArgs.Empty);
                };
            }
        }

        public event EventHandler FilterChanged;

        public IList<SpreadSheetFilterSingleValue> Values { get; }

        public SpreadSheetFilter Filter { get; }

        public bool SortingAvailable { get; set; }
    }
}
