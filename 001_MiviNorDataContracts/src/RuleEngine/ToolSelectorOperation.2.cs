using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Rul;

namespace MiviNor.DataContracts.RuleEngine
{
    /// <inheritdoc />
    [DataContract (Namespace = "MiviNor.DataContracts.RuleEngine")]
    public class ToolSelectorOperation : DatabaseObject, IToolSelectorOperation
    {
        /// <value type="long">Owner Sequence Id</value> 
        [DataMember] public long OwnerSeqId { get; set; }
        /// <value type="string">Operation Name</value> 
        [DataMember] public string OperationName { get; set; }
        /// <value type="string">Operation Description in LOV format</value> 
        [DataMember] public string OperationDescription { get; set; }
        /// <value type="Int32">Order of Creation for Backtracking</value> 
        [DataMember] public int OrderOfCreation { get; set; }
        /// <value type="rultype">Enum indicating Ruletype</value>
        [DataMember] public RuleType RuleType { get; set; }
        /// <value type="short">Operation Ranking Algorithm Type</value> 
        [DataMember] public short? OperationRankingAlgorithmType { get; set; }
        
    }
}
