namespace MiviNor.DataContracts {
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using DataContractsInterface;
	using Enumerations.Constants;

	/// <summary>
	/// Result of deleting a folder, with per-job failures.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts")]
	[KnownType(typeof(CollaborationServiceResult))]
	public class DeleteFolderResult : IDeleteFolderResult {
		[DataMember]
		public FolderOperationResult FolderOperationResult { get; set; }

		/// <summary>
		/// Folder ids are int here, while job and assembly ids are long.
		/// </summary>
		[DataMember]
		public int FolderId { get; set; }

		[DataMember]
		public List<ICollaborationServiceResult> FailedForJobs { get; set; }
	}
}
