/*
 * Result of deleting tools and folders, one result list for each; the KnownType attributes let the
 * DataContract serializer handle the concrete types behind the interface-typed lists.
 */
using MiviNor.DataContractsInterface;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [KnownType(typeof(DeleteFolderResult))]
    [KnownType(typeof(CollaborationServiceResult))]
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class DeleteToolsAndFoldersResult : IDeleteToolsAndFoldersResult
    {
        [DataMember]
        public List<IDeleteFolderResult> Folders { get; set; }

        [DataMember]
        public List<ICollaborationServiceResult> Tools { get; set; }
    }
}
