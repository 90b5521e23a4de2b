/*
 * Bundles per-folder delete results with collaboration results for jobs.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    public interface IDeleteJobsAndFoldersResult
    {
        List<IDeleteFolderResult> Folders { get; }
        List<ICollaborationServiceResult> Jobs { get; }
    }
}
