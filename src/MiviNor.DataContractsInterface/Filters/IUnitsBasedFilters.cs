using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.Filters
{
    /// <summary>
    /// This interface specifies the functionality for an object that holds a list of properties that can be filtered based on their units and their
    /// set of valid values of the property for a list of items.
    /// </summary>
    public interface IUnitsBasedFilters
    {
        /// <summary>
        /// List of properties that can be filtered.
        /// </summary>
        IList<IUnitsBasedFilter> UnitsBasedFilterList { get; }
    }
}
