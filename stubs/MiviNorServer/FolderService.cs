// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// Folder.svc — the folders of the signed-in user's job list (create, rename or collapse, move into, delete), kept in ServerState.
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.Core;
using MiviNor.DataContracts;
using MiviNor.DataContracts.FolderOrganization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Shop;

namespace MiviNorServer
{
    public static class FolderService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            router.Add("Folder", "CreateFolder", call => JobService.Locked(state, call, user =>
            {
                if (call.Arg(ArgumentNames.FolderLocationType) != FolderLocationType.JobManagement.ToString())
                    throw ServiceFault.Argument(ArgumentNames.FolderLocationType, "Only folders of the job list are kept here.");
                var folder = new FolderInfo
                {
                    FolderId = (int)state.NextId(),
                    Name = call.Arg(ArgumentNames.FolderName),
                    ParentFolderId = (int)call.Long(ArgumentNames.ParentFolderId),
                    CreatedBy = user.Info.EmailAddress,
                    DateCreated = DateTime.UtcNow,
                    ModifiedBy = user.Info.EmailAddress,
                    DateModified = DateTime.UtcNow
                };
                user.JobFolders.Add(folder);
                return ServerState.Copy(folder);
            }));
            router.Add("Folder", "UpdateFolder", call => JobService.Locked(state, call, user =>
            {
                var folder = user.JobFolders.FirstOrDefault(f => f.FolderId == call.Long(ArgumentNames.FolderId));
                if (folder == null)
                    return new UpdateFolderResult { FolderOperationResult = FolderOperationResult.FolderNotFound };
                folder.Name = call.Arg(ArgumentNames.FolderName) ?? folder.Name;
                folder.IsCollapsed = call.Bool(ArgumentNames.IsCollapsed);
                folder.ModifiedBy = user.Info.EmailAddress;
                folder.DateModified = DateTime.UtcNow;
                return new UpdateFolderResult { FolderOperationResult = FolderOperationResult.Success, FolderInfo = ServerState.Copy(folder) };
            }));
            router.Add("Folder", "DeleteFolder", call => JobService.Locked(state, call, user => DeleteFolder(state, user, (int)call.Long(ArgumentNames.FolderId))));
            router.Add("Folder", "DeleteJobsAndFolders", call => JobService.Locked(state, call, user => new DeleteJobsAndFoldersResult
            {
                Jobs = call.Longs(ArgumentNames.JobIds).Select(id => (ICollaborationServiceResult)JobService.DeleteJob(state, user, id)).ToList(),
                Folders = call.Longs(ArgumentNames.FolderIds).Select(id => (IDeleteFolderResult)DeleteFolder(state, user, (int)id)).ToList()
            }));
            router.Add("Folder", "MoveSiblingJobsAndFoldersToFolder", call => JobService.Locked(state, call, user =>
            {
                int to = (int)call.Long(ArgumentNames.ToFolderId);
                var jobIds = call.Longs(ArgumentNames.JobIds);
                var folderIds = call.Longs(ArgumentNames.FolderIds);
                // A folder cannot go into itself or into one of its own subfolders.
                if (folderIds.Any(id => id == to || Inside(user, to, (int)id)))
                    return false;
                state.Jobs.Where(j => j.Owner == user && jobIds.Contains(j.Info.Id)).ToList().ForEach(j => j.Info.ParentFolderId = to);
                user.JobFolders.Where(f => folderIds.Contains(f.FolderId)).ToList().ForEach(f => f.ParentFolderId = to);
                return true;
            }));
            router.Add("Job", "ExpandCollapseAllFolders", call => JobService.Locked(state, call, user =>
            {
                user.JobFolders.ForEach(f => f.IsCollapsed = call.Bool(ArgumentNames.IsCollapsed));
                return true;
            }));
        }

        /// <summary>Whether the folder is below the given one.</summary>
        private static bool Inside(UserAccount user, int folderId, int aboveId)
        {
            var folder = user.JobFolders.FirstOrDefault(f => f.FolderId == folderId);
            return folder != null && (folder.ParentFolderId == aboveId || Inside(user, folder.ParentFolderId, aboveId));
        }

        /// <summary>Removes the folder with the jobs and folders in it.</summary>
        private static DeleteFolderResult DeleteFolder(ServerState state, UserAccount user, int folderId)
        {
            var result = new DeleteFolderResult { FolderId = folderId, FailedForJobs = new List<ICollaborationServiceResult>(), FailedForTools = new List<ICollaborationServiceResult>() };
            if (user.JobFolders.RemoveAll(f => f.FolderId == folderId) == 0)
            {
                result.FolderOperationResult = FolderOperationResult.FolderNotFound;
                return result;
            }
            foreach (var job in state.Jobs.Where(j => j.Owner == user && j.Info.ParentFolderId == folderId).ToList())
                JobService.DeleteJob(state, user, job.Info.Id);
            foreach (var folder in user.JobFolders.Where(f => f.ParentFolderId == folderId).ToList())
                DeleteFolder(state, user, folder.FolderId);
            result.FolderOperationResult = FolderOperationResult.Success;
            return result;
        }
    }
}
