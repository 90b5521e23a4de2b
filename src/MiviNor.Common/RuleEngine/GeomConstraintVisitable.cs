/*
 * Leaf of the rule traversal: visiting a geometric constraint makes exactly one VisitConstraint
 * call with its id and the data access object and descends no further, so the stored visit-first
 * flag has no effect here.
 */
namespace MiviNor.Common.RuleEngine
{
    public class GeomConstraintVisitable : RuleComponentVisitable
    {
        public GeomConstraintVisitable(int constraintId, IRuleComponentVisitor visitor, IRuleComponentDataAccess dataIDbAccess, bool visitComponentFirst)
        {
           _ruleComponentId = constraintId;
           _ruleCompType = MiviNor.Enumerations.Constants.RuleComponentTypes.GeometricConstraint;
            
           _ruleCompVisitor = visitor;
           _dataIDbAccess = dataIDbAccess;

           _visitComponentFirst = visitComponentFirst;
        }

        public override void VisitRuleComponent()
        {
            _ruleCompVisitor.VisitConstraint(_ruleComponentId, _dataIDbAccess);
        }
    }
}
