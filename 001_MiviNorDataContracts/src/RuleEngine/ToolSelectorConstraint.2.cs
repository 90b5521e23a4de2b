using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Rul;

namespace MiviNor.DataContracts.RuleEngine
{
    /// <inheritdoc />
    [DataContract (Namespace = "MiviNor.DataContracts.RuleEngine")]
    public class ToolSelectorConstraint : DatabaseObject, IToolSelectorConstraint
    {
        /// <value type="long">Owner Operation Id</value> 
        [DataMember] public long OwnerOperId { get; set; }
        /// <value type="string">Conctraint Name</value> 
        [DataMember] public string ConstraintName { get; set; }
        /// <value type="string">Constraint Type</value> 
        [DataMember] public string ConstraintType { get; set; }
        /// <value type="string">Conctraint Description in LOV</value> 
        [DataMember] public string ConstraintDescription { get; set; }
        /// <value type="string">Query Script in JSON format</value> 
        [DataMember] public string QueryScript { get; set; }
        /// <value type="Int32">Order of Creation for Constraint Backtracking</value> 
        [DataMember] public int OrderOfCreation { get; set; }
        /// <value type="string">Query Script Grammar Version</value> 
        [DataMember] public string QueryScriptGrammarVersion { get; set; }
        /// <value type="rultype">Enum indicating Ruletype</value> 
        [DataMember] public RuleType RuleType { get; set; }
        
    }
}
