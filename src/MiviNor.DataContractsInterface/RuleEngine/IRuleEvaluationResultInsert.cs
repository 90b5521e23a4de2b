/*
 * Empty subtype of IRuleEvaluationResultToolItem; it declares nothing new.
 */
namespace MiviNor.DataContractsInterface.RuleEngine
{
    public interface IRuleEvaluationResultInsert : IRuleEvaluationResultToolItem
    {
    }
}
