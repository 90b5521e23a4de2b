/*
 * Outcome of updating a folder: a FolderOperationResult plus the folder info. The folder info is
 * typed by interface and resolves to FolderInfo through KnownType.
 */
using MiviNor.DataContracts.FolderOrganization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FolderOrganization;
using MiviNor.Enumerations.Constants;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [KnownType(typeof(FolderInfo))]
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class UpdateFolderResult : IUpdateFolderResult
    {
        [DataMember]
        public FolderOperationResult FolderOperationResult { get; set; }

        [DataMember]
        public IFolderInfo FolderInfo { get; set; }
    }
}
