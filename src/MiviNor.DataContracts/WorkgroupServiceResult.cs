/*
 * Adds a workgroup operation result and the affected workgroup to the success flag and message of
 * MessageRequestResult. KnownType lets WorkgroupInfo fill the interface-typed member.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [KnownType(typeof(WorkgroupInfo))]
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class WorkgroupServiceResult : MessageRequestResult, IWorkgroupServiceResult
    {
        [DataMember]
        public WorkgroupOperationResult WorkgroupOperationResult { get; set; }

        [DataMember]
        public IWorkgroupInfo WorkgroupInfo { get; set; }
    }
}
