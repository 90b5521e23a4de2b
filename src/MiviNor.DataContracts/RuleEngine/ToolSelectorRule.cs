/*
 * Stored rule tied to a feature id, holding its name, description, feature parameter script and
 * rule type; sequences point to it through OwnerRuleId.
 */
using System;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Rul;

namespace MiviNor.DataContracts.RuleEngine
{
    [DataContract(Namespace = "MiviNor.DataContracts.RuleEngine")]

    public class ToolSelectorRule : DatabaseObject, IToolSelectorRule
    {
        [DataMember]
        public string RuleName { get; set; }
        [DataMember]
        public string RuleDescription { get; set; } // Any CADCAM-Restrictions for the rule

        [DataMember]
        public Int64 RuleFeatureId { get; set; }

        [DataMember]
        public string FeatureParameterScript { get; set; }

        [DataMember]
        public RuleType RuleType { get; set; }

    }
}
