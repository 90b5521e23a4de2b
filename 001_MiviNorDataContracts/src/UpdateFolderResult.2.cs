#region

using System.Runtime.Serialization;
using MiviNor.DataContracts.FolderOrganization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FolderOrganization;
using MiviNor.Enumerations.Constants;

#endregion

namespace MiviNor.DataContracts
{
    /// <summary>
    /// Result of a folder update; the KnownType lets the serializer send a FolderInfo through the
    /// interface-typed FolderInfo member.
    /// </summary>
    [DataContract( Namespace = Ns.MiviNorDataContracts)]
    [KnownType(typeof(FolderInfo))]
    public class UpdateFolderResult : IUpdateFolderResult
    {
        #region Properties

        [DataMember]
        public FolderOperationResult FolderOperationResult { get; set; }

        [DataMember]
        public IFolderInfo FolderInfo { get; set; }

        #endregion
    }
}
