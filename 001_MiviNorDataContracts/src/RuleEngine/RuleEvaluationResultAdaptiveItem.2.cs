using MiviNor.DataContractsInterface.RuleEngine;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.RuleEngine
{
    /// <inheritdoc />
    [DataContract (Namespace = "MiviNor.DataContracts.RuleEngine")]
    public class RuleEvaluationResultAdaptiveItem : RuleEvaluationResultToolItem, IRuleEvaluationResultAdaptiveItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RuleEvaluationResultAdaptiveItem"/> class.
        /// </summary>
        public RuleEvaluationResultAdaptiveItem()
        {
        }
    }
}
