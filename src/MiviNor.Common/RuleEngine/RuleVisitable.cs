/*
 * Top level of the traversal, which runs rule, then sequence, then operation, then constraint.
 * Visiting a rule lists its sequence ids and fully visits each sequence in list order, and each
 * sequence recurses further down. The same visitor, data access object and flag reach every level.
 * When the flag is false the rule is reported before anything beneath it. When it is true the rule
 * is reported last, after its whole subtree.
 */
using System.Collections.Generic;

namespace MiviNor.Common.RuleEngine
{
    public class RuleVisitable : RuleComponentVisitable
    {
        public RuleVisitable(long ruleId, IRuleComponentVisitor visitor, IRuleComponentDataAccess dataIDbAccess, bool visitComponentFirst)
        {
           _ruleComponentId = ruleId;
           _ruleCompType = MiviNor.Enumerations.Constants.RuleComponentTypes.Rule;
            
           _ruleCompVisitor = visitor;
           _dataIDbAccess = dataIDbAccess;

           _visitComponentFirst = visitComponentFirst;
        }

        public override void VisitRuleComponent()
        {
            if ( !_visitComponentFirst )
            {
                _ruleCompVisitor.VisitRule(_ruleComponentId, _dataIDbAccess);
            }

            // A null result is treated as no sequences, and the rule is still visited once.
            IEnumerable<long> sequenceIdList = _dataIDbAccess.ListSequences(_ruleComponentId, _dataIDbAccess.SelectionMode);
            if (sequenceIdList != null)
            {
                foreach (long sequenceId in sequenceIdList)
                {
                    // The long sequence id is narrowed to int here, so ids must stay within int
                    // range.
                    SequenceVisitable sequenceVisitable = new SequenceVisitable((int)sequenceId, _ruleCompVisitor, _dataIDbAccess, _visitComponentFirst);
                    sequenceVisitable.VisitRuleComponent();
                }
            }

            if ( _visitComponentFirst )
            {
                _ruleCompVisitor.VisitRule(_ruleComponentId, _dataIDbAccess);
            }
        }
    }
}
