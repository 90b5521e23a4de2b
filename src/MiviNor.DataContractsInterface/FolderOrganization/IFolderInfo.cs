/*
 * A folder with its id, parent folder id, a name that can be changed, collapse state and activity
 * info.
 */
namespace MiviNor.DataContractsInterface.FolderOrganization
{
    public interface IFolderInfo : IActivityInfo
    {
        int FolderId { get; }
        string Name { get; set; }
        int ParentFolderId { get; }
        bool IsCollapsed { get; set; }
    }
}
