using System.Collections.Generic;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContractsInterface.RuleEngine
{
    /// <summary>
    /// Interface for results returned by rule engine
    /// </summary>
    public interface IRuleEvaluationResultRecord
    {
        /// <summary>
        /// Generated when a new record is created on the database. Used to select the specific row from csManager and to update the database
        /// </summary>
        long RecordId { get; set; }
        /// <summary>
        /// This parentId field indicates if this tool is part of an assembly, it’s record id will be recorded here. Default value will be -1, as all rule connection ids are generated starting from 0 onwards
        /// </summary>
        long ParentRecordId { get; set; }
        /// <summary>
        /// When there are two objects at same level in the tool assembly, the ids of both can be recorded here
        /// </summary>
        List<IObjectIdPair> ParentChildObjectId { get; set; }
        /// <summary>
        /// Identifies the rule from designer tables. If parentId is -1, rule Id will be unique every time, else specific to the assembly type rule
        /// </summary>
        long RuleId { get; set; }
        /// <summary>
        /// This can be set to zero for all records, it will help only in populating the tool item tabs in the UI
        /// </summary>
        long SequenceId { get; set; }
        /// <summary>
        /// This id corresponds to a query that is run.
        /// In case of assemblies, it generally refers to the axle shank folder to be selected.
        /// </summary>
        long OperationId { get; set; }
        /// <summary>
        /// Used for debugging purposes. Will be -1 always except when a debug file is written out.
        /// </summary>
        long ConstraintId { get; set; }
        /// <summary>
        /// Final script after query is created
        /// </summary>
        string QueryScript { get; set; }
        /// <summary>
        /// Contains information of all items that made up the tool assembly. Will have only the tool as record if no assemblies are created.
        /// </summary>
        List<IObjectIdPair> MachineToWorkpieceSideToolItemIds { get; set; }
        /// <summary>
        /// Property values from strong tables are passed around through this property.
        /// Labels like: CentralDischargeComplete, DiameterMinimum, MaximumSlotDepthAP are written into the database.
        /// </summary>
        List<IObjectPropertyValue> ObjPropValues { get; set; }
        /// <summary>
        /// If additional tool item should have a distinct set of properties, should be set here. e.g. Workpiece seurface for Indexable Mill KCMS
        /// </summary>
        List<IObjectPropertyValue> ObjectPropValuesForWps { get; set; }
        /// <summary>
        /// Contains the ranking records coming from ranking engine.
        /// </summary>
        List<IRankingResultRecord> RankingResultRecords { get; set; }
        /// <summary>
        /// Tool assemblies resulting from the rule evaluation.
        /// </summary>
        List<IRuleEvaluationResultToolAssembly> ResultToolAssemblies { get; set; }
        /// <summary>
        /// Used to check if the record is part of a set, if this record is not a part of rule engine output set or if this is an empty set, it will be default -1.
        /// </summary>
        int EvaluationResultCacheId { get; set; }
        /// <summary>
        /// Flag to break loop when a script that has stop in readout failed
        /// </summary>
        bool AbortFromStopReturnedFromPreCondScript { get; set; }
        /// <summary>
        /// Error group containing one error for each pre-defined feed and speed calculation lookup failure that occurred while evaluating the rules.
        /// </summary>
        List<IRuleEvaluationErrorGroup> EvaluationErrorGroups { get; set; }
    }
}
