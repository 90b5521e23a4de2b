/*
 * Adds no members to IRuleEvaluationResultToolItem; it is only a distinct type.
 */
namespace MiviNor.DataContractsInterface.RuleEngine
{
    public interface IRuleEvaluationResultAdaptiveItem : IRuleEvaluationResultToolItem
    {
    }
}
