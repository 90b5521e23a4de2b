/*
 * Wraps a list of units-based filters for serialization, with UnitsBasedFilter declared as a known
 * type for the interface-typed list.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;

using MiviNor.DataContractsInterface.Filters;

namespace MiviNor.DataContracts.Filters
{
    [DataContract(Namespace = "MiviNor.DataContracts.Filters")]
    [KnownType(typeof(UnitsBasedFilter))]
    public class UnitsBasedFilters : IUnitsBasedFilters
    {
        [DataMember] public IList<IUnitsBasedFilter> UnitsBasedFilterList { get; set; }
        /// <summary>
        /// Empty, so UnitsBasedFilterList starts as null however the object is created.
        /// </summary>
        public UnitsBasedFilters()
        {
        }
    }
}
