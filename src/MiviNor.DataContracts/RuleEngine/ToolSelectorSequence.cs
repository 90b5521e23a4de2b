/*
 * Stored sequence that belongs to a rule through OwnerRuleId, with operations pointing to it by
 * OwnerSeqId, just as constraints point to operations. It holds a name, description, creation
 * order, group info, rule type and an optional image id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Rul;

namespace MiviNor.DataContracts.RuleEngine
{
    [DataContract(Namespace = "MiviNor.DataContracts.RuleEngine")]
    public class ToolSelectorSequence : DatabaseObject, IToolSelectorSequence
    {
        [DataMember]
        public Int64 OwnerRuleId { get; set; }   // Read-only when calling Update in WCF service

        [DataMember]
        public string SequenceName { get; set; }
        
        [DataMember]
        public string SequenceDescription { get; set; }
        [DataMember]
        public Int32 OrderOfCreation { get; set; }

        /// <summary>
        /// The group info is a single key and name pair; KeyValuePair is serialized as a struct
        /// with key and value members.
        /// </summary>
        [DataMember]
        public KeyValuePair<Int32, String> SequenceGroupInfo { get; set; }
        [DataMember]
        public RuleType RuleType { get; set; }

        [DataMember]
        public Int32? SequenceImage { get; set; }
    }
}
