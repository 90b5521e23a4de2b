using MiviNor.Enumerations.Rul;

namespace MiviNor.DataContractsInterface.RuleEngine
{
    /// <summary>
    /// Operation inside a rule sequence; OwnerSeqId points to the owning sequence.
    /// </summary>
    public interface IToolSelectorOperation : IDatabaseObject
    {
        /// <summary>
        /// Sequence owner id
        /// </summary>
        long OwnerSeqId { get; set; }

        /// <summary>
        /// Operation name
        /// </summary>
        string OperationName { get; set; }

        /// <summary>
        /// Operation description
        /// </summary>
        string OperationDescription { get; set; }

        /// <summary>
        /// Order of creation
        /// </summary>
        int OrderOfCreation { get; set; }

        /// <summary>
        ///  Rule type
        /// </summary>
        RuleType RuleType { get; set; }

        /// <summary>
        /// Operation Ranking Algorithm Type
        /// </summary>
        short? OperationRankingAlgorithmType { get; set; }

    }
}
