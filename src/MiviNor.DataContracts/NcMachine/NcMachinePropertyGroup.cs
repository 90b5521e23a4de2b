using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.NcMachine
{
    [DataContract(Namespace = "MiviNor.DataContracts.NcMachine")]
    [KnownType(typeof(NcMachinePropertyValue))]
    public class NcMachinePropertyGroup
    {
        /// <summary>
        /// Explicit numbers fix each member's value; renumbering one changes what any stored number
        /// means.
        /// </summary>
        public enum GroupIdType
        {
            NcMachine = 1,
            Spindle = 2,
            Turret = 3,
            // This is specific for doc groups
            Document = 4,
        }

        [DataMember]
        public int NcMachinePropertyGroupId { get; set; }

        [DataMember]
        // Errs on the side of not doing type-ing things and relying upon transforms in the eventual target language
        public Int64 GroupId { get; set; }

        [DataMember]
        public IList<NcMachinePropertyValue> PropertyValues { get; set; }
    }
}
