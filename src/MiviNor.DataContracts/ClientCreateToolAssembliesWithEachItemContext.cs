/*
 * Pairs one job id with a list of ClientAddToolItemContext entries to be applied to that job.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{

    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ClientCreateToolAssembliesWithEachItemContext
    {
        [DataMember]
        public long JobId { get; set; }

        [DataMember]
        public List<ClientAddToolItemContext> ClientAddToolItemContexts { get; set; }
    }
}
