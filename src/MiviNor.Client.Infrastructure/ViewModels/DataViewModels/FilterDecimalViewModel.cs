using MiviNor.Data;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Infrastructure.ViewModels.DataViewModels
{
    /// <summary>
    /// A free-entry decimal filter: the value is typed in, not picked from a list.
    /// </summary>
    public class FilterDecimalViewModel : FilterDecimalSelectableViewModel
    {
        public FilterDecimalViewModel(FilterDecimal filterDecimal)
            : base(filterDecimal)
        {
        }

        /// <summary>
        /// Converts the other filter's value into toUnits. The modified flag ends up equal to the
        /// other filter's.
        /// </summary>
        public override void UpdateFromOtherFilter(Units toUnits, FilterBaseViewModel otherFilter)
        {
            IsEnabled = otherFilter.IsEnabled;

            if (Filter is FilterDecimal filterDecimal && otherFilter.Filter is FilterDecimal otherFilterDecimal)
                NumericValue = filterDecimal.UpdateFilterOnUnitChange(toUnits, otherFilterDecimal);

            IsModified = otherFilter.IsModified;
        }
    }
}
