/*
 * Defines data access for a four-level rule tree, where rules own sequences, sequences own
 * operations and operations own constraints, each addressed by a long id. Callers create, read,
 * list, update, delete and copy components at each level. List methods take an owner id and a
 * selection mode. A visitor interface receives the same data access for every visited node, and a
 * static class supplies combined selection-mode flag sets.
 */
namespace MiviNor.Common.RuleEngine
{
    using DataContractsInterface.RuleEngine;
    using Enumerations.Constants;
    using Enumerations.Feature;
    using Property;
    using System.Collections.Generic;

    public interface IRuleComponentDataAccess
    {
        RuleTypeSelectionMode SelectionMode { get; set; }   //select which type of rule you are going to query ( selection) or create ( Pre-Select to create ).

        long CreateRule(IToolSelectorRule ruleData);
        long CreateOperation(IToolSelectorOperation operData);
        long CreateSequence(IToolSelectorSequence seqData);
        long CreateSequenceGroup(string groupName);
        long CreateConstraint(IToolSelectorConstraint cstData);

        IToolSelectorRule GetRuleData(long dataId);
        IToolSelectorSequence GetSequenceData(long dataId);
        IToolSelectorOperation GetOperationData(long dataId);
        IToolSelectorConstraint GetConstraintData(long dataId);
        string GetConstraintQueryScript(long dataId);

        /// <summary>
        /// Walking the tree means calling ListRules, then ListSequences per rule id, ListOperations
        /// per sequence id and ListConstraints per operation id.
        /// </summary>
        IEnumerable<long> ListRules(RuleTypeSelectionMode selectionMode);
        IEnumerable<long> ListSequences(long ownerRuleId, RuleTypeSelectionMode selectionMode);
        IEnumerable<long> ListOperations(long ownerSeqId, RuleTypeSelectionMode selectionMode);
        IEnumerable<long> ListConstraints(long ownerOperId, RuleConstraintTypes cstType, RuleTypeSelectionMode selectionMode);
        /// <summary>
        /// Unlike the other ids this one is an int, and isAConstraintId says whether it names a
        /// constraint or an operation. Each ranking property maps to a decimal and a bool.
        /// </summary>
        Dictionary<RankingProperty, System.Tuple<decimal, bool>> ListRankingPropIdToWtAndPreferLowValForOperation(int operationOrConstraintId, bool isAConstraintId);

        /// <summary>
        /// The component type must be given because the id alone does not say which level it
        /// belongs to.
        /// </summary>
        long GetOwner(long dataId, RuleComponentTypes rulecompType);

        void UpdateRule(long ruleId, IToolSelectorRule ruleData);
        void UpdateSequence(long seqId, IToolSelectorSequence seqData);
        void UpdateSequenceGroup(long sequenceGroupId, string sequenceGroupName);
        void UpdateOperation(long operId, IToolSelectorOperation operData);
        void UpdateConstraint(long cstId, IToolSelectorConstraint cstData);

        void DeleteRule(long dataId, bool doSaveChanges);
        void DeleteOperation(long dataId, bool doSaveChanges);
        void DeleteSequence(long dataId, bool doSaveChanges);
        void DeleteSequenceGroup(long groupId, bool doSaveChanges);
        void DeleteConstraint(long dataId, bool doSaveChanges);
        
        long CopyRule(long dataSrcRuleId, long featureIdForTheCopy, bool insertBeforeTheTarget);
        /// <summary>
        /// Takes a target owner and a sibling id within it, and insertBeforeTheTarget places the
        /// copy relative to that sibling. CopyRule instead targets a feature id.
        /// </summary>
        long CopySequence(long dataSrcSeqId, 
            long dataTgtRuleId, 
            long dataTgtSeqId,
            bool insertBeforeTheTarget
        );
        long CopyOperation(long dataSrcOperId,
            long dataTgtSeqId, 
            long dataTgtOperId,
            bool insertBeforeTheTarget
        );
        long CopyConstraint(long dataSrcCstId, 
            long dataTgtOperId, 
            long dataTgtCstId,
            bool insertBeforeTheTarget
        );

        PropertyCache GetPropertyCache();

        bool HasPassedEnvironmentSettingSection { get; set; }
    }

    /// <summary>
    /// Each visit gets the node id together with the data access, so a visitor can load the node or
    /// list its children itself.
    /// </summary>
    public interface IRuleComponentVisitor
    {
        void VisitRule(long objectId, IRuleComponentDataAccess dataIDbAccess);
        void VisitSequence(long objectId, IRuleComponentDataAccess dataIDbAccess);
        void VisitOperation(long objectId, IRuleComponentDataAccess dataIDbAccess);
        void VisitConstraint(long objectId, IRuleComponentDataAccess dataIDbAccess);
    }

    /// <summary>
    /// These constants OR RuleTypeSelectionMode values together, so one of them can be passed
    /// wherever a single mode is accepted.
    /// </summary>
    public static class RuleDataAccessingModes
    {
        public const RuleTypeSelectionMode SelectAllExceptTestRuleTypes =
            RuleTypeSelectionMode.AllButTest_PublishedArchived_DesignerMode |
            RuleTypeSelectionMode.AllButTest_UnPublished_DesignerMode |
            RuleTypeSelectionMode.AllButTest_UnPublishedArchived_DesignerMode |
            RuleTypeSelectionMode.AllButTest_Archived_Design_Admin;

        public const RuleTypeSelectionMode SelectAllExceptTestAndUndefinedRuleTypes =
            RuleTypeSelectionMode.AllButTestAndUndefined_PublishedArchived_DesignerMode |
            RuleTypeSelectionMode.AllButTestAndUndefined_UnPublished_DesignerMode |
            RuleTypeSelectionMode.AllButTestAndUndefined_UnPublishedArchived_DesignerMode |
            RuleTypeSelectionMode.AllButTestAndUndefined_Archived_Design_Admin;

        /// <summary>
        /// Takes the union of both sets above plus All_Published_DesignerMode, and a flag shared by
        /// several sets simply counts once.
        /// </summary>
        public const RuleTypeSelectionMode SelectAllRuleTypes =
            RuleTypeSelectionMode.All_Published_DesignerMode
            | SelectAllExceptTestAndUndefinedRuleTypes
            | SelectAllExceptTestRuleTypes;
    }
}
