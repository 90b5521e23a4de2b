using MiviNor.DataContractsInterface;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Contract for the value lists that are valid for an enumeration, each with a
    /// language-specific description.
    /// </summary>
    [DataContract(Namespace = @"MiviNor.DataContracts")]
    public class MachiningValidEnumValue : IMachiningValidEnumValue
    {
        [DataMember]
        public List<string> ValidEnumValues { get; set; }
        /// <summary>
        /// Kept apart from ValidEnumValues, so any pairing between the two lists depends on both
        /// being filled in the same order.
        /// </summary>
        [DataMember]
        public List<string> ValidEnumLangSpecDescriptions { get; set; }
    }
}
