/*
 * Collects rule evaluation errors under the product group and tool assembly type they were raised
 * for.
 */
using MiviNor.Enumerations.Pub;
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.RuleEngine
{
    public interface IRuleEvaluationErrorGroup
    {
        ProductGroup ProductGroup { get; set; }
        ToolAssemblyType TypeOfToolAssembly { get; set; }
        List<IRuleEvaluationError> EvaluationErrors { get; set; }
    }
}
