using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Interface;
using System.Collections.Generic;

namespace MiviNor.Data
{
    public class StandardRuleEvaluationResultInfo : IStandardRuleEvaluationResultInfo
    {
        /// <summary>
        /// Gets errors occurring during evaluation
        /// </summary>
        public List<IRuleEvaluationErrorGroup> EvaluationErrorGroups { get; private set; }

        /// <summary>
        /// Gets a list of output data after rule evaluation
        /// </summary>
        public IList<IRuleEvaluationResultToolAssemblyExt> PreToolAssemblies { get; private set; }

        

        /// <summary>
        /// Both lists are stored as given, without copying. Null is kept, and later changes to the
        /// lists by the caller are seen here.
        /// </summary>
        public StandardRuleEvaluationResultInfo(IList<IRuleEvaluationResultToolAssemblyExt> assemblies, List<IRuleEvaluationErrorGroup> evaluationErrorGroups)
        {
            PreToolAssemblies = assemblies;
            EvaluationErrorGroups = evaluationErrorGroups;
        }
    }
}
