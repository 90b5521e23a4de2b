namespace MiviNor.API.Provider
{
    using System.Collections.Generic;

    using MiviNor.Client.ServicesInterface.Remote;
    using MiviNor.Client.ServicesInterface.Settings;
    using MiviNor.DataContractsInterface;
    using MiviNor.DataContractsInterface.FolderOrganization;
    using MiviNor.Enumerations.Shop;
    using MiviNor.Interface.Provider;

    /// <summary>
    /// A class desinged to encapsulate all activity related to data for folders.
    /// </summary>
    public class FolderDataProvider : IFolderDataProvider
    {
        /// <summary>
        /// The application settings for making service calls.
        /// </summary>
        private readonly IApplicationSettings _applicationSettings;

        /// <summary>
        /// The folder service client.
        /// </summary>
        private readonly IFolderServiceClient _folderServiceClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="FolderDataProvider"/> class.
        /// </summary>
        /// <param name="folderServiceClient">The folder service client.</param>
        /// <param name="applicationSettings">The application settings for making service calls.</param>
        public FolderDataProvider(IFolderServiceClient folderServiceClient, IApplicationSettings applicationSettings)
        {
            // Both dependencies are stored without a null check, so a null client or settings
            // object only surfaces as an exception on the first call that uses it.
            _folderServiceClient = folderServiceClient;
            _applicationSettings = applicationSettings;
        }

        /// <summary>
        /// Create a folder at the desired parent folder id.
        /// </summary>
        /// <param name="folderLocationType">Type of folder location.</param>
        /// <param name="folderName">Name of the folder.</param>
        /// <param name="parentFolderId">The parent folder id.</param>
        /// <returns>returns new folder object</returns>
        public IFolderInfo CreateFolder(FolderLocationType folderLocationType, string folderName, int parentFolderId)
        {
            // Every call passes the shared application settings and null as the last argument;
            // this provider adds no logic of its own, so validation and errors come from the
            // folder service client.
            return _folderServiceClient.CreateFolder(folderLocationType, folderName, parentFolderId, _applicationSettings, null);
        }

        /// <summary>
        /// Delete a folder with the given id.
        /// </summary>
        /// <param name="folderId">Id of the folder.</param>
        /// <returns>returns delete folder result</returns>
        public IDeleteFolderResult DeleteFolder(int folderId)
        {
            // The outcome is returned as a result object rather than thrown, so callers must
            // inspect it to learn whether the delete took effect.
            return _folderServiceClient.DeleteFolder(folderId, _applicationSettings, null);
        }

        /// <summary>
        /// Change the collapsed state or name of the folder.
        /// </summary>
        /// <param name="folderId">folder id.</param>
        /// <param name="folderName">new folder name.</param>
        /// <param name="isCollapsed">true if collapsed.</param>
        /// <returns>returns result of update folder</returns>
        public IUpdateFolderResult UpdateFolder(int folderId, string folderName, bool isCollapsed)
        {
            // Name and collapsed state always travel together, so changing only one still requires
            // passing the current value of the other.
            return _folderServiceClient.UpdateFolder(folderId, folderName, isCollapsed, _applicationSettings, null);
        }

        /// <summary>
        /// Move sibling jobs and folders to the desired folder.
        /// </summary>
        /// <param name="jobIds">A collection of job ids to move.</param>
        /// <param name="folderIds">A collection of folder ids to move.</param>
        /// <param name="toFolderId">The folder to move contents to.</param>
        /// <returns>returns true if success</returns>
        public bool MoveSiblingJobsAndFoldersToFolder(List<long> jobIds, List<int> folderIds, int toFolderId)
        {
            // Jobs use long ids and folders use int ids; the two lists are passed through
            // unchanged, with no check for null, empty or duplicate entries.
            return _folderServiceClient.MoveSiblingJobsAndFoldersToFolder(jobIds, folderIds, toFolderId, _applicationSettings, null);
        }

        /// <summary>
        /// Delete jobs and folders.
        /// </summary>
        /// <param name="jobIds">The job ids to delete.</param>
        /// <param name="folderIds">The folder ids to delete.</param>
        /// <returns>returns the result of delete jobs and folders</returns>
        public IDeleteJobsAndFoldersResult DeleteJobsAndFolders(List<long> jobIds, List<int> folderIds)
        {
            return _folderServiceClient.DeleteJobsAndFolders(jobIds, folderIds, _applicationSettings, null);
        }

        /// <summary>
        /// Move sibling tool assemblies and folders to a folder.
        /// </summary>
        /// <param name="assemblyIds">The assembly ids to move.</param>
        /// <param name="folderIds">The folder ids to move.</param>
        /// <param name="toFolderId">The target folder.</param>
        /// <returns>returns true if success</returns>
        public bool MoveSiblingToolsAndFoldersToFolder(List<long> assemblyIds, List<int> folderIds, int toFolderId)
        {
            // Tool assemblies are moved with the same sibling semantics as jobs, and the boolean
            // result is the only signal of success.
            return _folderServiceClient.MoveSiblingToolsAndFoldersToFolder(assemblyIds, folderIds, toFolderId, _applicationSettings, null);
        }

        /// <summary>
        /// Delete tool assemblies and folders
        /// </summary>
        /// <param name="toolAssemblyIds">A collection of tool assembly ids to delete.</param>
        /// <param name="folderIds">A collection of folder ids to delete.</param>
        /// <param name="deleteCustomToolObjectIds">The tool object ids that can be deleted with their custom tool. Can be null.</param>
        /// <returns>returns result of delete</returns>
        public IDeleteToolsAndFoldersResult DeleteToolsAndFolders(List<long> toolAssemblyIds, List<int> folderIds, List<long> deleteCustomToolObjectIds = null)
        {
            // The optional custom tool object ids are placed before the trailing null in the
            // client call, unlike the order of this method's parameters.
            return _folderServiceClient.DeleteToolsAndFolders(toolAssemblyIds, folderIds, _applicationSettings, deleteCustomToolObjectIds, null);
        }
    }
}
