namespace MiviNor.DataContracts {
	using System.Runtime.Serialization;
	using DataContractsInterface;
	using Enumerations.Constants;
	using Enumerations.User;

	/// <summary>
	/// QueryContext is interface-typed, so QueryContextFields must be a known type for
	/// deserialization.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts")]
	[KnownType(typeof(QueryContextFields))]
	public class AuthenticateUser : IAuthenticateUser {
		[DataMember]
		public IQueryContextFields QueryContext { get; set; }

		/// <summary>
		/// The token has been retrieved from userInfo store
		/// (only from client side result from login service).
		/// </summary>
		[DataMember]
		public string UserTokenOpt { get; set; }

		/// <summary>
		/// Email and password are an alternative to UserTokenOpt; the Opt suffix marks each as
		/// optional.
		/// </summary>
		[DataMember]
		public string EmailAddressOpt { get; set; }

		[DataMember]
		public string PasswordOpt { get; set; }

		/// <summary>
		/// Only indicate that the User token should be served a new valid 
		/// expiration date.
		/// </summary>
		[DataMember]
		public bool RememberMeOnThisMachine { get; set; }

		/// <summary>
		/// User token will not expire and will be used anyway (even if 
		/// user ask to let it force expired).
		/// </summary>
		[DataMember]
		public bool KeepMeSignedInOnThisMachine { get; set; }

		/// <summary>
		/// Indicate that the mathing workgroup should locally transfer its jobs to the 
		/// users workgroup.
		/// </summary>
		[DataMember]
		public bool TransferJobsFromGuest { get; set; }

		/// <summary>
		/// Indicate that if the hardware footprint is not already subscribed with a valid 
		/// Basic subscription, create one and assign it with the admin (not valid at Basic level because 
		/// user is still a guest), and add a new subscription order.
		/// It is the server responsability to authenticate the user token and verify that the user Basic 
		/// subscription does not already allow the hardware footprint to access lincensed functionnalities.
		/// If it does make sure it is ok. 
		/// As it will at cost to re-registar the free account. Not very bad for UX 
		/// because this is one time but perhaps to improve.
		/// This field has to be set to true by call sender, as we don't know which calls actually need the 
		/// free subscription to be added (when authenticated 'correctly'). It is not the case at registration, nor login only.
		/// We don't want to create order entries only by login attempts.
		/// </summary>
		[DataMember]
		public bool CreateFreeSubscriptionIfNotAlreadySubscribed { get; set; }

		[DataMember]
		public System.Collections.Generic.List<Enumerations.Enum.Brand> SessionBrands { get; set; }

		[DataMember]
		public string CurrentClientBuildVersion { get; set; }
	}
}
