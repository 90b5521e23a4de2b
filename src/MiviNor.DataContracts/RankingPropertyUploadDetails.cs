/*
 * Result of uploading one sheet: its name, the total row count, and the counts of new or updated,
 * deleted and unprocessed rows. The values are set once through the constructor, since the setters
 * are private, and ToString formats them.
 */
using MiviNor.DataContractsInterface;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class RankingPropertyUploadDetails : IRankingPropertyUploadDetails
    {
        [DataMember] public string SheetName { get; private set; }

        [DataMember] public int TotalRows { get; private set; }

        [DataMember] public int RowsNewOrUpdated { get; private set; }

        [DataMember] public int RowsDeleted { get; private set; }

        [DataMember] public int RowsNotProcessed { get; private set; }

        public RankingPropertyUploadDetails(string sheetName, int totalRows, int rowsNewOrUpdated, int rowsDeleted, int rowsNotProcessed)
        {
            SheetName = sheetName;
            TotalRows = totalRows;
            RowsNewOrUpdated = rowsNewOrUpdated;
            RowsDeleted = rowsDeleted;
            RowsNotProcessed = rowsNotProcessed;
        }

        /// <summary>
        /// Example: sheet "A" with 10, 7, 2 and 1 yields "A: Total=10, New/Mod=7, Del=2, Err=1".
        /// Nothing checks that the counts add up to the total.
        /// </summary>
        public override string ToString() { return $"{SheetName}: Total={TotalRows}, New/Mod={RowsNewOrUpdated}, Del={RowsDeleted}, Err={RowsNotProcessed}"; }
    }
}
