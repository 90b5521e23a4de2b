namespace MiviNor.Interface.Provider
{
	using System.Collections.Generic;
	using DataContractsInterface;
	using DataContractsInterface.FolderOrganization;
	using Enumerations.Shop;

	/// <summary>
	/// Provides folder organization of jobs and tools.
	/// </summary>
	public interface IFolderDataProvider : IDataServiceProvider
	{
		/// <summary>
		/// Creates a folder.
		/// </summary>
		/// <param name="folderLocationType">The folder location type.</param>
		/// <param name="folderName">The folder name.</param>
		/// <param name="parentFolderId">The parent folder id.</param>
		/// <returns>The created folder.</returns>
		IFolderInfo CreateFolder(FolderLocationType folderLocationType, string folderName, int parentFolderId);

		/// <summary>
		/// Deletes a folder.
		/// </summary>
		/// <param name="folderId">The folder id.</param>
		/// <returns>The delete result.</returns>
		IDeleteFolderResult DeleteFolder(int folderId);

		/// <summary>
		/// Updates a folder.
		/// </summary>
		/// <param name="folderId">The folder id.</param>
		/// <param name="folderName">The folder name.</param>
		/// <param name="isCollapsed">Whether the folder is collapsed.</param>
		/// <returns>The update result.</returns>
		IUpdateFolderResult UpdateFolder(int folderId, string folderName, bool isCollapsed);

		/// <summary>
		/// Moves sibling jobs and folders to a folder.
		/// </summary>
		/// <param name="jobIds">The job ids.</param>
		/// <param name="folderIds">The folder ids.</param>
		/// <param name="toFolderId">The target folder id.</param>
		/// <returns><c>true</c> if moved; otherwise, <c>false</c>.</returns>
		bool MoveSiblingJobsAndFoldersToFolder(List<long> jobIds, List<int> folderIds, int toFolderId);

		/// <summary>
		/// Deletes jobs and folders.
		/// </summary>
		/// <param name="jobIds">The job ids.</param>
		/// <param name="folderIds">The folder ids.</param>
		/// <returns>The delete result.</returns>
		IDeleteJobsAndFoldersResult DeleteJobsAndFolders(List<long> jobIds, List<int> folderIds);

		/// <summary>
		/// Moves sibling tools and folders to a folder.
		/// </summary>
		/// <param name="assemblyIds">The tool assembly ids.</param>
		/// <param name="folderId">The folder ids.</param>
		/// <param name="toFolderId">The target folder id.</param>
		/// <returns><c>true</c> if moved; otherwise, <c>false</c>.</returns>
		bool MoveSiblingToolsAndFoldersToFolder(List<long> assemblyIds, List<int> folderId, int toFolderId);

		/// <summary>
		/// Deletes tools and folders.
		/// </summary>
		/// <param name="toolAssemblyIds">The tool assembly ids.</param>
		/// <param name="folderIds">The folder ids.</param>
		/// <param name="deleteCustomToolObjectIds">The custom tool object ids to delete.</param>
		/// <returns>The delete result.</returns>
		IDeleteToolsAndFoldersResult DeleteToolsAndFolders(List<long> toolAssemblyIds, List<int> folderIds, List<long> deleteCustomToolObjectIds = null);
	}
}
