using MiviNor.Enumerations.Constants;

namespace MiviNor.Common.RuleEngineCommonInfrastructure
{
    /// <summary>
    /// This interface is used by the ReadRuleEngineFromDbServerVisitor and WriteRuleEngineToDbServerVisitor to dynamically
    /// read/write from/to a database
    /// </summary>
    public interface IRuleComponentVisitor
    {
        /// <summary>
        /// Each visit gets only an object id and the data source. The visitor must load the object
        /// itself through dataIDbAccess.
        /// </summary>
        void VisitRule(long objectId, IRuleComponentDataAccess dataIDbAccess);
        void VisitSequence(long objectId, IRuleComponentDataAccess dataIDbAccess);
        void VisitOperation(long objectId, IRuleComponentDataAccess dataIDbAccess);
        void VisitConstraint(long objectId, IRuleComponentDataAccess dataIDbAccess);
    }


    /// <summary>
    /// These combined values are bit flags, so the selection modes must be distinct powers of two
    /// for the OR to keep each mode separate.
    /// </summary>
    public static class RuleDataAccessingModes
    {
        /// <summary>
        /// all of the active and non-active user-defined/core-defined rule-types (except for 'Test' rule-type) 
        /// </summary>
        public const RuleTypeSelectionMode SelectAllExceptTestRuleTypes = (RuleTypeSelectionMode.ActiveCoreDefinedRuleTypes | RuleTypeSelectionMode.ActiveUserDefinedRuleTypes |
         RuleTypeSelectionMode.NonActiveCoreDefinedRuleTypes | RuleTypeSelectionMode.NonActiveUserDefinedRuleTypes | RuleTypeSelectionMode.UndefinedRuleType);

        /// <summary>
        /// all of the active and non-active user-defined/core-defined rule-types (except for Undefined and 'Test' rule-type) 
        /// </summary>
        public const RuleTypeSelectionMode SelectAllExceptTestAndUndefinedRuleTypes = (RuleTypeSelectionMode.ActiveCoreDefinedRuleTypes | RuleTypeSelectionMode.ActiveUserDefinedRuleTypes |
         RuleTypeSelectionMode.NonActiveCoreDefinedRuleTypes | RuleTypeSelectionMode.NonActiveUserDefinedRuleTypes);

        /// <summary>
        /// All of the rules
        /// </summary>
        public const RuleTypeSelectionMode SelectAllRuleTypes = (RuleTypeSelectionMode.ActiveCoreDefinedRuleTypes | RuleTypeSelectionMode.ActiveUserDefinedRuleTypes |
         RuleTypeSelectionMode.NonActiveCoreDefinedRuleTypes | RuleTypeSelectionMode.NonActiveUserDefinedRuleTypes | RuleTypeSelectionMode.UndefinedRuleType | RuleTypeSelectionMode.TestRuleType);
    }
}
