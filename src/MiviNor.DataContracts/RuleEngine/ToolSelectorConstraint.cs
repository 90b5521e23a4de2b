/*
 * Stored constraint that belongs to an operation through OwnerOperId, holding its name, type,
 * description, query script with the script's grammar version, creation order and rule type.
 */
using System;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Rul;

namespace MiviNor.DataContracts.RuleEngine
{
    [DataContract(Namespace = "MiviNor.DataContracts.RuleEngine")]
    public class ToolSelectorConstraint : DatabaseObject, IToolSelectorConstraint
    {
        [DataMember]
        public Int64 OwnerOperId { get; set; }   // Read-only when calling Update in WCF service

        [DataMember]
        public string ConstraintName { get; set; }
        
        [DataMember]
        public string ConstraintType { get; set; }
        
        [DataMember]
        public String ConstraintDescription { get; set; }

        [DataMember]
        public String QueryScript { get; set; }
        [DataMember]
        public Int32 OrderOfCreation { get; set; }
        /// <summary>
        /// The grammar version is kept as a string next to QueryScript, so it travels with every
        /// constraint that is serialized.
        /// </summary>
        [DataMember]
        public string QueryScriptGrammarVersion { get; set; }

        [DataMember]
        public RuleType RuleType { get; set; }

    }
}
