/*
 * Type-only subclass of the tool item result for miscellaneous items; it adds no members.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.RuleEngine;

namespace MiviNor.DataContracts.RuleEngine
{
    [DataContract(Namespace = "MiviNor.DataContracts.RuleEngine")]
    public class RuleEvaluationResultMiscItem : RuleEvaluationResultToolItem, IRuleEvaluationResultMiscItem {}
}
