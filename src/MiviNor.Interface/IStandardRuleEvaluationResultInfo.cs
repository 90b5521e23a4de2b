using System.Collections.Generic;
using MiviNor.DataContractsInterface.RuleEngine;

namespace MiviNor.Interface
{
    /// <summary>
    /// Result of a standard rule evaluation: the proposed tool assemblies and the errors met.
    /// </summary>
    public interface IStandardRuleEvaluationResultInfo
    {
        List<IRuleEvaluationErrorGroup> EvaluationErrorGroups { get; }
        IList<IRuleEvaluationResultToolAssemblyExt> PreToolAssemblies { get; }
    }
}
