using System.Collections.Generic;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Constants;
using MiviNor.Common.DrateDex;
using Constants = MiviNor.Enumerations.Constants;
using Feature = MiviNor.Enumerations.Feature;

namespace MiviNor.Common.RuleEngineCommonInfrastructure
{
    /// <summary>
    /// This interface declares read/write functions to read/write to a source/destination that contains data related to the
    /// rule engine such as source/destination MS-SQL db server.. The structure of the source and destination must be similar. The calling
    /// UI must provide this interface parameter.
    /// </summary>
    public interface IRuleComponentDataAccess
    {
        /// <summary>
        /// Must pass either static Constants.DefaultRuleTypeSelectionMode or Constants.TestRuleTypeSelectionMode to re-create the rules from the records read from the configuration source
        /// </summary>
        RuleTypeSelectionMode SelectionMode { get; set; }

        /// <summary>
        /// Creating a rule
        /// </summary>
        /// <param name="ruleData">rule object with necessary data</param>
        /// <returns>The new Id of the rule, or -1 if fails</returns>
        long CreateRule(IToolSelectorRule ruleData);

        /// <summary>
        /// Creating an operation
        /// </summary>
        /// <param name="operData">operation object with necessary data</param>
        /// <returns>The new Id of the operation, or -1 if fails</returns>
        long CreateOperation(IToolSelectorOperation operData);

        /// <summary>
        /// Creating a sequence
        /// </summary>
        /// <param name="seqData">sequence object with necessary data</param>
        /// <returns>The new Id of the sequence, or -1 if fails</returns>
        long CreateSequence(IToolSelectorSequence seqData);

        /// <summary>
        /// Create a new SequenceGroup
        /// </summary>
        /// <param name="groupName">Name of SequenceGroup</param>
        /// <returns>The new Id of the SequenceGroup, or -1 if fails</returns>
        int CreateSequenceGroup(string groupName);

        /// <summary>
        /// Creating new constraint
        /// </summary>
        /// <param name="cstData">constraint object with necessary data</param>
        /// <returns>The new Id of the constraint, or -1 if fails</returns>
        long CreateConstraint(IToolSelectorConstraint cstData);

        /// <summary>
        /// Getting an existing rule
        /// </summary>
        /// <param name="dataId">The primary key Id of the rule in the source/dest db server</param>
        /// <returns>A rule object</returns>
        IToolSelectorRule GetRuleData(long dataId);

        /// <summary>
        /// Getting an existing sequence
        /// </summary>
        /// <param name="dataId">The primary key Id of the sequence in the source/dest db server</param>
        /// <returns>A sequence object</returns>
        IToolSelectorSequence GetSequenceData(long dataId);

        /// <summary>
        /// Getting an existing operation
        /// </summary>
        /// <param name="dataId">The primary key Id of the operation in the source/dest db server</param>
        /// <returns>An operation object</returns>
        IToolSelectorOperation GetOperationData(long dataId);

        /// <summary>
        /// Getting an existing constraint
        /// </summary>
        /// <param name="dataId">The primary key Id of the constraint in the source/dest db server</param>
        /// <returns>A constraint data object</returns>
        IToolSelectorConstraint GetConstraintData(long dataId);

        /// <summary>
        /// Getting the query script of an existing constraint
        /// </summary>
        /// <param name="dataId">The primary key Id of the constraint in the source/dest db server</param>
        /// <returns>A string query containing the query script of the constraint</returns>
        string GetConstraintQueryScript(long dataId);

        /// <summary>
        /// Lists all of the data Ids of rules in the db
        /// </summary>
        /// <returns>A list of data Ids  to the rules in the db</returns>
        IEnumerable<long> ListRules(RuleTypeSelectionMode selectionMode);

        /// <summary>
        /// Lists all of the data Ids of sequences in the db
        /// </summary>
        /// <returns>A list of data Ids  to the sequences in the db</returns>
        IEnumerable<long> ListSequences(long ownerRuleId, RuleTypeSelectionMode selectionMode);

        /// <summary>
        /// List all of the data Ids of operations in the db
        /// </summary>
        /// <returns>A list of data Ids  to the operations in the db</returns>
        IEnumerable<long> ListOperations(long ownerSeqId, RuleTypeSelectionMode selectionMode);

        /// <summary>
        /// Lists all of the data Ids of constraints in the db
        /// </summary>
        /// <returns>A list of data Ids  to the constraints in the db</returns>
        IEnumerable<long> ListConstraints(long ownerOperId, Constants.RuleConstraintTypes cstType, RuleTypeSelectionMode selectionMode);

        /// <summary>
        /// Maps all of the ranking property Ids and weights into a 'Dictionary' object. 
        /// In place of List<Tuple<RankingProeprty, decimal>> using Dictionary makes it really fast to traverse using
        /// a foreach across all of the rules, sequences, operations and constraint pass due to the data-structure is backed 
        /// by a hashmap.
        /// </summary>
        /// <param name="operationId"></param>
        /// <returns></returns>
        Dictionary<Feature.RankingProperty, System.Tuple<decimal, bool>> ListRankingPropIdToWtAndPreferLowValForOperation(int operationOrConstraintId, bool isAConstraintId);

        /// <summary>
        /// This function can get data of parent, given its own data object (for a given component type).
        /// Example: Given an operation object, this function can retrieve the parent sequence object.
        /// </summary>
        /// <param name="dataId">Id of the object</param>
        /// <param name="rulecompType">type of the ruleEngine component</param>
        /// <returns></returns>
        long GetOwner(long dataId, RuleComponentTypes rulecompType);

        /// <summary>
        /// Updating a rule
        /// </summary>
        /// <param name="ruleId">The data Id of the rule row in the source/destination db</param>
        /// <param name="ruleData">The object that contains the data</param>
        void UpdateRule(long ruleId, IToolSelectorRule ruleData);

        /// <summary>
        /// Updating a sequence
        /// </summary>
        /// <param name="seqId">The data Id of the sequence row in the source/destination db</param>
        /// <param name="seqData">The object that contains the data</param>
        void UpdateSequence(long seqId, IToolSelectorSequence seqData);

        /// <summary>
        /// A group is addressed by a long id here, although CreateSequenceGroup returns an int.
        /// </summary>
        void UpdateSequenceGroup(long sequenceGroupId, string sequenceGroupName);

        /// <summary>
        /// Updating an operation
        /// </summary>
        /// <param name="operId">The data Id of the operation row in the source/destination db</param>
        /// <param name="operData">The object that contains the data</param>
        void UpdateOperation(long operId, IToolSelectorOperation operData);

        /// <summary>
        /// Updating a constraint
        /// </summary>
        /// <param name="cstId">The data Id of the operation constraint in the source/destination db</param>
        /// <param name="cstData">The object that contains the data</param>
        void UpdateConstraint(long cstId, IToolSelectorConstraint cstData);

        /// <summary>
        /// Deleting a rule
        /// </summary>
        /// <param name="dataId">The data Id of the operation constraint in the source/destination db</param>
        void DeleteRule(long dataId, bool doSaveChanges);

        /// <summary>
        /// Deleting an operation
        /// </summary>
        /// <param name="dataId">The data Id of the operation row in the source/destination db</param>
        void DeleteOperation(long dataId, bool doSaveChanges);

        /// <summary>
        /// Deleting a sequence
        /// </summary>
        /// <param name="dataId">The data Id of the operation row in the source/destination db</param>
        void DeleteSequence(long dataId, bool doSaveChanges);

        /// <summary>
        /// Deleting a SequenceGroup
        /// </summary>
        /// <param name="groupId">The data Id of the operation row in the source/destination db</param>
        void DeleteSequenceGroup(long groupId, bool doSaveChanges);

        /// <summary>
        /// Deleting a constraint
        /// </summary>
        /// <param name="dataId">The data Id of the constraint row in the source/destination db</param>
        void DeleteConstraint(long dataId, bool doSaveChanges);

        /// <summary>
        /// Copying a rule
        /// </summary>
        /// <param name="dataSrcRuleId">The data Id of the rule in the source db that needs to be copied from</param>
        /// <param name="feature">DB Id of the feature (ManufacturingFeature) for the feature component of the new rule to create with</param>
        /// <param name="insertBeforeTheTarget">specifies whether the new rule should be created before or after the rule with the same feature</param>
        /// <returns>The data Id of the new rule in the dest db</returns>
        long CopyRule(long dataSrcRuleId, long featureIdForTheCopy, bool insertBeforeTheTarget);

        /// <summary>
        /// Copying a sequence
        /// </summary>
        /// <param name="dataSrcSeqId">The data Id of the sequence in the source db that needs to be copied from</param>
        /// <param name="dataTgtSeqId">The data Id of the sequence in the dest db that needs to be copied to</param>
        /// <param name="insertBeforeTheTarget">specifies whether the new sequence should be created before or after the rule with the same feature</param>
        /// <returns>The data Id of the new sequence in the dest db</returns>
        long CopySequence(long dataSrcSeqId, long dataTgtRuleId, long dataTgtSeqId, bool insertBeforeTheTarget);

        /// <summary>
        /// Copying an operation
        /// </summary>
        /// <param name="dataSrcOperId">The data Id of the operation in the source db that needs to be copied from</param>
        /// <param name="dataTgtOperId">The data Id of the operation in the dest db that needs to be copied to</param>
        /// <param name="insertBeforeTheTarget">specifies whether the new operation should be created before or after the rule with the same feature</param>
        /// <returns>The data Id of the new operation in the dest db</returns>
        long CopyOperation(long dataSrcOperId, long dataTgtSeqId, long dataTgtOperId, bool insertBeforeTheTarget);

        /// <summary>
        /// Copying a constraint
        /// </summary>
        /// <param name="dataSrcCstId">The data Id of the constraint in the source db that needs to be copied from</param>
        /// <param name="dataTgtOperId">The data Id of the operation in the dest db that needs to be copied to</param>
        /// <param name="insertBeforeTheTarget">specifies whether the new constraint should be created before or after the rule with the same feature</param>
        /// <returns>The data Id of the new constraint in the dest db</returns>
        long CopyConstraint(long dataSrcCstId, long dataTgtOperId, long dataTgtCstId, bool insertBeforeTheTarget);

        /// <summary>
        /// Gets the property cache
        /// </summary>
        /// <returns></returns>
        Property.PropertyCache GetPropertyCache();

        /// <summary>
        /// This flag is read and written by callers, and the interface gives no meaning to its
        /// value.
        /// </summary>
        bool HasPassedEnvironmentSettingSection { get; set; }
    }
}
