/*
 * Stored operation that belongs to a sequence through OwnerSeqId, with a name, description,
 * creation order, rule type and an optional ranking algorithm type.
 */
using System;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Rul;

namespace MiviNor.DataContracts.RuleEngine
{
    [DataContract(Namespace = "MiviNor.DataContracts.RuleEngine")]
    public class ToolSelectorOperation : DatabaseObject, IToolSelectorOperation
    {
        [DataMember]
        public Int64 OwnerSeqId { get; set; }    // Read-only when calling Update in WCF service

        [DataMember]
        public string OperationName { get; set; }
        
        [DataMember]
        public string OperationDescription { get; set; }

        [DataMember]
        public Int32 OrderOfCreation { get; set; }
        [DataMember]
        public RuleType RuleType { get; set; }

        /// <summary>
        /// This is a nullable Int16 rather than an enum, so null means no ranking algorithm is set,
        /// and any number passes serialization without checks.
        /// </summary>
        [DataMember]
        public Int16? OperationRankingAlgorithmType { get; set; }

    }
}
