/*
 * Pairs a send-job result with a list of collaboration results. Both members are typed as
 * interfaces, so KnownType names the concrete classes the serializer may meet.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof(SendJobResult))]
    [KnownType(typeof(CollaborationServiceResult))]
    public class CollaborationSendJobResult : ICollaborationSendJobResult
    {
        [DataMember]
        public ISendJobResult SendJobResult { get; set; }

        [DataMember]
        public List<ICollaborationServiceResult> CollaborationResults { get; set; }
    }
}
