using System.Collections.Generic;

using System.Runtime.Serialization;

using MiviNor.DataContractsInterface.Filters;

using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.Filters
{
    /// <summary>
    /// A filter with its allowed operators and one entry per unit system.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.Filters")]
    [KnownType(typeof(UnitsBasedFilter))]
    public class FilterInformation : IFilterInformation<IUnitsBasedFilter>
    {
        [DataMember] public FilterSelectType SelectType { get; set; }
        /// <summary>
        /// Operator choices for this filter; CurrentOperator should be one of these.
        /// </summary>
        [DataMember] public IList<string> Operations { get; set; }
        [DataMember] public PropertySpecialType SpecialType { get; set; }
        [DataMember] public bool IsApplicable { get; set; }
        [DataMember] public bool IsActive { get; set; }
        [DataMember] public bool IsFromJob { get; set; }
        [DataMember] public bool Persist { get; set; }
        [DataMember] public bool IsHidden { get; set; }
        [DataMember] public bool SingleValueMatchesAll { get; set; }
        [DataMember] public string CurrentOperator { get; set; }
        /// <summary>
        /// Interface-typed, hence the UnitsBasedFilter known type.
        /// </summary>
        [DataMember] public IList<IUnitsBasedFilter> UnitsBasedFilters { get; set; }
    }
}
