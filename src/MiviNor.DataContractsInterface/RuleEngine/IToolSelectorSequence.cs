using System.Collections.Generic;
using System.Linq;
using MiviNor.Enumerations.Rul;

namespace MiviNor.DataContractsInterface.RuleEngine
{
    /// <summary>
    /// Sequence within a rule; OwnerRuleId points to the owning rule.
    /// </summary>
    public interface IToolSelectorSequence : IDatabaseObject
    {
        /// <summary>
        /// Rule owner id
        /// </summary>
        long OwnerRuleId { get; set; }

        /// <summary>
        /// Sequence name
        /// </summary>
        string SequenceName { get; set; }

        /// <summary>
        /// Sequence description
        /// </summary>
        string SequenceDescription { get; set; }

        /// <summary>
        /// Order of creation
        /// </summary>
        int OrderOfCreation { get; set; }

        /// <summary>
        /// Sequence Grouping Information (If not null, this object represents one sequence from a group of sequences that should be considered as a "unit.")
        /// </summary>
        KeyValuePair<int, string> SequenceGroupInfo { get; set; }

        /// <summary>
        /// Rule type
        /// </summary>
        RuleType RuleType { get; set; }

        /// <summary>
        /// Sequence Image
        /// </summary>
        int? SequenceImage { get; set; }
    }
}
