namespace MiviNor.DataContracts {
	using System.Runtime.Serialization;
	using DataContractsInterface;

	/// <summary>
	/// LockedBy is interface-typed, hence the known type.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts")]
	[KnownType(typeof(WorkgroupMemberInfo))]
	public class LockInfo : ILockInfo {
		[DataMember]
		public IWorkgroupMemberInfo LockedBy { get; set; }
		/// <summary>
		/// Nullable so that "unknown" can be told apart from false.
		/// </summary>
		[DataMember]
		public bool? IsLockedByCurrentSession { get; set; }
	}
}
