/*
 * One rule evaluation failure: the ranking property involved, a feed and speed calculation result
 * code and a rule engine error code.
 */
using MiviNor.Enumerations.Feature;
using MiviNor.DataContractsInterface.FeedAndSpeed;

namespace MiviNor.DataContractsInterface.RuleEngine
{
    public interface IRuleEvaluationError
    {
        RankingProperty RankingProperty { get; set; }
        CalculationResults FeedSpeedCaluationErrorCode { get; set; }
        RuleEvaluationErrorCode RuleEvaluationErrorCode { get; set; }
    }
}
