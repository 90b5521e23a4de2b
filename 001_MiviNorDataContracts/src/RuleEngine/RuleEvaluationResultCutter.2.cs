using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts.RuleEngine
{
    /// <inheritdoc />
    [DataContract (Namespace = "MiviNor.DataContracts.RuleEngine")]
    public class RuleEvaluationResultCutter : RuleEvaluationResultToolItem, IRuleEvaluationResultCutter
    {
        /// <summary>
        /// Serialized alongside the inherited ObjectPropertyValues and ToolItemImageName members.
        /// </summary>
        [DataMember] public AssemblyItemGroup AssemblyItemGroupOfCutter {get;set;}
    }
}
