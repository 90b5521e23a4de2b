namespace MiviNor.DataContracts {
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using DataContractsInterface;
	using DataContractsInterface.User;
	using Enumerations.Constants;
	using Enumerations.Enum;
	using User;

	/// <summary>
	/// Known types are listed so the interface-typed dictionary values and members deserialize to
	/// UserInfo and AnalyticsSettings.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts")]
	[KnownType(typeof(UserInfo))]
	[KnownType(typeof(AnalyticsSettings))]
	public class BeginWebSessionResponse : IBeginWebSessionResponse {
		/// <summary>
		/// Machine (or user) token to be saved in client cookies, if use of
		/// cookies are supported.
		/// Session token to be used for all entity documents (that must be send through web service calls) for this web session.
		/// This token will also be used for subscription calls.
		/// Even if the session is a floating one.
		/// </summary>
		[DataMember]
		public string SessionToken { get; set; }

		/// <summary>
		/// If valid activation code was present. Indicate the new licence tree.
		/// If AdminExpired, no data contract response result is supposed to be set.
		/// The none level is not supposed to be used in this context, and fault if so. 
		/// </summary>
		[DataMember]
		public MachineAuthenticationLevel MachineAuthenticationLevel { get; set; }

		/// <summary>
		/// Set if the token was authenticated using weak hardware footprint match. 
		/// Never set if an activation code was presented.
		/// Not set. Reserved for Clerk.
		/// </summary>
		[DataMember]
		public string NewMachineToken { get; set; }

		/// <summary>
		/// Information on the UserInfo contract of all users that 
		/// are suppose to be signed in this session.
		/// Not set. Reserved for Clerk.
		/// </summary>
		[DataMember]
		public Dictionary<string, IUserInfo> UserInformationByTokenOpt { get; set; }
		[DataMember] public bool EnableSubscriptions { get; set; }
	}
}
