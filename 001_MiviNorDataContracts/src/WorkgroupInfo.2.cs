namespace MiviNor.DataContracts {
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using DataContractsInterface;

	/// <summary>
	/// Members is a list of interfaces; WorkgroupMemberInfo is the known type used to deserialize
	/// them.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts")]
	[KnownType(typeof(WorkgroupMemberInfo))]
	public class WorkgroupInfo : IWorkgroupInfo {
		[DataMember]
		public int Id { get; set; }
		[DataMember]
		public string WorkgroupName { get; set; }
		[DataMember]
		public string CompanyName { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public List<IWorkgroupMemberInfo> Members { get; set; }
	}
}
