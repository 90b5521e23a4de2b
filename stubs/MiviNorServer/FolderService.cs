// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// Folder.svc — the folders of the signed-in user's job list (create, rename or collapse, move into, delete) and of the
// user's tool libraries (create, rename or collapse, move tools into), kept in ServerState.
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
                if (!Enum.TryParse<FolderLocationType>(call.Arg(ArgumentNames.FolderLocationType), out var location) || location == FolderLocationType.Undefined)
                    throw ServiceFault.Argument(ArgumentNames.FolderLocationType, "A folder is kept in the job list or in a tool library.");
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
                Folders(user, location).Add(folder);
                return ServerState.Copy(folder);
            }));
            router.Add("Folder", "UpdateFolder", call => JobService.Locked(state, call, user =>
            {
                var folder = user.JobFolders.Concat(user.LibraryFolders.Values.SelectMany(f => f)).FirstOrDefault(f => f.FolderId == call.Long(ArgumentNames.FolderId));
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
                if (folderIds.Any(id => id == to || Inside(user.JobFolders, to, (int)id)))
                    return false;
                state.Jobs.Where(j => j.Owner == user && jobIds.Contains(j.Info.Id)).ToList().ForEach(j => j.Info.ParentFolderId = to);
                user.JobFolders.Where(f => folderIds.Contains(f.FolderId)).ToList().ForEach(f => f.ParentFolderId = to);
                return true;
            }));
            // Rows of My tools (or My workholdings) moved into one of the library's folders, or to its top (folder 0).
            router.Add("Folder", "MoveSiblingToolsAndFoldersToFolder", call => JobService.Locked(state, call, user =>
            {
                int to = (int)call.Long(ArgumentNames.ToFolderId);
                var toolIds = call.Longs(ArgumentNames.ToolAssemblyIds);
                var folderIds = call.Longs(ArgumentNames.FolderIds);
                var folders = user.LibraryFolders.Values.FirstOrDefault(l => l.Any(f => f.FolderId == to || folderIds.Contains(f.FolderId)));
                if ((folders == null && (to != 0 || folderIds.Count > 0)) || folderIds.Any(id => id == to || Inside(folders, to, (int)id)))
                    return false;
                state.ToolAssemblies.Where(a => a.Owner == user && a.Library != null && toolIds.Contains(a.Info.Id)).ToList().ForEach(a => a.Info.ParentFolderId = to);
                folders?.Where(f => folderIds.Contains(f.FolderId)).ToList().ForEach(f => f.ParentFolderId = to);
                return true;
            }));
            router.Add("Job", "ExpandCollapseAllFolders", call => JobService.Locked(state, call, user =>
            {
                user.JobFolders.ForEach(f => f.IsCollapsed = call.Bool(ArgumentNames.IsCollapsed));
                return true;
            }));
        }

        /// <summary>The user's folders of the job list, or of the library the location names.</summary>
        public static List<FolderInfo> Folders(UserAccount user, FolderLocationType location)
        {
            if (location == FolderLocationType.JobManagement)
                return user.JobFolders;
            if (!user.LibraryFolders.TryGetValue(location, out var folders))
                user.LibraryFolders[location] = folders = new List<FolderInfo>();
            return folders;
        }

        /// <summary>Whether the folder is below the given one.</summary>
        private static bool Inside(List<FolderInfo> folders, int folderId, int aboveId)
        {
            var folder = folders.FirstOrDefault(f => f.FolderId == folderId);
            return folder != null && (folder.ParentFolderId == aboveId || Inside(folders, folder.ParentFolderId, aboveId));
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
