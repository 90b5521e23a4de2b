/*
 * Describes one tool-selector operation by name and description, with its owning sequence id,
 * creation order, rule type and optional ranking algorithm type. Only name and description are set
 * by the constructor; the rest keep their defaults until assigned.
 */
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Rul;

namespace MiviNor.Data
{
    public class ToolSelectorOperationExt : IToolSelectorOperation
    {
        public long ObjectId { get; set; }
        public long OwnerSeqId { get; set; }
        public string OperationName { get; set; }
        public string OperationDescription { get; set; }
        public int OrderOfCreation { get; set; }
        public RuleType RuleType { get; set; }
        public short? OperationRankingAlgorithmType { get; set; }

        public ToolSelectorOperationExt(string operationName, string operationDescription )
        {
            OperationName = operationName;
            OperationDescription = operationDescription;
        }
    }
}
