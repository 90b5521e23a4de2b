/*
 * Visits one operation and each of its geometric constraints, whose ids come from ListConstraints
 * with the data access object's SelectionMode. The _visitComponentFirst flag is passed unchanged
 * into every child and sets the order. When it is false, VisitOperation runs before the
 * constraints, which is pre-order. When it is true, VisitOperation runs after all of them, which
 * is post-order.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Common.RuleEngine
{
    public class OperationVisitable : RuleComponentVisitable
    {
        public OperationVisitable(int operationId, IRuleComponentVisitor visitor, IRuleComponentDataAccess dataIDbAccess, bool visitComponentFirst)
        {
           _ruleComponentId = operationId;
           _ruleCompType = MiviNor.Enumerations.Constants.RuleComponentTypes.Operation;
            
           _ruleCompVisitor = visitor;
           _dataIDbAccess = dataIDbAccess;

           _visitComponentFirst = visitComponentFirst;
        }

        public override void VisitRuleComponent()
        {
            if ( !_visitComponentFirst )
            {
                _ruleCompVisitor.VisitOperation(_ruleComponentId, _dataIDbAccess);
            }
            
            // A null list is handled like an empty one, so the operation itself is still reported
            // exactly once.
            IEnumerable<long> constraintIdList = _dataIDbAccess.ListConstraints(_ruleComponentId, RuleConstraintTypes.Geometry, _dataIDbAccess.SelectionMode);
            if (constraintIdList != null)
            {
                foreach (long constraintId in constraintIdList)
                {
                    // The long id is cast to int for the constructor, so ids must fit in an int to
                    // reach the visitor unchanged.
                    GeomConstraintVisitable constraintVisitable = new GeomConstraintVisitable((int)constraintId, _ruleCompVisitor, _dataIDbAccess, _visitComponentFirst);
                    constraintVisitable.VisitRuleComponent();
                }
            }

            if ( _visitComponentFirst )
            {
                _ruleCompVisitor.VisitOperation(_ruleComponentId, _dataIDbAccess);
            }
        }
    }
}
