/*
 * Same shape as the jobs variant, but carrying collaboration results for tools instead of jobs.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    public interface IDeleteToolsAndFoldersResult
    {
        List<IDeleteFolderResult> Folders { get; }
        List<ICollaborationServiceResult> Tools { get; }
    }
}
