using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    /// <summary>
    ///     Known information about the success of uploading a ranking xls or ranking precedence file
    /// </summary>
    public interface IRankingPropertyUploadStatus
    {
        /// <summary>
        ///     Get the transaction id of the most recent database action. This can be used
        ///     with a proc sp_meta_mgr_log_transaction_by_id_sel @prm_transaction_id to recover
        ///     any items that failed to upload.
        /// </summary>
        long TransactionId { get; }

        /// <summary>
        ///     Gets the upload details for each of the sheets found in the tombstone data.
        ///
        ///     Note: this array may have zero items if the tombstone data was corrupted.
        /// </summary>
        IList<IRankingPropertyUploadDetails> Details { get; }

        /// <summary>
        ///     Gets the log of temporary warnings and problems that could have occured during upload.
        /// </summary>
        IList<string> Log { get; }

        /// <summary>
        ///     An error message if an an error occured during upload.
        /// </summary>
        string ErrorMessage { get; }
    }

    /// <summary>
    ///     Details about a single sheet of the file uploaded to the meta manager uploader service.
    /// </summary>
    public interface IRankingPropertyUploadDetails
    {
        /// <summary>
        ///     The name of the excel sheet for which these numbers apply.
        /// </summary>
        string SheetName { get; }

        /// <summary>
        ///     Gets the total rows attempted to be imported, including ones with unparseable values.
        /// </summary>
        int TotalRows { get; }

        /// <summary>
        ///     Gets the total pairs of tool-product/range-property inserted/deleted in the uploaded file.
        /// </summary>
        int RowsNewOrUpdated { get; }
        /// <summary>
        /// Counts the tool-product/range-property pairs deleted by the upload.
        /// </summary>
        int RowsDeleted { get; }

        /// <summary>
        ///     Gets the total ranking rows that were unable to processed from this file. If this number
        ///     is positive then it might be possible to fix issues in the file and upload those same rows
        ///     for processing in a future upload attempt.
        /// </summary>
        int RowsNotProcessed { get; }
    }
}
