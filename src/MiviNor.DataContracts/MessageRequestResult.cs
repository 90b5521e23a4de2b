/*
 * Result with a success flag and an error message. KnownType lets the derived
 * WorkgroupServiceResult be serialized where this type is expected.
 */
using MiviNor.DataContractsInterface;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [KnownType(typeof(WorkgroupServiceResult))]
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class MessageRequestResult : IMessageRequestResult
    {
        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
