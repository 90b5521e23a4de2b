namespace MiviNor.DataContracts {
	using System.Runtime.Serialization;
	using DataContractsInterface;

	/// <summary>
	/// Base contract holding a user name and password pair.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts")]
	public class CredentialsBase : ICredentialsBase {
		[DataMember]
		public string UserName {get;set;}

		[DataMember]
		public string Password {get;set;}
	}
}
