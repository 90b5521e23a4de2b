/*
 * A single NC machine property given as a property id, its value kept as a string, and the units
 * of that value.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.NcMachine;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.NcMachine
{
    [DataContract(Namespace = "MiviNor.DataContracts.NcMachine")]
    public class NcMachinePropertyValue : INcMachinePropertyValue
    {
        [DataMember]
        public PropId PropertyId { get; set; }

        [DataMember]
        public string StringValue { get; set; }

        [DataMember]
        public Units Units { get; set; }
    }
}
