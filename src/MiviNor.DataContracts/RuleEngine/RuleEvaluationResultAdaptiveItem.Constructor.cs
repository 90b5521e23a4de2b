using MiviNor.DataContractsInterface.RuleEngine;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.RuleEngine
{
    public partial class RuleEvaluationResultAdaptiveItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RuleEvaluationResultAdaptiveItem"/> class.
        /// </summary>
        public RuleEvaluationResultAdaptiveItem()
        {
        }
    }
}
