/*
 * Groups rule-evaluation error groups with the list of PreToolAssemblies, each an extended result
 * tool assembly.
 */
using System.Collections.Generic;

namespace MiviNor.Interface
{
    public interface IRuleEvaluationResultInformation
    {
        List<MiviNor.DataContractsInterface.RuleEngine.IRuleEvaluationErrorGroup> EvaluationErrorGroups { get; }

        IList<IRuleEvaluationResultToolAssemblyExt> PreToolAssemblies { get; }
    }
}
