namespace MiviNor.DataContracts {
	using System.Runtime.Serialization;
	using DataContractsInterface;
	using Enumerations.Constants;

	/// <summary>
	/// Outcome of a collaboration operation on a job or tool assembly, with lock details.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts")]
	[KnownType(typeof(LockInfo))]
	public class CollaborationServiceResult : ICollaborationServiceResult {
		/// <summary>
		/// Ids are plain longs, so an unset id reads as 0.
		/// </summary>
		[DataMember]
		public CollaborationOperationResult CollaborationOperationResult { get; set; }
		[DataMember]
		public ILockInfo LockInfo { get; set; }
		[DataMember]
		public long JobId { get; set; }
		[DataMember]
		public long ToolAssemblyId { get; set; }
	}
}
