/*
 * Decimal filter contract that takes its state from another filter and converts it into the given
 * units.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Infrastructure.ViewModels.DataViewModels
{
    public interface IFilterDecimalViewModel
    {
        void UpdateFromOtherFilter(Units toUnits, FilterBaseViewModel otherFilter);
    }
}
