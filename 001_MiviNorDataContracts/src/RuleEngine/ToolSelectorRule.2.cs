using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Rul;

namespace MiviNor.DataContracts.RuleEngine
{
    /// <inheritdoc />
    [DataContract (Namespace = "MiviNor.DataContracts.RuleEngine")]
    public class ToolSelectorRule : DatabaseObject, IToolSelectorRule
    {
        /// <value type="string">Selector Rule Name</value> 
        [DataMember] public string RuleName { get; set; }
        /// <value type="string">Rule Description in LOV format</value> 
        [DataMember] public string RuleDescription { get; set; }
        /// <value type="long">FeatureId</value> 
        [DataMember] public long RuleFeatureId { get; set; }
        /// <value type="string">XML Script containing mapping of machinign knowledge model keywords with query script syntax</value> 
        [DataMember] public string FeatureParameterScript { get; set; }
        /// <value type="rultype">Enum indicating Ruletype</value> 
        [DataMember] public RuleType RuleType { get; set; }
        
    }
}
