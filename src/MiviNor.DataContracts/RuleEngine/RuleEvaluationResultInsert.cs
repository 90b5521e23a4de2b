/*
 * Type-only subclass of the tool item result for inserts; it adds no members.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.RuleEngine;

namespace MiviNor.DataContracts.RuleEngine
{
    [DataContract(Namespace = "MiviNor.DataContracts.RuleEngine")]
    public class RuleEvaluationResultInsert : RuleEvaluationResultToolItem, IRuleEvaluationResultInsert {}
}
