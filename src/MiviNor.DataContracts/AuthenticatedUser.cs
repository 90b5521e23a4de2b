namespace MiviNor.DataContracts {
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using DataContractsInterface;
	using DataContractsInterface.User;
	using userInfo = User.UserInfo;

	/// <summary>
	/// Extends UserOperation; the known types cover the concrete classes behind IUserInfo and the
	/// privilege list.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts")]
	[KnownType(typeof(userInfo))]
	[KnownType(typeof(UserPrivilege))]
	public class AuthenticatedUser : UserOperation, IAuthenticatedUser {
		/// <summary>
		/// Starts with an empty user info and an empty privilege list so readers need no null check
		/// after construction.
		/// </summary>
		public AuthenticatedUser() {
			UserInformation = new userInfo();
			Privileges = new List<UserPrivilege>();
		}

		/// <summary>
		/// UserToken is already sent. If successful, this field will contain the
		/// new token to be save by client in cookies or wherever they save UserToken.
		/// Saving this one is mandatory.
		/// </summary>
		[DataMember]
		public string NewUserToken { get; set; }

		[DataMember]
		public IUserInfo UserInformation { get; set; }

		/// <summary>
		/// Written with its full namespace rather than through a using directive.
		/// </summary>
		[DataMember]
		public Enumerations.Constants.UserAuthenticationLevel UserAuthenticationLevel { get; set; }

		/// <summary>
		/// All privilege that the user has access to, given the subscription of its workgroup.
		/// Should be presented to user in Windows client
		/// </summary>
		[DataMember]
		public IEnumerable<IUserPrivilege> Privileges { get; set; }
		[DataMember] public string NewSessionToken { get; set; }
		[DataMember] public string PartnerName { get; set; }
		[DataMember] public string OtherUserEmailAddress { get; set; }
		[DataMember] public bool SessionIsDegraded_NoValidSubscription { get; set; }
		[DataMember] public bool EnableSubscriptionsForSession { get; set; }
		[DataMember] public IList<DataContractsInterface.McSubscription.ZalveRoProductDetailInfo> AvailableSubscriptionProductInfos { get; set; }
		[DataMember] public List<Enumerations.Enum.Brand> SessionBrands { get; set; }
		[DataMember] public bool IsGdprConsentRequired { get; set; }
	}
}
