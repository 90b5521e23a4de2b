namespace MiviNor.DataContracts {
	using System.Runtime.Serialization;
	using DataContractsInterface;
	using Enumerations.Constants;

	/// <summary>
	/// Result code paired with the affected workgroup, which may be null.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts")]
	[KnownType(typeof(WorkgroupInfo))]
	public class WorkgroupServiceResult : IWorkgroupServiceResult {
		[DataMember]
		public WorkgroupOperationResult WorkgroupOperationResult { get; set; }
		[DataMember]
		public IWorkgroupInfo WorkgroupInfo { get; set; }
	}
}
