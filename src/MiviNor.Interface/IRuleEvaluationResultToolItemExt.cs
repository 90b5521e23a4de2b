/*
 * Rule-evaluation tool info for a single item, adding its product subgroup.
 */
using MiviNor.Enumerations.Pub;

namespace MiviNor.Interface
{
    public interface IRuleEvaluationResultToolItemExt : IRuleEvalutionToolInfo
    {
        ProductSubGroup ProductSubGroup { get; }
    }
}
