/*
 * Carries a client's filter panel state across serialization. A context holds the quick-search
 * text, a cache flag and a set of groups. Each group holds its filter states, and each filter
 * state names a property, its operator and its current values. The types only hold data, nested as
 * context, group states, group state, filter state.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;

using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.Filters
{
    [DataContract(Namespace = "MiviNor.DataContracts.Filters")]
    [KnownType(typeof(GroupedFiltersInformation))]
    public class ClientFilterContext
    {
        [DataMember] public ClientFilterGroupStates GroupStates { get; set; }
        [DataMember] public bool IgnoreCache { get; set; }
        [DataMember] public string QuickSearchString { get; set; }
    }

    [DataContract(Namespace = "MiviNor.DataContracts.Filters")]
    [KnownType(typeof(PropertyValueInformation))]
    public class ClientFilterState
    {
        /// <summary>
        /// The property id travels as a plain int in this private field. FilterPropertyId is not a
        /// data member and only casts, so an integer with no matching PropId still round-trips
        /// without error.
        /// </summary>
        [DataMember] private int _filterPropertyId;

        public PropId FilterPropertyId
        {
            get => (PropId)_filterPropertyId;
            set => _filterPropertyId = (int)value;
        }

        [DataMember] public bool IsActive { get; set; }
        [DataMember] public bool Persist { get; set; }
        [DataMember] public bool IsHidden { get; set; }
        [DataMember] public string CurrentOperator { get; set; }
        [DataMember] public IList<PropertyValueInformation> CurrentValue { get; set; }
        [DataMember] public bool RequestRangeValuesAndToolsCounts { get; set; }
    }

    [DataContract(Namespace = "MiviNor.DataContracts.Filters")]
    public class ClientFilterGroupState
    {
        [DataMember] public string GroupName { get; set; }
        [DataMember] public bool IsExpanded { get; set; }
        [DataMember] public IList<ClientFilterState> FilterStates { get; set; }
    }

    [DataContract(Namespace = "MiviNor.DataContracts.Filters")]
    [KnownType(typeof(GroupedFiltersInformation))]
    public class ClientFilterGroupStates
    {
        [DataMember] public IList<ClientFilterGroupState> GroupStates { get; set; }
    }
}
