/*
 * Carries the outcome of evaluating one precondition rule: the rule itself, the resulting tool
 * assemblies, the calculated parameters, a stop-clause abort flag and the error groups, all set
 * once in the constructor.
 */
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Interface;
using System;
using System.Collections.Generic;

namespace MiviNor.Data
{
    /// <summary> Represents the information inside building blocks of IRuleEvalutionResultPackage that has been used to validate
    /// an expectation. </summary>
    public class PreconditionRuleEvaluationInfo : IPreconditionRuleEvaluationInfo
    {
        public IToolSelectorRule PreconditionRule { get; private set; }

        public IList<IRuleEvaluationResultToolAssemblyExt> PreToolAssemblies { get; private set; }

        public bool AbortFromStopClause { get; private set; }

        public Dictionary<string, string> CalculatedFeatureParameters { get; private set; }

        public List<IRuleEvaluationErrorGroup> EvaluationErrorGroups { get; private set; }

        public PreconditionRuleEvaluationInfo(IToolSelectorRule preconditionRule,
                                              IList<IRuleEvaluationResultToolAssemblyExt> results,
                                              Dictionary<string, string> calculatedParams,
                                              bool abortFromStopClause,
                                              List<IRuleEvaluationErrorGroup> evaluationErrorGroups)
        {
            // Only the rule is checked; a null rule raises InvalidOperationException with the
            // parameter name as its message, while the results, parameters and error groups may be
            // null.
            if (preconditionRule is null)
                throw new InvalidOperationException(nameof(preconditionRule));

            this.PreconditionRule = preconditionRule;
            // The collections are kept by reference, not copied, so later changes the caller makes
            // to them show through these properties.
            this.PreToolAssemblies = results;
            this.CalculatedFeatureParameters = calculatedParams;
            this.AbortFromStopClause = abortFromStopClause;
            this.EvaluationErrorGroups = evaluationErrorGroups;
        }
    }
}
