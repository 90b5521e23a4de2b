using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Feature;

namespace MiviNor.DataContracts.RuleEngine
{ 
    /// <inheritdoc />
    [DataContract (Namespace = "MiviNor.DataContracts.RuleEngine")]
    public class RuleEvaluationError : IRuleEvaluationError
    {
        /// <summary>
        /// Unlike its neighbours, this member has no doc comment; it is still serialized, like the
        /// two error-code members.
        /// </summary>
        [DataMember] public RankingProperty RankingProperty { get; set; }
        /// <value type="calculationresults">Calculation results If error was setted in the per-rule evaluation level</value> 
        [DataMember] public CalculationResults FeedSpeedCaluationErrorCode { get; set; }
        /// <value type="ruleevaluationerrorcode">Rule evaluation error code If error was set in overall rule evaluation level</value> 
        [DataMember] public RuleEvaluationErrorCode RuleEvaluationErrorCode { get; set; }
    }
}
