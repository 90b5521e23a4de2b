using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Rul;

namespace MiviNor.DataContracts.RuleEngine
{
    /// <summary>
    /// Contains evaluation data for per Selector Rule evaluation
    /// </summary>
    [DataContract (Namespace = "MiviNor.DataContracts.RuleEngine")]
    [KnownType(typeof(ObjectIdPair))]
    [KnownType(typeof(ObjectPropertyValue))]
    [KnownType(typeof(ObjectPropertyValueWithPropertyLangSpecInfo))]
    [KnownType(typeof(RankingResultRecord))]
    [KnownType(typeof(RuleEvaluationResultToolAssembly))]
    [KnownType(typeof(RuleEvaluationErrorGroup))]
    public class RuleEvaluationResultRecord : IRuleEvaluationResultRecord
    {
		/// <value type="long">Global Result Record Counter</value> 
		[DataMember] public long RecordId { get; set; }
        /// <value type="long">Parent record</value> 
        [DataMember] public long ParentRecordId { get; set; }
        /// <value type="ObjectIdPairInfo">Parent Child relationship between two objects</value> 
        [DataMember] public List<IObjectIdPair> ParentChildObjectId { get; set; }
        /// <value type="long">Rule Database Id</value> 
        [DataMember] public long RuleId { get; set; }
        /// <value type="long">Sequence Database Id</value> 
        [DataMember] public long SequenceId { get; set; }
        /// <value type="long">Operation Database Id</value> 
        [DataMember] public long OperationId { get; set; }
        /// <value type="long">Constraint Database Id</value> 
        [DataMember] public long ConstraintId { get; set; }
        /// <value type="string">Query Script</value>
        [DataMember] public string QueryScript { get; set; }
        /// <value type="objectidpair list">Machine - Tapping Tool and Workpiece Side - Tool Item ids</value>
        [DataMember] public List<IObjectIdPair> MachineToWorkpieceSideToolItemIds { get; set; }
        /// <value type="objectpropertyvalue list">Field's Names - Values</value> 
        [DataMember] public List<IObjectPropertyValue> ObjPropValues { get; set; }
        /// <value type="objectpropertyvalue list">For WP selection - Record Set List of Property + Property Value</value> 
        [DataMember] public List<IObjectPropertyValue> ObjectPropValuesForWps { get; set; }
		/// <value type="rankingresultrecord list">Ranking result records</value>
		[DataMember] public List<IRankingResultRecord> RankingResultRecords { get; set; }
        /// <value type="ruleevaluationresulttoolassembly list">Tool Assemblies from corresponding Evaluation Results</value>
        [DataMember] public List<IRuleEvaluationResultToolAssembly> ResultToolAssemblies { get; set; }
        /// <value type="int">Evaluation Result Cache Id</value>
        [DataMember] public int EvaluationResultCacheId { get; set; }
        /// <value type="bool">Pre Per -Rule Evaluation Condition To Stop" Script</value>
        [DataMember] public bool AbortFromStopReturnedFromPreCondScript { get; set; }
        /// <value type="ruleevaluationerrorgroup list">Evaluation Error Group</value>
        [DataMember] public List<IRuleEvaluationErrorGroup> EvaluationErrorGroups { get; set; }
    }
}
