/*
 * Serializable description of one filter: how it is selected, its list of operations and current
 * operator, display and persistence flags, and the units-based variants it holds. The KnownType
 * attribute lets the serializer send UnitsBasedFilter instances through the interface-typed list.
 */
namespace MiviNor.DataContracts.Filters
{
    using MiviNor.DataContractsInterface.Filters;
    using MiviNor.Enumerations.Constants;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "MiviNor.DataContracts.Filters")]
    [KnownType(typeof(UnitsBasedFilter))]
    public partial class FilterInformation : IFilterInformation<IUnitsBasedFilter>
    {
        [DataMember]
        public FilterSelectType SelectType { get; set; }

        [DataMember]
        public IList<string> Operations { get; set; }

        [DataMember]
        public PropertySpecialType SpecialType { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public bool Persist { get; set; }

        [DataMember]
        public bool IsHidden { get; set; }

        [DataMember]
        public bool SingleValueMatchesAll { get; set; }

        [DataMember]
        public string CurrentOperator { get; set; }

        /// <summary>
        /// Each element must be a type the serializer knows, such as UnitsBasedFilter; an unlisted
        /// implementation makes serialization throw.
        /// </summary>
        [DataMember]
        public IList<IUnitsBasedFilter> UnitsBasedFilters { get; set; }
    }
}
