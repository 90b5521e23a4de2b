/*
 * Holds a single optional decimal value for a filter and pushes it to the underlying filter view
 * model when added or refreshed. The base refresh runs only if the view model then reports a
 * modification. The filter offers no selectable values.
 */
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.Interface;
using MiviNor.Interface.ApplicationData;
using MiviNor.CommonMobile.Presenters.Filters.ActiveFilters;
using MiviNor.Data;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Constants;

namespace MiviNor.CommonMobile.Presenters.Filters.SingleFilters
{
    public class SingleFilterDecimal : SingleFilterBase<FilterDecimalViewModel, decimal>
    {
        private decimal? _value;
        public override bool IsStateValid { get { return true; } }

        public override void UpdateSelectedValues()
        {
        }

        public decimal? Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                SelectionDidChanged();
            }
        }

        /// <summary>
        /// With no value nothing happens; otherwise the value is copied to the view model, and the
        /// base add or refresh runs only when the view model then reports IsModified.
        /// </summary>
        public override void AddOrRefresh()
        {
            if (!Value.HasValue)
                return;

            Filter.NumericValue = Value;

            if (Filter.IsModified)
            {
                base.AddOrRefresh();
            }
        }

        /// <summary>
        /// The Value setter signals a selection change, so the flag is reset afterwards; otherwise
        /// loading the initial value would count as a user change.
        /// </summary>
        public SingleFilterDecimal(FilterDecimalViewModel filter, Brand brand)
            : base(filter, brand)
        {
            Value = Filter.NumericValue;
            IsSelectionChanged = false;
        }

        internal List<SingleFilterNumeric> AnotherUnitFilters { get; set; }

        protected override void DownloadSelectableValues()
        {

        }

        /// <summary>
        /// Always returns a new empty list, since a free decimal entry has no selectable options.
        /// </summary>
        protected override List<ISelectableObject<IObjectDisplayInfo<decimal>>> UpdateSelectableValuesFromFilter(IFilterBase filter)
        {
            return new List<ISelectableObject<IObjectDisplayInfo<decimal>>>();
        }
    }

    public class FilterDecimalOperation
    {
        public string Value { get; internal set; }
        public bool IsSelected { get; internal set; }
    }
}
