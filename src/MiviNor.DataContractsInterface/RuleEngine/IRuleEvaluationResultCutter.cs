/*
 * A result tool item that also records which assembly item group the cutter belongs to.
 */
using MiviNor.Enumerations.Pub;

namespace MiviNor.DataContractsInterface.RuleEngine
{
    public interface IRuleEvaluationResultCutter: IRuleEvaluationResultToolItem
    {
        AssemblyItemGroup AssemblyItemGroupOfCutter { get; set; }
    }
}
