using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts.RuleEngine
{
    /// <summary>
    /// Stores evaluation data of each tool assembly
    /// </summary>
    [DataContract (Namespace = "MiviNor.DataContracts.RuleEngine")]
    [KnownType(typeof(RuleEvaluationResultToolItem))]
    [KnownType(typeof(RuleEvaluationResultCutter))]
    [KnownType(typeof(RuleEvaluationResultAdaptiveItem))]
    [KnownType(typeof(RuleEvaluationResultInsert))]
    [KnownType(typeof(RankingResultRecord))]
    public class RuleEvaluationResultToolAssembly : IRuleEvaluationResultToolAssembly
    {
        /// <value type="productgroup">Product Group of assebmly for which rule evaluation was completed</value> 
        [DataMember] public ProductGroup ResultProductGroup { get; set; }
        /// <value type="toolassemblytype">Tool Assembly Type for which rule evaluation was completed</value> 
        [DataMember] public ToolAssemblyType TypeOfToolAssembly { get; set; }
        /// <value type="ruleevaluationresulttoolItem list">Tool Items</value> 
        [DataMember] public List<IRuleEvaluationResultToolItem> ResultToolItems { get; set; }
        /// <value type="rankingresultrecord">Additional info used for per-rule custom ranking of tool assemblies</value> 
        [DataMember] public IRankingResultRecord ResultRankingInformation { get; set; }
    }
}
