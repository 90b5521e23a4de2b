namespace MiviNor.DataContracts {
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using Enumerations.Constants;
	using Enumerations.Enum;
	using Enumerations.Oav;
	using Enumerations.User;

	/// <summary>
	/// Enum-typed values go over the wire as short backing fields; only those private fields are
	/// data members.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts")]
	public class BeginWebSession : IBeginWebSession {
		/// <summary>
		/// One user normally, passed to signin on the session.
		/// More than one user to raise the user authentication 
		/// level of the session to userEnterprise directly 
		/// without going through userBasic before.
		/// Reserved to be used by Admin API.
		/// </summary>
		[DataMember]
		public List<string> UserTokensOpt { get; set; }

		/// <summary>
		/// Even on Windows platform, on these client, the Guid machine token should still be presented 
		/// when begining new web session, in-order to have an id for the product-instance (not only for the user, or the HMID).
		/// Indicate the Guid machine token infered from the cookies, database, registry or existing in this web session.
		/// </summary>
		[DataMember]
		public string MachineTokenOpt { get; set; }

		/// <summary>
		/// Serialized in place of ClientPrivateLabel; the property only casts, so an undefined
		/// number received here comes back as an unnamed enum value.
		/// </summary>
		[DataMember]
		private short _clientPrivateLabel;
		/// <summary>
		/// Not a data member itself; reads and writes go through _clientPrivateLabel.
		/// </summary>
		public ClientAppPrivateLabel ClientPrivateLabel {
			get { return (ClientAppPrivateLabel) _clientPrivateLabel; }
			set { _clientPrivateLabel = (short) value; }
		}

		/// <summary>
		/// If set, all other hardware bios platform, manufacturer, and system locale B64 properties will not be considered for match continuity.
		/// Not set. Reserved for Clerk.
		/// </summary>
		[DataMember]
		public Dictionary<string, string> MachineAttributes { get; set; }

		/// <summary>
		/// Same short backing pattern as _clientPrivateLabel; the cast keeps the enum type off the
		/// wire.
		/// </summary>
		[DataMember]
		private short _defaultLanguage;
		/// <summary>
		/// A value outside the short range would be truncated by the cast in the setter.
		/// </summary>
		public LanguageId DefaultLanguage {
			get { return (LanguageId) _defaultLanguage; }
			set { _defaultLanguage = (short) value; }
		}

		/// <summary>
		///  Indicate what database to use for the new session.
		///  Used by internal services to indicate use of RulesBeta or RulesDev on building level for example.
		///  Not set. Reserved for Clerk.
		/// </summary>
		[DataMember]
		public DatabaseSourceOverride RuleDatabaseSourceOverride { get; set; }
		[DataMember] public string ClientPrivateLabelCode { get; set; }
		[DataMember] public bool? EnableSubscriptionsForTestOverride { get; set; }
		[DataMember] public Enumerations.Config.ApplicationType ApplicationType { get; set; }
	}
}
