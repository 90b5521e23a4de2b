/*
 * Base for the rule, sequence, operation and constraint visitables. Their constructors fill these
 * protected fields, and VisitRuleComponent then reads them to call back into the visitor.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.Common.RuleEngine
{
    public abstract class RuleComponentVisitable
    {
        protected long _ruleComponentId; 
        protected RuleComponentTypes _ruleCompType;

        protected IRuleComponentVisitor _ruleCompVisitor;
        
        protected IRuleComponentDataAccess _dataIDbAccess;

        protected bool _visitComponentFirst;

        protected object _visitParameter;

        public abstract void VisitRuleComponent();
    }
}
