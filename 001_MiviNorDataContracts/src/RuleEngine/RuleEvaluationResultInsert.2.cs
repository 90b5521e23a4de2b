using MiviNor.DataContractsInterface.RuleEngine;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.RuleEngine
{
    /// <inheritdoc />
    [DataContract (Namespace = "MiviNor.DataContracts.RuleEngine")]
    public class RuleEvaluationResultInsert: RuleEvaluationResultToolItem, IRuleEvaluationResultInsert
    {
    }
}
