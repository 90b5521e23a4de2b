/*
 * Declares no members beyond those IRuleEvaluationResultToolItem already requires.
 */
namespace MiviNor.DataContractsInterface.RuleEngine
{
    public interface IRuleEvaluationResultMiscItem : IRuleEvaluationResultToolItem
    {
    }
}
