/*
 * Carries one job message text with its creation time as a serializable data contract, both
 * members set freely by callers.
 */
using System;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class SendJobMessage : ISendJobMessage
    {
        [DataMember]
        public DateTime CreatedUtc { get; set; }

        [DataMember]
        public string Message { get; set; }
    }
}
