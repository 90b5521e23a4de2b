/*
 * One result tool assembly, with its product group, assembly type, tool items and ranking
 * information.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContracts.RuleEngine
{
    [DataContract(Namespace = "MiviNor.DataContracts.RuleEngine")]
    [KnownType(typeof(RuleEvaluationResultToolItem))]
    [KnownType(typeof(RuleEvaluationResultCutter))]
    [KnownType(typeof(RuleEvaluationResultAdaptiveItem))]
    [KnownType(typeof(RuleEvaluationResultInsert))]
    [KnownType(typeof(RuleEvaluationResultMiscItem))]
    [KnownType(typeof(RankingResultRecord))]
    public class RuleEvaluationResultToolAssembly : IRuleEvaluationResultToolAssembly
    {
        [DataMember]
        public ProductGroup ResultProductGroup { get; set; }
        
        [DataMember]
        public ToolAssemblyType TypeOfToolAssembly { get; set; }
        
        /// <summary>
        /// Elements may be the base tool item or its cutter, adaptive, insert or misc subclass, and
        /// all of these are listed as known types so the concrete type survives a round trip.
        /// </summary>
        [DataMember]
        public List<IRuleEvaluationResultToolItem> ResultToolItems { get; set; }

        /// <summary>
        /// Typed by interface and resolved as RankingResultRecord through the known type on this
        /// class.
        /// </summary>
        [DataMember]
        public IRankingResultRecord ResultRankingInformation { get; set; }
    }
}
