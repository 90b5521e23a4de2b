/*
 * Walks a stored rule tree from a rule to its sequences, then to their operations, then to the
 * operations' geometry constraints, calling the visitor method that matches each node. Each node's
 * VisitRuleComponent asks the data access object for its child ids and builds a visitable for each
 * child. Each child gets the same visitor, data access object and ordering flag, and the walk
 * recurses into it. The flag picks the order. When it is false, a node is visited before its
 * children. When it is true, the node is visited after all of them. Constraints have no children
 * and ignore the flag.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.Common.RuleEngineCommonInfrastructure
{
    #region RuleComponentVisitable

    /// <summary>
    /// Implementation of a visitable component in the visitor design pattern.
    /// </summary>
    public abstract class RuleComponentVisitable
    {
        /// <summary>
        /// Id of this node; it is passed to the visitor and used as the parent key when listing
        /// children.
        /// </summary>
        protected long _ruleComponentId;

        protected RuleComponentTypes _ruleCompType;

        protected IRuleComponentVisitor _ruleCompVisitor;

        /// <summary>
        /// Shared by every node of one walk; its SelectionMode filters the children listed at each
        /// level, so filtering is set by whoever configured this object.
        /// </summary>
        protected IRuleComponentDataAccess _dataIDbAccess;

        /// <summary>
        /// False calls the visitor on a node before its children; true calls it after all of them.
        /// A caller that needs children handled before their parent passes true.
        /// </summary>
        protected bool _visitComponentFirst;

        protected object _visitParameter;

        /// <summary>
        /// Calls the visit method in the visitor, which has an equal concrete rule
        /// component type.
        /// </summary>
        public abstract void VisitRuleComponent();
    }

    #endregion


    #region RuleVisitable

    public class RuleVisitable : RuleComponentVisitable
    {
        public RuleVisitable(long ruleId, IRuleComponentVisitor visitor, IRuleComponentDataAccess dataIDbAccess, bool visitComponentFirst)
        {
            _ruleComponentId = ruleId;
            _ruleCompType = RuleComponentTypes.Rule;
            _ruleCompVisitor = visitor;
            _dataIDbAccess = dataIDbAccess;
            _visitComponentFirst = visitComponentFirst;
        }

        public override void VisitRuleComponent()
        {
            if (_visitComponentFirst == false)
            {
                _ruleCompVisitor.VisitRule(_ruleComponentId, _dataIDbAccess);
            }

            // visit the children

            var IdList = _dataIDbAccess.ListSequences(_ruleComponentId, _dataIDbAccess.SelectionMode);

            // A null list means no children. The rule itself is still visited exactly once, by
            // whichever flag branch applies.
            if (IdList != null)
            {
                foreach (var seqid in IdList)
                {
                    // The same visitor, data access object and flag go to every child, so the
                    // whole subtree follows one order and one selection mode.
                    RuleComponentVisitable seqVisitor = new SequenceVisitable((int)seqid, _ruleCompVisitor, _dataIDbAccess, _visitComponentFirst);
                    seqVisitor.VisitRuleComponent();
                }
            }

            if (_visitComponentFirst)
            {
                // Example with rule R, sequence S, operation O and constraint C: a true flag
                // visits C, O, S, R, and a false flag visits R, S, O, C.
                _ruleCompVisitor.VisitRule(_ruleComponentId, _dataIDbAccess);
            }
        }
    } //RuleVisitable

    #endregion


    #region SequenceVisitable

    public class SequenceVisitable : RuleComponentVisitable
    {
        public SequenceVisitable(int sequenceId, IRuleComponentVisitor visitor, IRuleComponentDataAccess dataIDbAccess, bool visitComponentFirst)
        {
            _ruleComponentId = sequenceId;
            _ruleCompType = RuleComponentTypes.Sequence;
            _ruleCompVisitor = visitor;
            _dataIDbAccess = dataIDbAccess;
            _visitComponentFirst = visitComponentFirst;
        }

        public override void VisitRuleComponent()
        {
            if (_visitComponentFirst == false)
            {
                _ruleCompVisitor.VisitSequence(_ruleComponentId, _dataIDbAccess);
            }

            // Child operations come back in the order the data access returns them, and the
            // sequences are visited in that order.
            var IdList = _dataIDbAccess.ListOperations(_ruleComponentId, _dataIDbAccess.SelectionMode);

            if (IdList != null)
            {
                foreach (var opid in IdList)
                {
                    RuleComponentVisitable opVisitor = new OperationVisitable((int)opid, _ruleCompVisitor, _dataIDbAccess, _visitComponentFirst);
                    opVisitor.VisitRuleComponent();
                }
            }

            if (_visitComponentFirst)
            {
                _ruleCompVisitor.VisitSequence(_ruleComponentId, _dataIDbAccess);
            }
        }
    } //SequenceVisitable

    #endregion


    #region OperationVisitable

    public class OperationVisitable : RuleComponentVisitable
    {
        public OperationVisitable(int operationId, IRuleComponentVisitor visitor, IRuleComponentDataAccess dataIDbAccess, bool visitComponentFirst)
        {
            _ruleComponentId = operationId;
            _ruleCompType = RuleComponentTypes.Operation;
            _ruleCompVisitor = visitor;
            _dataIDbAccess = dataIDbAccess;
            _visitComponentFirst = visitComponentFirst;
        }

        public override void VisitRuleComponent()
        {
            if (_visitComponentFirst == false)
            {
                _ruleCompVisitor.VisitOperation(_ruleComponentId, _dataIDbAccess);
            }

            // Only constraints of the Geometry type are listed, so other constraint types under an
            // operation are never reached by this walk.
            var IdList = _dataIDbAccess.ListConstraints(_ruleComponentId, RuleConstraintTypes.Geometry, _dataIDbAccess.SelectionMode);

            if (IdList != null)
            {
                foreach (var coid in IdList)
                {
                    RuleComponentVisitable coVisitor = new GeomConstraintVisitable((int)coid, _ruleCompVisitor, _dataIDbAccess, _visitComponentFirst);
                    coVisitor.VisitRuleComponent();
                }
            }

            // With the flag true, every geometry constraint of this operation has already been
            // visited by the time the operation is.
            if (_visitComponentFirst)
            {
                _ruleCompVisitor.VisitOperation(_ruleComponentId, _dataIDbAccess);
            }
        }
    } //OperationVisitable

    #endregion


    #region GeomConstraintVisitable

    public class GeomConstraintVisitable : RuleComponentVisitable
    {
        public GeomConstraintVisitable(int constraintId, IRuleComponentVisitor visitor, IRuleComponentDataAccess dataIDbAccess, bool visitComponentFirst)
        {
            _ruleComponentId = constraintId;
            _ruleCompType = RuleComponentTypes.GeomConstraint;
            _ruleCompVisitor = visitor;
            _dataIDbAccess = dataIDbAccess;
            _visitComponentFirst = visitComponentFirst;
        }

        /// <summary>
        /// A leaf node, so the flag makes no difference here and the visitor is called once.
        /// </summary>
        public override void VisitRuleComponent()
        {
            // the geom constraint has no children
            _ruleCompVisitor.VisitConstraint(_ruleComponentId, _dataIDbAccess);
        }
    } //GeomConstraintVisitable

    #endregion


}
