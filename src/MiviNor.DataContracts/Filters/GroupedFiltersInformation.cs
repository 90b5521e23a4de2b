/*
 * Data contract holding a list of filter groups; the two KnownType attributes let the serializer
 * carry FilterGroup and UnitsBasedFilter instances behind the interface-typed list.
 */
namespace MiviNor.DataContracts.Filters
{
    using MiviNor.DataContractsInterface.Filters;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts.Filters")]
    [KnownType(typeof(FilterGroup))]
    [KnownType(typeof(UnitsBasedFilter))]
    public class GroupedFiltersInformation : IGroupedFiltersInformation
    {
        [DataMember]
        public IList<IFilterGroup<IUnitsBasedFilter>> FilterGroups { get; set; }
    }
}
