/*
 * One named, expandable group of filters. The list is typed by interface, so the KnownType entries
 * let the serializer write and read FilterInformation and UnitsBasedFilter instances in it.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;

using MiviNor.DataContractsInterface.Filters;

namespace MiviNor.DataContracts.Filters
{
    [DataContract(Namespace = "MiviNor.DataContracts.Filters")]
    [KnownType(typeof(FilterInformation))]
    [KnownType(typeof(UnitsBasedFilter))]
    public class FilterGroup : IFilterGroup<IUnitsBasedFilter>
    {
        [DataMember] public string GroupName { get; set; }
        [DataMember] public bool IsExpanded { get; set; }
        [DataMember] public IList<IFilterInformation<IUnitsBasedFilter>> Filters { get; set; }
    }
}
