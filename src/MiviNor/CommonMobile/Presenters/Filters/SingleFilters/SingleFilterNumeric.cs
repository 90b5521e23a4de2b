/*
 * Edits one numeric filter as an operator plus a lower value, and also an upper value when the
 * operator is a range. The selection setters write through to the wrapped filter view model at
 * once. AddOrRefresh pushes the operator and both values again before handing over to the base
 * class. The selectable value lists come from one shared, lazily started task. The upper list
 * excludes values at or above the current high value, and the lower list excludes values at or
 * below the current low value.
 */
using MiviNor.Interface.ApplicationData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.CommonMobile.Helpers;
using MiviNor.Data;
using MiviNor.DataContractsInterface.Filters;
using MiviNor.Interface;
namespace MiviNor.CommonMobile.Presenters.Filters.SingleFilters
{
    public class SingleFilterNumeric : SingleFilterBase<FilterRangeViewModel, decimal>
    {
        #region Fields

        private string _selectedOperation;
        private ISelectableObject<IObjectDisplayInfo<decimal>> _selectedValue1;
        private ISelectableObject<IObjectDisplayInfo<decimal>> _selectedValue2;
        #endregion

        #region Properties

        public IList<string> Operations { get; internal set;}

        public virtual string SelectedOperation
        {
            get { return _selectedOperation; }
            // Operations holds operator symbols while this property holds the string form. An
            // operator whose symbol isn't listed is ignored silently, and the filter keeps its old
            // operator.
            set
            {
                if (_selectedOperation != value)
                {
                    var sym = OperatorStringHelper.ConvertOperatorStringToSymbol(value);
                    if (!Operations.Contains(sym))
                    {
                        return;
                    }

                    Filter.SelectedOperator = value;
                    _selectedOperation = value;
                    SelectionDidChanged();
                    // SecondValueVisible depends on the operator, so bindings are told to re-read
                    // it.
                    OnPropertyChanged(nameof(SecondValueVisible));
                }
            }
        }

        public virtual ISelectableObject<IObjectDisplayInfo<decimal>> SelectedValue1
        {
            get { return _selectedValue1; }
            set
            {
                if (_selectedValue1 != value)
                {
                    // A non-null value must be a SelectableObject, or the cast throws. Assigning
                    // null clears only the local selection and leaves Filter.NumericValue as it
                    // was.
                    if (value != null)
                    {
                        var v = (SelectableObject<IObjectDisplayInfo<decimal>>)value;
                        if (v != null)
                        {
                        Filter.NumericValue = v.ObjectData.Value;
                        }
                    }
                    _selectedValue1 = value;
                    SelectionDidChanged();
                }
            }
        }

        public ISelectableObject<IObjectDisplayInfo<decimal>> SelectedValue2
        {
            get { return _selectedValue2; }
            set
            {
                if (_selectedValue2 != value)
                {
                    // Mirrors SelectedValue1 but writes HighNumericValue. A null value likewise
                    // leaves the stored high value untouched.
                    if (value != null)
                    {
                        var v = (SelectableObject<IObjectDisplayInfo<decimal>>)value;
                        if (v != null)
                        {
                            Filter.HighNumericValue = v.ObjectData.Value;
                        }
                    }
                    _selectedValue2 = value;
                    SelectionDidChanged();
                }
            }
        }

        /// <summary>
        /// "R" is the range operator, the only one that uses an upper value.
        /// </summary>
        public bool SecondValueVisible => SelectedOperation == "R";

        public override bool IsStateValid
        {
            get
            {
                if (SecondValueVisible)
                {
                    // A range needs both ends. Any other operator needs only the lower value.
                    return SelectedValue1 != null && SelectedValue2 != null;
                }
                return SelectedValue1 != null;
            }
        }
       
        #endregion

        public override void UpdateSelectedValues()
        {
            base.UpdateSelectedValues();
            var dalFilter = Filter.Filter;
            // Re-reading the operator goes through the setter, so an operator missing from
            // Operations is dropped. IsSelectionChanged is reset last, so the reload ends
            // unflagged whatever the steps above set.
            SelectedOperation = dalFilter.Operator;
            IsSelectionChanged = false;
        }

        #region Constructors

        public SingleFilterNumeric(FilterRangeViewModel filter, Enumerations.Enum.Brand brand)
            : base(filter, brand)
        {
            Operations = Filter.Operators;

            // The field is assigned directly, which skips the setter's validation, filter
            // write-back and notifications during construction.
            _selectedOperation = Filter.SelectedOperator;

            // Both display strings use the unit-specific decimal format, so the preselected
            // entries read like the downloaded ones.
            var decFormat = FilterDecimalSelectable.GetDecimalFormat(filter.Units);

            if (Filter.NumericValue.HasValue)
            {
                var displayValue = string.Format(decFormat, Filter.NumericValue);
                // The setter is used here, so the same number is written back into
                // Filter.NumericValue. In the multiselectable subclass, its override runs at this
                // point.
                SelectedValue1 = new SelectableObject<IObjectDisplayInfo<decimal>>(new ObjectDisplayInfo<decimal>(Filter.NumericValue.Value, displayValue, 0, null, "{0}"), false, null);
            }
            // A stored high value is ignored when the filter says the high value isn't visible.
            if (Filter.HighNumericValue.HasValue && Filter.HighNumericValueVisible)
            {
                var displayValue = string.Format(decFormat, Filter.HighNumericValue);
                SelectedValue2 = new SelectableObject<IObjectDisplayInfo<decimal>>(new ObjectDisplayInfo<decimal>(Filter.HighNumericValue.Value, displayValue, 0, null, "{0}"), false, null);
            }

            IsSelectionChanged = false;
            
        }

        #endregion

        internal List<SingleFilterNumeric> AnotherUnitFilters { get; set; }

        protected override void DownloadSelectableValues()
        {
            DownloadSelectableValuesInternal(Filter);
        }


        #region Helpers

        /// <summary>
        /// After the base builds the list, the entries matching the filter's current values are
        /// reselected. Entry 0 of CurrentValueInformation matches the low value and entry 1 the
        /// high value, so a high value requires two entries. For example, with options 10, 20, 30
        /// and a current value of 20, the 20 entry is selected. With a current value of 25 nothing
        /// matches, and SelectedValue1 becomes null.
        /// </summary>
        protected override List<ISelectableObject<IObjectDisplayInfo<decimal>>> UpdateSelectableValuesFromFilter(IFilterBase filter)
        {
            var layoutToBePopulated = base.UpdateSelectableValuesFromFilter(filter);
            
            var numericFilter = (FilterDecimalSelectable)Filter.Filter;

            if (numericFilter.Value.HasValue)
            {
                SelectedValue1 = layoutToBePopulated.Where(x=> x is SelectableObject<IObjectDisplayInfo<decimal>>).FirstOrDefault(x => ((SelectableObject<IObjectDisplayInfo<decimal>>)x).ObjectData.Value == filter.CurrentValueInformation[0].NumericValue);
                if (SelectedValue1 != null)
                {
                    SelectedValue1.IsSelected = true;
                }
            }

            if (numericFilter.HighValue.HasValue && Filter.HighNumericValueVisible)
            {
                SelectedValue2 = layoutToBePopulated.Where(x => x is SelectableObject<IObjectDisplayInfo<decimal>>).FirstOrDefault(x => ((SelectableObject<IObjectDisplayInfo<decimal>>)x).ObjectData.Value == filter.CurrentValueInformation[1].NumericValue);
                if (SelectedValue2 != null)
                {
                    SelectedValue2.IsSelected = true;
                }
            }

            // Restoring the selection from the filter isn't a user change, so the flag set by the
            // setters above is cleared.
            IsSelectionChanged = false;
           
            return layoutToBePopulated;
        }

        public override Lazy<Task<List<ISelectableObject<IObjectDisplayInfo<decimal>>>>> GetSelectableValues()
        {
            return new Lazy<Task<List<ISelectableObject<IObjectDisplayInfo<decimal>>>>>(() =>
            {
                
                // The download task is started at most once. Both lists share it, so whichever
                // list is opened first triggers the download.
                if (_selectableValuesTask.Status == TaskStatus.Created)
                {
                    _selectableValuesTask.Start();
                }

                var result = _selectableValuesTask;
                // With a visible, non-zero high value of 30, options 10 and 20 remain and 30 is
                // excluded. The comparison reads Filter.HighNumericValue when the filtering lambda
                // runs, not when the Lazy is created.
                if (Filter.HighNumericValueVisible && Filter.HighNumericValue != null && Filter.HighNumericValue != 0)
                {
                    result = TaskHelper.ContinueWithSynchronously(result, x=> x.Result.Where(z=> ((SelectableObject<IObjectDisplayInfo<decimal>>)z).ObjectData.Value < Filter.HighNumericValue).ToList());
                }

                return result;
            });
        }

        public virtual Lazy<Task<List<ISelectableObject<IObjectDisplayInfo<decimal>>>>> GetSelectableValues2()
        {
            return new Lazy<Task<List<ISelectableObject<IObjectDisplayInfo<decimal>>>>>(() =>
            {
                if (_selectableValuesTask.Status == TaskStatus.Created)
                {
                    _selectableValuesTask.Start();
                }

                var result = _selectableValuesTask;
                Task<List<ISelectableObject<IObjectDisplayInfo<decimal>>>> continuation = null;
                // The second list offers only values strictly above the current lower value. When
                // the lower value is null or zero no continuation is built and the Lazy yields
                // the unfiltered list.
                if (Filter.NumericValue != null && Filter.NumericValue != 0)
                {
                    // For example, a lower value of 10 over options 10, 20, 30 leaves 20 and 30.
                    continuation = TaskHelper.ContinueWithSynchronously(result, x=>x.Result.Where(z=>((SelectableObject<IObjectDisplayInfo<decimal>>)z).ObjectData.Value > Filter.NumericValue).Cast<ISelectableObject<IObjectDisplayInfo<decimal>>>().ToList());
                }

                return continuation ?? result;
            });
        }

        #endregion

        #region SingleFilterBase
        /// <summary>
        /// Pushes the edited operator and values into the filter before the base class applies or
        /// refreshes it. A multiselect filter first synchronizes its selected values.
        /// </summary>
        public override void AddOrRefresh()
        {

            Filter.SelectedOperator = SelectedOperation;

            if (Filter is FilterDecimalMultiSelectableViewModel)
            {
                SynchronizeSelectedValuesWithDALFilter();
            }

            if (SelectedValue1 != null && SelectedValue1 != null)
            {
                //sync. with DAL filter
                var v1 = (SelectableObject<IObjectDisplayInfo<decimal>>)SelectedValue1;
                if (v1.ObjectData != null)
                {
                    Filter.NumericValue = v1.ObjectData.Value;
                }

                // The upper value is written only for a range. With other operators, any high
                // value already on the filter stays there.
                if (SecondValueVisible && SelectedValue2 != null)
                {
                    var v2 = (SelectableObject<IObjectDisplayInfo<decimal>>)SelectedValue2;
                    if (v2 != null && v2.ObjectData != null)
                    {
                        Filter.HighNumericValue = v2.ObjectData.Value;
                    }
                    else
                    {
                        if (Filter.HighNumericValue == null)
                        {
                            throw new InvalidOperationException("Filter.HighNumericValue is null, and there's no new value to apply");
                        }
                    }
                }
            }

            base.AddOrRefresh();
        }

        #endregion
    }
}
