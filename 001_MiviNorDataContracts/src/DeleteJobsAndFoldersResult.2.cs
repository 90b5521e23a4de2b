namespace MiviNor.DataContracts {
	using System.Collections.Generic;
	using System.Runtime.Serialization;

	/// <summary>
	/// Known types cover the concrete classes behind both interface-typed lists.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts")]
	[KnownType(typeof(DeleteFolderResult))]
	[KnownType(typeof(CollaborationServiceResult))]
	public class DeleteJobsAndFoldersResult : DataContractsInterface.IDeleteJobsAndFoldersResult {
		/// <summary>
		/// One result per folder; job failures inside a folder are listed in that folder's
		/// FailedForJobs.
		/// </summary>
		[DataMember]
		public List<DataContractsInterface.IDeleteFolderResult> Folders { get; set; }

		[DataMember]
		public List<DataContractsInterface.ICollaborationServiceResult> Jobs { get; set; }
	}
}
