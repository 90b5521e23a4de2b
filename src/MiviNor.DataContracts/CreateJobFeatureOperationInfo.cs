/*
 * One operation within a feature being created: its sequence, its name, and the tool items
 * attached to it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class CreateJobFeatureOperationInfo
    {
        [DataMember]
        public int Sequence { get; set; }

        [DataMember]
        public string OperationName { get; set; }

        [DataMember]
        public List<ClientAddToolItemContext> ToolItemContexts { get; set; }

    }
}
