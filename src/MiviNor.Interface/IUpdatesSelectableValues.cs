/*
 * Refreshes the selectable values from a units-based filter.
 */
using MiviNor.DataContractsInterface.Filters;

namespace MiviNor.Interface
{
    public interface IUpdatesSelectableValues
    {
        void UpdateSelectableValues(IUnitsBasedFilter unitBaseFilter);
    }
}
