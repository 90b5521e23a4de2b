/*
 * One tool assembly from rule evaluation: its product group and assembly type, its tool items, and
 * one ranking record covering the whole assembly.
 */
using MiviNor.Enumerations.Pub;
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.RuleEngine
{
    public interface IRuleEvaluationResultToolAssembly
    {
        ProductGroup ResultProductGroup { get; set; }
        ToolAssemblyType TypeOfToolAssembly { get; set; }

        List<IRuleEvaluationResultToolItem> ResultToolItems { get; set; }
        IRankingResultRecord ResultRankingInformation { get; set; }
    }
}
