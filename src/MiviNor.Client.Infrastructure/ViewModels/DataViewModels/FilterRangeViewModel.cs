/*
 * Extends the decimal filter view model with an upper bound for range operators. Choosing an
 * operator sets HighNumericValueVisible from whether it is a range operator, and that visibility
 * decides whether IsAnyActionAvailable also checks the high value. The high value is copied into
 * the filter's HighValue the same way the base copies the low value. UpdateFromOtherFilter adds
 * the visibility flag and the high value to the base copy.
 */
using MiviNor.Common.Core;
using MiviNor.Data;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MiviNor.Interface;
using System.Linq;
using System.Windows.Input;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Infrastructure.ViewModels.DataViewModels
{
    public class FilterRangeViewModel : FilterDecimalSelectableViewModel
    {

        decimal? _highNumericValue;
        string _highNumericValueDisplayText;
        static readonly decimal DefaultValue = 0;

        bool _highNumericValueVisible;

        public override bool IsEnabled
        {
            get { return base.IsEnabled; } 
            set
            {
                base.IsEnabled = value;
                RaisePropertyChanged("IsEnabled");
            }
        }

        public virtual bool ShowCheckBox
        {
            get { return false; }
        }

        public override bool IsAnyActionAvailable
        {
            get
            {
                // When the high value is hidden, only the base rule for the low value applies.
                // When it is visible, the high value must be set, nonzero, and one of the
                // candidates if any exist. For example, a range with a high value of 0 or null is
                // never actionable.
                if (!HighNumericValueVisible || (HighNumericValue != null && HighNumericValue.Value != Decimal.Zero && (
                     ! SelectableValues.Any() || SelectableValues.Any(sv => sv.ObjectData.Value == HighNumericValue))))
                {
                    return base.IsAnyActionAvailable;
                }

                return false;
            }
        }

        public string HighNumericValueDisplayText
        {
            get { return _highNumericValueDisplayText; }
            // Unparsable text clears the high value; the shown text is rebuilt from the parsed
            // value.
            set { HighNumericValue = !decimal.TryParse(value, out decimal val) ? null : (decimal?)val; }
        }

        public decimal? HighNumericValue
        {
            get { return _highNumericValue; }
            set { SetHighNumericValue(value, resetModifiedFlag: true); }
        }

        public bool HighNumericValueVisible
        {
            get { return _highNumericValueVisible; }
            set
            {
                _highNumericValueVisible = value;
                RaisePropertyChanged("HighNumericValueVisible");
                // Update IsAnyAction after value visibility is updated
                RaisePropertyChanged("IsAnyActionAvailable");
            }
        }

        public override string SelectedOperator
        {
            get
            {
                var filterDecimal = Filter as FilterDecimalSelectable;
                return filterDecimal != null ? OperatorStringHelper.ConvertOperatorStringToSymbol(filterDecimal.Operator) : string.Empty;
            }

            set
            {
                if (!(Filter is FilterDecimalSelectable filterDecimal))
                    return;

                // The base setter stores the operator and may set IsModified; visibility is then
                // read back from the operator the filter actually holds.
                base.SelectedOperator = value;
                HighNumericValueVisible = OperatorStringHelper.IsRangeOperator(filterDecimal.Operator);
            }
        }

        public override void UpdateFromOtherFilter(Units toUnits, FilterBaseViewModel otherFilter)
        {
            // The base copies the low value and IsModified first; the high value below is applied
            // without changing IsModified again.
            base.UpdateFromOtherFilter(toUnits, otherFilter);

            if (otherFilter is FilterRangeViewModel otherFilterRangeViewModel)
            {
                HighNumericValueVisible = otherFilterRangeViewModel.HighNumericValueVisible;
            }

            var otherFilterDataDecimalSelectable = otherFilter.Filter as FilterDecimalSelectable;
            var curFilterDecimalSelectable = Filter as FilterDecimalSelectable;

            if (otherFilterDataDecimalSelectable == null || curFilterDecimalSelectable == null)
                return;

            // Same call as in the base, but with the flag true instead of false; a null result
            // leaves the high value unchanged.
            var selectableValue = curFilterDecimalSelectable.UpdateFromOtherFilter(toUnits, otherFilterDataDecimalSelectable, true);
            if (selectableValue != null)
                SetHighNumericValue(selectableValue.ObjectData.Value);
        }


        public bool ShowMore => false;

        /// <summary>Loads the candidate values in the background when first asked for; each call reads them afresh.</summary>
        public Lazy<Task<List<ISelectableObject<IObjectDisplayInfo<decimal>>>>> GetLazyTask() =>
            new Lazy<Task<List<ISelectableObject<IObjectDisplayInfo<decimal>>>>>(() => Task.Run(() => { LoadItems(null); return SelectableValues?.ToList(); }));

        /// <summary>
        /// Virtual, so a derived view model can supply a command; this one supplies none.
        /// </summary>
        public virtual ICommand MoreClickedCommand => null;

        /// <summary>
        /// The base constructor may already have set the operator to the first operation, so
        /// visibility reflects that default. The high value is then set without marking the model
        /// modified.
        /// </summary>
        public FilterRangeViewModel(FilterDecimalSelectable filterDecimal)
            : base(filterDecimal)
        {
            HighNumericValueVisible = OperatorStringHelper.IsRangeOperator(filterDecimal.Operator);
            SetHighNumericValue(filterDecimal.HighValue);
        }


        /// <summary>
        /// Mirrors SetNumericValue for HighValue. It writes through to the filter and sets
        /// IsModified only when resetModifiedFlag is set and the value differs. It then uses the
        /// matching candidate's DisplayText, or value.ToStringOpt(), as the text.
        /// </summary>
        void SetHighNumericValue(decimal? value, bool resetModifiedFlag = false)
        {
            _highNumericValue = value;


            if (Filter is FilterDecimalSelectable filterDecimalSelectable)
            {
                if (resetModifiedFlag && filterDecimalSelectable.HighValue != _highNumericValue)
                    IsModified = true;

                filterDecimalSelectable.HighValue = _highNumericValue;

            }

            RaisePropertyChanged(nameof(HighNumericValue));

            var displayText = (Filter as FilterDecimalSelectable)?.SelectableValues?.FirstOrDefault(x => x.ObjectData.Value == value)?.ObjectData.DisplayText ?? value.ToStringOpt();

            SetProperty(ref _highNumericValueDisplayText, displayText, () => HighNumericValueDisplayText);
        }
    }
}
