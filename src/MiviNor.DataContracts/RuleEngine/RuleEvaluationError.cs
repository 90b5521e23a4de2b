/*
 * One rule evaluation error, naming the ranking property involved, the feed and speed calculation
 * result code and the rule evaluation error code.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Feature;

namespace MiviNor.DataContracts.RuleEngine
{
    [DataContract(Namespace = "MiviNor.DataContracts.RuleEngine")]
    public class RuleEvaluationError : IRuleEvaluationError
    {
        [DataMember]
        public RankingProperty RankingProperty { get; set; }

        [DataMember]
        public CalculationResults FeedSpeedCaluationErrorCode { get; set; }
        
        [DataMember]
        public RuleEvaluationErrorCode RuleEvaluationErrorCode { get; set; }
    }
}
