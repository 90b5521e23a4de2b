/*
 * Presents a decimal filter with a list of candidate values to the UI, copying the typed value,
 * range bounds and operator into the wrapped FilterDecimalSelectable and raising change
 * notifications for the bound properties. Candidate values load lazily through a three-state flag:
 * LoadItems moves ShouldGetSelectableValues from null to true and notifies SelectableValues, whose
 * getter then fetches once, sets the flag to false and clears the partial marker. The getter,
 * LoadItems and the unit-change path read and write that flag under one shared lock.
 * UpdateFromOtherFilter copies state from another filter view model, fetching values from that
 * model's filter before applying its value.
 */
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace MiviNor.Client.Infrastructure.ViewModels.DataViewModels
{
    public class FilterDecimalSelectableViewModel : FilterBaseViewModel, ISelectableValuesProvider<IObjectDisplayInfo<decimal>>, ISelectableValues, IFilterDecimalViewModel
    {
        private decimal? _numericValue;
        private string _numericValueDisplayText;
        public bool ShowTextInsideColoredRectangle { get; protected set; }

        public bool HasImages
        {
            get { return false; }
        }

        /// <summary>
        /// Builds a new list of only the items whose IsSelected is set, so adding or removing
        /// entries here leaves the filter's list alone; yields an empty list when Filter is not a
        /// FilterDecimalSelectable.
        /// </summary>
        public System.Collections.Generic.List<ISelectableObject<IObjectDisplayInfo<decimal>>> SelectedSelectableValues
        {
            get
            {
                var filterSelectableDecimal = Filter as FilterDecimalSelectable;
                if (filterSelectableDecimal != null)
                {
                    return new System.Collections.Generic.List<ISelectableObject<IObjectDisplayInfo<decimal>>>(filterSelectableDecimal.SelectableValues.Where(item => item.IsSelected).ToList());
                }

                return new List<ISelectableObject<IObjectDisplayInfo<decimal>>>();
            }

        }


        public object SelectedValues
        {
            get
            {
                var filterSelectableDecimal = Filter as FilterDecimalSelectable;
                if (filterSelectableDecimal != null)
                {
                    return filterSelectableDecimal.SelectedValues;
                }

                return null;
            }
        }

        public object SelectedDisplayValues
        {
            get
            {
                var filterSelectableDecimal = Filter as FilterDecimalSelectable;
                if (filterSelectableDecimal != null)
                {
                    return filterSelectableDecimal.SelectedDisplayValues;
                }

                return null;
            }
        }



        /// <summary>
        /// Falls back to MultiSelectable when Filter is not a FilterDecimalSelectable.
        /// </summary>
        public FilterSelectType SelectType
        {
            get
            {
                var filterSelectableDecimal = Filter as FilterDecimalSelectable;
                if (filterSelectableDecimal != null)
                {
                    return filterSelectableDecimal.SelectType;
                }

                return FilterSelectType.MultiSelectable;
            }
        }

        /// <summary>
        /// Guards ShouldGetSelectableValues so that only one caller sees true and performs the
        /// fetch, even when the getter, LoadItems and UpdateFiltersOnUnitChange run on different
        /// threads.
        /// </summary>
        readonly object _selectableValuesLock = new object();

        /// <summary>
        /// Returns an empty list while no load has been requested (flag null). Otherwise it returns
        /// the filter's own list, or null when Filter is not a FilterDecimalSelectable. The first
        /// read after a request performs the fetch, and later reads just return the stored list.
        /// </summary>
        public BindingList<ISelectableObject<IObjectDisplayInfo<decimal>>> SelectableValues
        {
            get
            {
                var selectableValues = new BindingList<ISelectableObject<IObjectDisplayInfo<decimal>>>();

                var selectedSelectableValuesRaiseEventIsRequired = false;
                lock (_selectableValuesLock)
                {
                    if (ShouldGetSelectableValues.HasValue)
                    {
                        // Fetches only when a load was requested and the filter is selected or its
                        // values are partial, null or empty; clearing the flag first stops any
                        // later read from fetching again.
                        if (ShouldGetSelectableValues.Value &&  SelectableValuesHaveToBeUpdated )
                        {
                            ShouldGetSelectableValues = false;
                            UpdateFilterSelectableValues();
                            var filterSelectableValues = Filter as FilterDecimalSelectable;
                            if (filterSelectableValues != null)
                            {
                                filterSelectableValues.ValuesInformationIsPartial = false;
                            }
                            selectedSelectableValuesRaiseEventIsRequired = true;
                        }

                        var filterMultiSelectable = Filter as FilterDecimalMultiSelectable;
                        if (filterMultiSelectable != null)
                        {
                            // Removing before adding keeps exactly one handler attached however
                            // often this getter runs.
                            filterMultiSelectable.SelectableValues.ListChanged -= SelectableValuesListChanged;
                            filterMultiSelectable.SelectableValues.ListChanged += SelectableValuesListChanged;
                        }

                        var filterSelectableDecimal = Filter as FilterDecimalSelectable;
                        selectableValues = filterSelectableDecimal?.SelectableValues;
                    }
                }

                // Raised after the lock is released, so handlers that read these properties run
                // without holding it; MinMaxSummary depends on the values just loaded.
                if (selectedSelectableValuesRaiseEventIsRequired)
                {
                    RaisePropertyChanged(nameof(SelectedSelectableValues));
                    RaisePropertyChanged(nameof(MinMaxSummary));
                }

               return selectableValues;
            }
        }

        /// <summary>
        /// Any ListChanged event on the multi-select list refreshes the selection bindings and
        /// marks the filter modified.
        /// </summary>
        void SelectableValuesListChanged(object sender, ListChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(SelectedDisplayValues));
            RaisePropertyChanged(nameof(SelectedSelectableValues));
            IsModified = true;
        }

        public bool ValuesInformationIsPartial { get; set; }


        public void CleanupSelection()
        {
            var filterSelectableDecimal = Filter as FilterDecimalSelectable;
            filterSelectableDecimal?.CleanupSelection();
        }

        public override bool IsAnyActionAvailable
        {
            get
            {
                // Needs a value, and if candidate values exist the value must be one of them. For
                // example, with candidates 1.5 and 2, a value of 2 defers to the base rule, while
                // 3 or null yields false. Reading SelectableValues here can trigger the pending
                // fetch.
                if (NumericValue != null)
                {
                    if (!SelectableValues.Any() || SelectableValues.Any(sv => sv.ObjectData.Value == NumericValue))
                    {
                        return base.IsAnyActionAvailable;
                    }
                }
                return false;
            }
        }

        public bool? ShouldGetSelectableValues { get; set; }



        public string NumericValueDisplayText
        {
            get { return _numericValueDisplayText; }

            // Unparsable text clears the value to null. The typed text is not stored;
            // SetNumericValue rebuilds the display text from the parsed value.
            set { NumericValue = !decimal.TryParse(value, out var val) ? null : (decimal?)val; }

        }

        public decimal? NumericValue
        {
            get { return _numericValue; }
            set
            {
                // Passing resetModifiedFlag true makes a real change against the filter's stored
                // value set IsModified.
                SetNumericValue(value, resetModifiedFlag: true);
            }
        }
        
        public decimal NumericMinValue
        {
            get
            {
                var filterDecimal = Filter as FilterDecimalSelectable;
                if (filterDecimal != null)
                {
                    // Rounded to four places with banker's rounding, while NumericMaxValue rounds
                    // midpoints away from zero: 1.23445 shows as 1.2344 here but as 1.2345 for a
                    // maximum. The setters store the value unrounded.
                    return Math.Round(filterDecimal.RangeMinValue, 4, MidpointRounding.ToEven);
                }

                return Decimal.Zero;
            }
            set
            {
                var filterDecimal = Filter as FilterDecimalSelectable;
                if (filterDecimal != null)
                {
                    filterDecimal.RangeMinValue = value;
                }
                RaisePropertyChanged(nameof(NumericMinValue));
                RaisePropertyChanged(nameof(MinMaxSummary));
            }
        }
        
        public decimal NumericMaxValue
        {
            get
            {
                if (Filter is FilterDecimalSelectable filterDecimal)
                {
                    return Math.Round(filterDecimal.RangeMaxValue, 4, MidpointRounding.AwayFromZero);
                }

                return Decimal.Zero;
            }
            set
            {
                var fd = Filter as FilterDecimalSelectable;

                if (fd != null) fd.RangeMaxValue = value;

                RaisePropertyChanged(nameof(NumericMaxValue));
                RaisePropertyChanged(nameof(MinMaxSummary));
            }
        }

        /// <summary>
        /// Empty when disabled or when there are no candidate values; reading SelectableValues here
        /// can itself start the pending fetch.
        /// </summary>
        public string MinMaxSummary
        {
            get { return !IsEnabled || SelectableValues == null || SelectableValues.Count == 0 ? string.Empty : $"Min: {NumericMinValue}, Max: {NumericMaxValue}"; }
        }


        public string[] Operators
        {
            // Maps each of the filter's operation strings to its display symbol, keeping the
            // filter's order.
            get { return Filter.Operations.Select(OperatorStringHelper.ConvertOperatorStringToSymbol).ToArray(); }
        }

        public virtual string SelectedOperator
        {
            get
            {
                var filterDecimal = Filter as FilterDecimalSelectable;
                return filterDecimal != null ? OperatorStringHelper.ConvertOperatorStringToSymbol(filterDecimal.Operator) : string.Empty;
            }
            set
            {
                if(!(Filter is FilterDecimalSelectable filterDecimal))
                    return;

                var operatorStr = OperatorStringHelper.ConvertOperatorSymbolToString(value);
                // IsModified is set only when the converted operator differs, but SetOperator is
                // called every time.
                if (filterDecimal.Operator != operatorStr)
                {
                    IsModified = true;
                }
                filterDecimal.SetOperator(operatorStr);
                RaisePropertyChanged(nameof(SelectedOperator));
            }
        }

        /// <summary>
        /// The initial value is applied without marking the view model modified. If the filter has
        /// operations but no operator yet, the first operation becomes the default; a null or empty
        /// list leaves it unset.
        /// </summary>
        public FilterDecimalSelectableViewModel(FilterDecimalSelectable filterData)
            : base(filterData)
        {
            SetNumericValue(filterData.Value);
            var filterSelectableDecimal = Filter as FilterDecimalSelectable;
            if (filterSelectableDecimal == null)
                return;

            if (filterSelectableDecimal.Operations == null || !String.IsNullOrEmpty(filterSelectableDecimal.Operator))
                return;

            if (filterSelectableDecimal.Operations.Count > 0)
            {
                filterSelectableDecimal.SetOperator(filterSelectableDecimal.Operations[0]);
            }
        }

        /// <summary>
        /// True when the filter is selected, or when its candidate values are marked partial, are
        /// missing or are empty.
        /// </summary>
        private bool SelectableValuesHaveToBeUpdated => Filter.IsSelected ||
                                                        (Filter is FilterDecimalSelectable filterDecimal && (filterDecimal.ValuesInformationIsPartial ||
                                                          filterDecimal.SelectableValues == null ||
                                                          !filterDecimal.SelectableValues.Any()));

        /// <summary>
        /// Only the first call requests a load: it flips the flag from null to true and notifies
        /// SelectableValues so that a bound reader performs the fetch. Once the flag holds any
        /// value, later calls do nothing.
        /// </summary>
        protected override void LoadItems(object parameter)
        {
            lock (_selectableValuesLock)
            {
                if (!ForceSelectableValuesUpdate())
                    return;
                RaisePropertyChanged(nameof(SelectableValues));
            }
        }

        /// <summary>
        /// Returns whether this call made the request; a flag that is already true or false is left
        /// as it is.
        /// </summary>
        bool ForceSelectableValuesUpdate()
        {
            if(ShouldGetSelectableValues.HasValue)
                return false;
            ShouldGetSelectableValues = true;
            return true;
        }


        /// <summary>
        /// Writes the value through to the filter, then picks the display text: the DisplayText of
        /// the first candidate whose value equals it, or else value.ToStringOpt(). It reads the
        /// filter's list rather than this view model's SelectableValues, so it does not go through
        /// the lazy load.
        /// </summary>
        void SetNumericValue(decimal? value, bool resetModifiedFlag = false)
        {
            _numericValue = value;

            if (Filter is FilterDecimalSelectable filterDecimalSelectable)
            {
                // Without resetModifiedFlag, as in the constructor and UpdateFromOtherFilter, the
                // change is applied without touching IsModified.
                if (resetModifiedFlag && filterDecimalSelectable.Value != _numericValue)
                    IsModified = true;

                filterDecimalSelectable.Value = _numericValue;
            }

            RaisePropertyChanged(nameof(NumericValue));

            var numericValueDisplayText = (Filter as FilterDecimalSelectable)?.SelectableValues?.FirstOrDefault(x => x.ObjectData.Value == value)?.ObjectData.DisplayText ?? value.ToStringOpt();

            SetProperty(ref _numericValueDisplayText, numericValueDisplayText, () => NumericValueDisplayText);

        }


        /// <summary>
        /// Copies enabled state, candidate values, the value and the modified flag from another
        /// filter view model, for example after a unit switch. It stops after copying IsEnabled
        /// when either side is not a FilterDecimalSelectable.
        /// </summary>
        public virtual void UpdateFromOtherFilter( Units toUnits, FilterBaseViewModel otherFilter)
        { 
            
            IsEnabled = otherFilter.IsEnabled;


            var otherFilterDataDecimalSelectable = otherFilter.Filter as FilterDecimalSelectable;
            var curFilterDecimalSelectable = Filter as FilterDecimalSelectable;

            if(otherFilterDataDecimalSelectable == null || curFilterDecimalSelectable == null)
                return;

            // Requests a load if none was requested yet, so the next step fetches from the other
            // filter. If a load already happened, the flag is false and nothing is fetched again.
            ForceSelectableValuesUpdate();

            UpdateFiltersOnUnitChange(otherFilter);

            var selectableValue = curFilterDecimalSelectable.UpdateFromOtherFilter(toUnits, otherFilterDataDecimalSelectable, false);

            if (selectableValue != null)
                SetNumericValue(selectableValue.ObjectData.Value);

            // Copied last so the other model's flag overrides whatever the steps above set.
            IsModified = otherFilter.IsModified;
        }

        /// <summary>
        /// Follows the same fetch-once rule as the SelectableValues getter, but takes its values
        /// from the other filter and raises no change notifications.
        /// </summary>
        private void UpdateFiltersOnUnitChange(FilterBaseViewModel otherFilter)
        {
            lock (_selectableValuesLock)
            {
                if (ShouldGetSelectableValues.HasValue)
                {
                    if (ShouldGetSelectableValues.Value && SelectableValuesHaveToBeUpdated)
                    {
                        ShouldGetSelectableValues = false;
                        UpdateFilterSelectableValues(otherFilter.Filter);
                        var filterSelectableValues = Filter as FilterDecimalSelectable;
                        if (filterSelectableValues != null)
                        {
                            filterSelectableValues.ValuesInformationIsPartial = false;
                        }
                    }
                }
            }
        }

    }
}
