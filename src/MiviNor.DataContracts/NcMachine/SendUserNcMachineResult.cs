/*
 * Result of sending a user NC machine, holding the send outcome, the destination email address and
 * the machine id.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.NcMachine;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.NcMachine
{
    [DataContract(Namespace = "MiviNor.DataContracts.NcMachine")]
    public partial class SendUserNcMachineResult : ISendUserNcMachineResult
    {
        [DataMember]
        public UserNcMachineSendResult NcMachineSendResult { get; set; }


        [DataMember]
        public string SendNcMachineToEmailAddress { get; set; }

        [DataMember]
        public long NcMachineId { get; set; }
    }
}
