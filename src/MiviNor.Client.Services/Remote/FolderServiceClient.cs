/*
 * Sends folder operations to the remote folder service as query-string requests. Each method
 * copies the current query context from the application settings, adds its own parameters, and
 * passes the string with an operation name and optional callback to WebAccessor.Get. The two
 * bulk-delete methods avoid one very large request when there are 500 or more job or tool ids.
 * They send the folders alone first, then send the ids in chunks. They gather the chunk results
 * into the first response.
 */
using MiviNor.DataContractsInterface.FolderOrganization;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.DrateDex;
using MiviNor.Enumerations.Shop;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Common.Core;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;

namespace MiviNor.Client.Services.Remote
{
    public class FolderServiceClient : ServiceClient, IFolderServiceClient
    {
        /// <summary>
        /// Fixes the service path for every request from this client to "/Folder.svc".
        /// </summary>
        public FolderServiceClient(IMiviNorClient miviNorClient) :
            base(miviNorClient, "/Folder.svc") { }

        /// <summary>
        /// Returns what the server sends back for the new folder, built from the location type, the
        /// name and the parent folder id.
        /// </summary>
        public IFolderInfo CreateFolder(FolderLocationType folderLocationType, string folderName, int parentFolderId, IApplicationSettings applicationSettings, OnResult<IFolderInfo> cb = null)
        {
            var qsb = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddFolderLocationType(folderLocationType).
                AddFolderName(folderName).AddParentFolderId(parentFolderId);

            return WebAccessor.Get<IFolderInfo>(ServiceName, "CreateFolder", qsb.ToString(), cb:cb);
        }

        public IDeleteFolderResult DeleteFolder(int folderId, IApplicationSettings applicationSettings, OnResult<IDeleteFolderResult> cb = null)
        {
            var qsb = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddFolderId(folderId);

            return WebAccessor.Get<IDeleteFolderResult>(ServiceName, "DeleteFolder", qsb.ToString(), cb: cb);
        }

        /// <summary>
        /// The name and the collapsed flag are always sent together, so a caller changing only one
        /// of them must pass the current value of the other.
        /// </summary>
        public IUpdateFolderResult UpdateFolder(int folderId, string folderName, bool isCollapsed, IApplicationSettings applicationSettings,
            OnResult<IUpdateFolderResult> cb = null)
        {
            var qsb = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddFolderId(folderId)
                .AddFolderName(folderName).AddIsCollapsed(isCollapsed);

            return WebAccessor.Get<IUpdateFolderResult>(ServiceName, "UpdateFolder", qsb.ToString(), cb: cb);
        }

        /// <summary>
        /// Jobs and folders go in one request, and the server's boolean reply is returned as is.
        /// </summary>
        public bool MoveSiblingJobsAndFoldersToFolder(List<long> jobIds, List<int> folderIds, int toFolderId, IApplicationSettings applicationSettings, OnResult<bool> cb = null)
        {
            var qsb = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddJobIds(jobIds).AddFolderIds(folderIds).AddToFolderId(toFolderId);

            return WebAccessor.Get<bool>(ServiceName, "MoveSiblingJobsAndFoldersToFolder", qsb.ToString(), cb:cb);
        }

        public bool MoveSiblingToolsAndFoldersToFolder(List<long> toolAssemblyIds, List<int> folderIds, int toFolderId, IApplicationSettings applicationSettings, OnResult<bool> cb = null)
        {
            var qsb = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddToolAssemblyIds(toolAssemblyIds).AddFolderIds(folderIds).AddToFolderId(toFolderId);

            return WebAccessor.Get<bool>(ServiceName, "MoveSiblingToolsAndFoldersToFolder", qsb.ToString(), cb:cb);
        }

        /// <summary>
        /// jobIds must not be null, because its Count is read before anything is sent. With 499 ids
        /// one request carries both jobs and folders. With 500 ids the chunked path below is taken.
        /// </summary>
        public IDeleteJobsAndFoldersResult DeleteJobsAndFolders(List<long> jobIds, List<int> folderIds, IApplicationSettings applicationSettings, OnResult<IDeleteJobsAndFoldersResult> cb = null)
        {
            if (jobIds.Count < 500)
            {
                var qsb = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddJobIds(jobIds).AddFolderIds(folderIds);

                return WebAccessor.Get<IDeleteJobsAndFoldersResult>(ServiceName, "DeleteJobsAndFolders", qsb.ToString(), cb: cb);
            }
            else
            {
                // In the chunked path the first request carries only the folder ids, and its
                // result object is the one returned.
                var qsb = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddFolderIds(folderIds);

                var result = WebAccessor.Get<IDeleteJobsAndFoldersResult>(ServiceName, "DeleteJobsAndFolders", qsb.ToString(), cb: cb);

                var jobsResults = new List<ICollaborationServiceResult>();

                // Each chunk from SplitIds(500) becomes its own request with the same callback. A
                // chunk result that is null or has no Jobs adds nothing.
                jobIds.SplitIds(500).ForEach(jobIdsInChunk =>
                {
                    var qsb1 = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddJobIds(jobIdsInChunk);

                    var jobResult = WebAccessor.Get<IDeleteJobsAndFoldersResult>(ServiceName, "DeleteJobsAndFolders", qsb1.ToString(), cb: cb);

                    if (jobResult != null && jobResult.Jobs.AnyOpt())
                    {
                        jobsResults.AddRange(jobResult.Jobs);
                    }
                });

                // The cast requires the folder request's result to be a
                // DeleteJobsAndFoldersResult. Its Jobs are replaced by the gathered chunk results.
                // If that result is null, null is returned and the gathered results are dropped.
                if (result != null) ((DeleteJobsAndFoldersResult)result).Jobs = jobsResults;

                return result;
            }
        }

        /// <summary>
        /// Follows the same 500-id split as DeleteJobsAndFolders, and toolAssemblyIds must not be
        /// null.
        /// </summary>
        public IDeleteToolsAndFoldersResult DeleteToolsAndFolders(List<long> toolAssemblyIds, List<int> folderIds, IApplicationSettings applicationSettings, List<long> deleteCustomToolObjectIds = null,
            OnResult<IDeleteToolsAndFoldersResult> cb = null)
        {
            if (toolAssemblyIds.Count < 500)
            {
                // An empty string is sent for the custom tool object ids when AnyOpt finds none.
                var qsb = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddToolAssemblyIds(toolAssemblyIds).AddFolderIds(folderIds)
                    .AddDeleteCustomToolObjectIdCsv(deleteCustomToolObjectIds.AnyOpt() ? deleteCustomToolObjectIds.ToCsv() : "");

                return WebAccessor.Get<IDeleteToolsAndFoldersResult>(ServiceName, "DeleteToolsAndFolders", qsb.ToString(), cb: cb);
            }
            else
            {
                // The folder-only request sends no custom tool object ids. Those go with every
                // tool chunk instead.
                var qsb = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddFolderIds(folderIds);

                var result = WebAccessor.Get<IDeleteToolsAndFoldersResult>(ServiceName, "DeleteToolsAndFolders", qsb.ToString(), cb: cb);

                var toolsResults = new List<ICollaborationServiceResult>();

                toolAssemblyIds.SplitIds(500).ForEach(toolAssemblyIdsInChunk =>
                {
                    var qsb1 = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddToolAssemblyIds(toolAssemblyIdsInChunk)
                        .AddDeleteCustomToolObjectIdCsv(deleteCustomToolObjectIds.AnyOpt() ? deleteCustomToolObjectIds.ToCsv() : "");

                    var toolResult = WebAccessor.Get<IDeleteToolsAndFoldersResult>(ServiceName, "DeleteToolsAndFolders", qsb1.ToString(), cb: cb);

                    if (toolResult != null && toolResult.Tools.AnyOpt())
                    {
                        toolsResults.AddRange(toolResult.Tools);
                    }
                });

                // The cast requires a DeleteToolsAndFoldersResult, and its Tools are replaced by
                // the tools gathered from all chunks.
                if (result != null) ((DeleteToolsAndFoldersResult)result).Tools = toolsResults;

                return result;
            }
        }
    }
}
