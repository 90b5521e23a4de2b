/*
 * Tool item result for a cutter, adding the assembly item group that the cutter belongs to.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts.RuleEngine
{
    [DataContract(Namespace = "MiviNor.DataContracts.RuleEngine")]
    public class RuleEvaluationResultCutter : RuleEvaluationResultToolItem, IRuleEvaluationResultCutter
    {
        [DataMember]
        public AssemblyItemGroup AssemblyItemGroupOfCutter { get; set; }
    }
}
