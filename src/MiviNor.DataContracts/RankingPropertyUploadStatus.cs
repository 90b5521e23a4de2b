/*
 * Collects the outcome of one upload transaction: its id, per-sheet details, log lines and an
 * optional error message. Callers add to Details and Log through read-only properties that return
 * the backing lists themselves. Only the private list fields are serialized, not the properties.
 */
using MiviNor.DataContractsInterface;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [KnownType(typeof(RankingPropertyUploadDetails))]
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class RankingPropertyUploadStatus : IRankingPropertyUploadStatus
    {
        [DataMember] public long TransactionId { get; private set; }

        public IList<IRankingPropertyUploadDetails> Details { get { return _details; } }

        [DataMember]
        private readonly List<IRankingPropertyUploadDetails> _details = new List<IRankingPropertyUploadDetails>();

        public IList<string> Log { get { return _log; } }

        [DataMember]
        private readonly List<string> _log = new List<string>();

        [DataMember] public string ErrorMessage { get; set; }

        public RankingPropertyUploadStatus(long transactionId) { TransactionId = transactionId; }

        /// <summary>
        /// Details are joined using each entry's ToString. A null, empty or whitespace ErrorMessage
        /// prints as "None".
        /// </summary>
        public override string ToString() { return $"Xact={TransactionId}, Details={string.Join(",", Details)}, Error={(string.IsNullOrWhiteSpace(ErrorMessage) ? "None" : ErrorMessage)}, Log={string.Join(",", Log)}"; }
    }
}
