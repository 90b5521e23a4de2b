/*
 * Reports a ranking-property upload. RankingPropertyUploadDetails holds the row counts for one
 * sheet. RankingPropertyUploadStatus gathers those details under one transaction id, with a text
 * log and an optional error message. Its Details and Log lists start empty and are filled through
 * the returned IList references.
 */
#region

using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

#endregion

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = Ns.MiviNorDataContracts)]
    public class RankingPropertyUploadDetails : IRankingPropertyUploadDetails
    {
        public RankingPropertyUploadDetails(string sheetName, int totalRows, int rowsNewOrUpdated, int rowsDeleted, int rowsNotProcessed )
        {
            SheetName = sheetName;
            TotalRows = totalRows;
            RowsNewOrUpdated = rowsNewOrUpdated;
            RowsDeleted = rowsDeleted;
            RowsNotProcessed = rowsNotProcessed;
        }

        #region Properties

        [DataMember]
        public string SheetName { get; private set; }
        [DataMember]
        public int TotalRows { get; private set; }
        [DataMember]
        public int RowsNewOrUpdated { get; private set; }
        [DataMember]
        public int RowsDeleted { get; private set; }
        [DataMember]
        public int RowsNotProcessed { get; private set; }

        #endregion

        /// <summary>
        /// Sheet "Inserts" with 120 rows, 100 new or updated, 15 deleted and 5 not processed gives
        /// Inserts: Total=120, New/Mod=100, Del=15, Err=5; the counts are shown as given and are
        /// not checked against each other.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}: Total={1}, New/Mod={2}, Del={3}, Err={4}", SheetName, TotalRows, RowsNewOrUpdated, RowsDeleted, RowsNotProcessed);
        }
    }

    [DataContract(Namespace = Ns.MiviNorDataContracts)]
    [KnownType(typeof(RankingPropertyUploadDetails))]
    public class RankingPropertyUploadStatus : IRankingPropertyUploadStatus
    {
        #region Construction and Destruction

        public RankingPropertyUploadStatus( long transactionId)
        {
            TransactionId = transactionId;
        }

        #endregion

        #region Properties

        [DataMember]
        public long TransactionId { get; private set; }

        /// <summary>
        /// This private readonly field is what gets serialized; Details hands out the same list, so
        /// items added through it are included.
        /// </summary>
        [DataMember]
        readonly List<IRankingPropertyUploadDetails> _details = new List<IRankingPropertyUploadDetails>();

        public IList<IRankingPropertyUploadDetails> Details
        {
            get { return _details; }
        }

        [DataMember]
        readonly List<string> _log = new List<string>();

        public IList<string> Log
        {
            get { return _log; }
        }

        [DataMember]
        public string ErrorMessage { get; set; }

        #endregion

        /// <summary>
        /// Each detail is formatted by its own ToString, a blank or whitespace ErrorMessage prints
        /// as None, and empty lists print as nothing, e.g. Xact=5, Details=, Error=None, Log=.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Xact={0}, Details={1}, Error={2}, Log={3}", TransactionId, string.Join(",", Details), string.IsNullOrWhiteSpace(ErrorMessage) ? "None" : ErrorMessage, string.Join(",", Log));
        }
    }
}
