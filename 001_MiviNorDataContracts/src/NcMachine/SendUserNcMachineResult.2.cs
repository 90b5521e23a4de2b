using MiviNor.DataContractsInterface.NcMachine;

using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.NcMachine
{
    /// <summary>
    /// Outcome of sending a machine to an email address, with that address.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Namespace = "MiviNor.DataContracts.NcMachine")]
    public class SendUserNcMachineResult : ISendUserNcMachineResult
    {
        [System.Runtime.Serialization.DataMember]
        public UserNcMachineSendResult NcMachineSendResult { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string SendNcMachineToEmailAddress { get; set; }
    }
}
