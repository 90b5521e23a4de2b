/*
 * Returns the outcome of a folder update together with the resulting folder information.
 */
using MiviNor.Enumerations.Constants;
using MiviNor.DataContractsInterface.FolderOrganization;

namespace MiviNor.DataContractsInterface
{
    public interface IUpdateFolderResult
    {
        FolderOperationResult FolderOperationResult { get; }
        IFolderInfo FolderInfo { get; }
    }
}
