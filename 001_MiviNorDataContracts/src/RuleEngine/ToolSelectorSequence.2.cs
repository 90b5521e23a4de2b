using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Rul;

namespace MiviNor.DataContracts.RuleEngine
{
    /// <inheritdoc />
    [DataContract (Namespace = "MiviNor.DataContracts.RuleEngine")]
    public class ToolSelectorSequence : DatabaseObject, IToolSelectorSequence
    {
        /// <value type="long">Owner Rule Id</value> 
        [DataMember] public long OwnerRuleId { get; set; }
        /// <value type="string">Sequence Name</value> 
        [DataMember] public string SequenceName { get; set; }
        /// <value type="string">Sequence Description</value> 
        [DataMember] public string SequenceDescription { get; set; }
        /// <value type="Int32 number">Order of Creation for Backtracking</value> 
        [DataMember] public int OrderOfCreation { get; set; }
        /// <value type="keyvalue">Sequence Group Identifier</value>
        [DataMember] public KeyValuePair<int, string> SequenceGroupInfo { get; set; }
        /// <value type="rultype">Enum indicating Ruletype</value> 
        [DataMember] public RuleType RuleType { get; set; }
        /// <value type="int">Sequence image Id</value> 
        [DataMember] public int? SequenceImage { get; set; }
        
    }
}
