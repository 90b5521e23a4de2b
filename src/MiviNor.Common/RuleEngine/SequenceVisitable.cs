/*
 * Middle level of the traversal. A sequence lists its operation ids through ListOperations with
 * the shared SelectionMode and runs a complete OperationVisitable visit for each one. Each
 * operation visit includes that operation's constraints. With the flag true, every operation and
 * constraint under the sequence is reported before VisitSequence. With the flag false, the
 * sequence is reported first.
 */
using System.Collections.Generic;

namespace MiviNor.Common.RuleEngine
{
    public class SequenceVisitable : RuleComponentVisitable
    {
        public SequenceVisitable(int sequenceId, IRuleComponentVisitor visitor, IRuleComponentDataAccess dataIDbAccess, bool visitComponentFirst)
        {
           _ruleComponentId = sequenceId;
           _ruleCompType = MiviNor.Enumerations.Constants.RuleComponentTypes.Sequence;
            
           _ruleCompVisitor = visitor;
           _dataIDbAccess = dataIDbAccess;

           _visitComponentFirst = visitComponentFirst;
        }

        public override void VisitRuleComponent()
        {
            if ( !_visitComponentFirst )
            {
                _ruleCompVisitor.VisitSequence(_ruleComponentId, _dataIDbAccess);
            }
            
            // A null list counts as empty, so only the sequence itself is reported.
            IEnumerable<long> operationIdList = _dataIDbAccess.ListOperations(_ruleComponentId, _dataIDbAccess.SelectionMode);
            if (operationIdList != null)
            {
                foreach (long operationId in operationIdList)
                {
                    // The long id is narrowed to int for the constructor, so ids must stay within
                    // int range.
                    OperationVisitable operationVisitable = new OperationVisitable((int)operationId, _ruleCompVisitor, _dataIDbAccess, _visitComponentFirst);
                    operationVisitable.VisitRuleComponent();
                }
            }

            if ( _visitComponentFirst )
            {
                _ruleCompVisitor.VisitSequence(_ruleComponentId, _dataIDbAccess);
            }
        }
    }
}
