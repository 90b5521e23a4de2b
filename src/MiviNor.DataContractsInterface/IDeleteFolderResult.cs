/*
 * Result of deleting one folder: its id, the folder outcome, and collaboration results for the
 * jobs and tools that failed.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContractsInterface
{
    public interface IDeleteFolderResult
    {
        int FolderId { get; }
        FolderOperationResult FolderOperationResult { get; }
        System.Collections.Generic.List<ICollaborationServiceResult> FailedForJobs { get; }
        System.Collections.Generic.List<ICollaborationServiceResult> FailedForTools { get; }
    }
}
