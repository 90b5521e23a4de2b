/*
 * Result of one rule evaluation, located by its rule, sequence, operation and constraint ids and
 * linked to a parent record id. It carries the query script, the object id pairs, the property
 * values, the rankings, the result tool assemblies and the error groups it produced. Each
 * interface-typed list depends on the KnownType attributes of this class to map its elements to
 * concrete contracts when deserialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.RuleEngine;

namespace MiviNor.DataContracts.RuleEngine
{
    [DataContract(Namespace = "MiviNor.DataContracts.RuleEngine")]
    [KnownType(typeof(ObjectIdPair))]
    [KnownType(typeof(ObjectPropertyValue))]
    [KnownType(typeof(ObjectPropertyValueWithPropertyLangSpecInfo))]
    [KnownType(typeof(RankingResultRecord))]
    [KnownType(typeof(RuleEvaluationResultToolAssembly))]
    [KnownType(typeof(RuleEvaluationErrorGroup))]
    public class RuleEvaluationResultRecord : IRuleEvaluationResultRecord
    {
        [DataMember]
        public long RecordId { get; set; }
        
        [DataMember]
        public long ParentRecordId { get; set; }
        
        /// <summary>
        /// Each element deserializes as ObjectIdPair, the same type used by
        /// MachineToWorkpieceSideToolItemIds.
        /// </summary>
        [DataMember]
        public List<IObjectIdPair> ParentChildObjectId { get; set; }
        
        [DataMember]
        public long RuleId { get; set; }
        
        [DataMember]
        public long SequenceId { get; set; }
        
        [DataMember]
        public long OperationId { get; set; }
        
        [DataMember]
        public long ConstraintId { get; set; }
        
        [DataMember]
        public string QueryScript { get; set; }
        
        [DataMember]
        public List<IObjectIdPair> MachineToWorkpieceSideToolItemIds { get; set; }
        
        [DataMember]
        public List<IObjectPropertyValue> ObjPropValues { get; set; }

        [DataMember]
        public List<IObjectPropertyValue> ObjectPropValuesForWps { get; set; }
        
        /// <summary>
        /// Elements deserialize as RankingResultRecord, which is registered on this class.
        /// </summary>
        [DataMember]
        public List<IRankingResultRecord> RankingResultRecords { get; set; }

        /// <summary>
        /// Elements resolve to RuleEvaluationResultToolAssembly, which in turn registers the tool
        /// item subclasses that its own items need.
        /// </summary>
        [DataMember]
        public List<IRuleEvaluationResultToolAssembly> ResultToolAssemblies { get; set; }

        [DataMember]
        public int EvaluationResultCacheId { get; set; }

        [DataMember]
        public bool AbortFromStopReturnedFromPreCondScript { get; set; }

        /// <summary>
        /// Elements deserialize as RuleEvaluationErrorGroup, whose own known type covers the nested
        /// errors.
        /// </summary>
        [DataMember]
        public List<IRuleEvaluationErrorGroup> EvaluationErrorGroups { get; set; }
    }
}
