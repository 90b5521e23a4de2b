using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.RuleEngine;

namespace MiviNor.DataContracts.RuleEngine
{
    /// <summary>
    /// Adds no members; its own contract type, listed as a known type on the tool assembly, lets a
    /// receiver tell adaptive items from other tool items.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.RuleEngine")]
    public partial class RuleEvaluationResultAdaptiveItem : RuleEvaluationResultToolItem, IRuleEvaluationResultAdaptiveItem
    {
    }
}
