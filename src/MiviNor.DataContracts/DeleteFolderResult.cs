/*
 * Outcome of deleting one folder: its id, a folder-level result code, and separate collaboration
 * results for the jobs and the tools the delete failed on. KnownType lets both lists carry
 * CollaborationServiceResult.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [KnownType(typeof(CollaborationServiceResult))]
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class DeleteFolderResult : IDeleteFolderResult
    {
        [DataMember]
        public int FolderId { get; set; }

        [DataMember]
        public FolderOperationResult FolderOperationResult { get; set; }

        [DataMember]
        public List<ICollaborationServiceResult> FailedForJobs { get; set; }

        [DataMember]
        public List<ICollaborationServiceResult> FailedForTools { get; set; }
    }
}
