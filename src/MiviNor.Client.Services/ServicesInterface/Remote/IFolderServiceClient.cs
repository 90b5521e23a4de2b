/*
 * Declares folder calls: create, delete, update, move jobs or tools with folders, and delete jobs
 * or tools with folders. Folder ids are int, while job and tool assembly ids are long. Each call
 * takes IApplicationSettings and an optional callback.
 */
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FolderOrganization;
using MiviNor.Enumerations.Shop;
using System.Collections.Generic;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IFolderServiceClient : IServiceClient
    {
        /// <summary>
        /// A new folder needs a location type, a name and the parent folder's int id.
        /// </summary>
        IFolderInfo CreateFolder(FolderLocationType folderLocationType, string folderName, int parentFolderId, IApplicationSettings applicationSettings, OnResult<IFolderInfo> cb = null);
        IDeleteFolderResult DeleteFolder(int folderId, IApplicationSettings applicationSettings, OnResult<IDeleteFolderResult> cb = null);
        IDeleteJobsAndFoldersResult DeleteJobsAndFolders(List<long> jobIds, List<int> folderIds, IApplicationSettings applicationSettings, OnResult<IDeleteJobsAndFoldersResult> cb = null);
        /// <summary>
        /// deleteCustomToolObjectIds is optional and defaults to null.
        /// </summary>
        IDeleteToolsAndFoldersResult DeleteToolsAndFolders(List<long> toolAssemblyIds, List<int> folderIds, IApplicationSettings applicationSettings, List<long> deleteCustomToolObjectIds = null, OnResult<IDeleteToolsAndFoldersResult> cb = null);
        /// <summary>
        /// The move calls take job or tool ids and folder ids in separate lists plus a single
        /// target folder id, and return a bool.
        /// </summary>
        bool MoveSiblingJobsAndFoldersToFolder(List<long> jobIds, List<int> folderIds, int toFolderId, IApplicationSettings applicationSettings, OnResult<bool> cb = null);
        bool MoveSiblingToolsAndFoldersToFolder(List<long> toolAssemblyIds, List<int> folderIds, int toFolderId, IApplicationSettings applicationSettings, OnResult<bool> cb = null);
        /// <summary>
        /// UpdateFolder sets both the name and the collapsed state in one call.
        /// </summary>
        IUpdateFolderResult UpdateFolder(int folderId, string folderName, bool isCollapsed, IApplicationSettings applicationSettings, OnResult<IUpdateFolderResult> cb = null);
    }
}
