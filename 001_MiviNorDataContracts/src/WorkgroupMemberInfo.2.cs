namespace MiviNor.DataContracts {
	using System.Runtime.Serialization;
	using DataContractsInterface;
	using Enumerations.User;

	/// <summary>
	/// Status travels as a short so the enum type stays off the wire.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts")]
	public class WorkgroupMemberInfo : IWorkgroupMemberInfo {

		[DataMember]
		public long UserId { get; set; }
		[DataMember]
		public string DisplayName { get; set; }
		[DataMember]
		public string EmailAddress { get; set; }

		[DataMember]
		private short _status;
		/// <summary>
		/// The cast does not check the value, so any short is accepted.
		/// </summary>
		public WorkgroupUserStatus Status {
			get { return (WorkgroupUserStatus) _status; }
			set { _status = (short)value; }
		}
	}
}
