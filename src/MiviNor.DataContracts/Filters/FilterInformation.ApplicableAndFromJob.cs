/*
 * Adds two boolean members to the FilterInformation data contract, serialized with the members
 * declared in its other part.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;

using MiviNor.DataContractsInterface.Filters;

using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.Filters
{
    public partial class FilterInformation
    {
        [DataMember] public bool IsApplicable { get; set; }
        [DataMember] public bool IsFromJob { get; set; }
    }
}
