using System.Collections.Generic;

using System.Runtime.Serialization;

using MiviNor.DataContractsInterface.Filters;

namespace MiviNor.DataContracts.Filters
{
    /// <summary>
    /// Server-side filter layout; the nested lists are interface-typed, so FilterGroup and
    /// UnitsBasedFilter are registered.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.Filters")]
    [KnownType(typeof(FilterGroup))]
    [KnownType(typeof(UnitsBasedFilter))]
    public class GroupedFiltersInformation : IGroupedFiltersInformation
    {
        [DataMember] public IList<IFilterGroup<IUnitsBasedFilter>> FilterGroups { get; set; }
    }
}
