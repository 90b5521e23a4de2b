namespace MiviNor.DataContracts {
	using System.Runtime.Serialization;
	using DataContractsInterface;
	using Enumerations.Constants;
	using Enumerations.Enum;
	using Enumerations.Oav;
	using Enumerations.User;

	/// <summary>
	/// Reduced sign-in request carrying a private label, optional credentials and a default
	/// language.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts")]
	public class BeginWebSessionLight {
		/// <summary>
		/// To be feed in the BeginWebSessionContext if we are processing the web login request OR null is the user is already logged in.
		/// </summary>
		[DataMember]
		public ClientAppPrivateLabel ClientPrivateLabel { get; set; }

		/// <summary>
		/// To be filled if using the User to begin a web session without using the ClerkWeb.
		/// </summary>
		[DataMember]
		public string EmailAddress { get; set; }

		/// <summary>
		/// To be filled if using the User to begin a web session without using the ClerkWeb.
		/// </summary>
		[DataMember]
		public string Password { get; set; }

		/// <summary>
		/// Unlike BeginWebSession, the enum is serialized directly here rather than through a short
		/// backing field.
		/// </summary>
		[DataMember]
		public LanguageId DefaultLanguage { get; set; }
	}
}
