/*
 * Bundles a web-session response and an authenticated-user result into one serializable contract.
 */
namespace MiviNor.DataContracts {
	using System.Runtime.Serialization;
	using DataContractsInterface;

	/// <summary>
	/// The KnownType entries let the serializer resolve the concrete classes behind the two
	/// interface-typed members.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts")]
	[KnownType(typeof(BeginWebSessionResponse))]
	[KnownType(typeof(AuthenticatedUser))]
	public class BeginFloatingWebSession : IBeginFloatingWebSession {
		public BeginFloatingWebSession() {
			BeginWebSessionResponse = new BeginWebSessionResponse();
			AuthenticatedUser = new AuthenticatedUser();
		}

		/// <summary>
		/// Stores the given objects as they are, so null arguments leave those members null.
		/// </summary>
		public BeginFloatingWebSession(BeginWebSessionResponse beginWebSessionResponse, AuthenticatedUser authenticatedUser) {
			BeginWebSessionResponse = beginWebSessionResponse;
			AuthenticatedUser = authenticatedUser;
		}

		[DataMember]
		public IBeginWebSessionResponse BeginWebSessionResponse { get; set; }

		[DataMember]
		public IAuthenticatedUser AuthenticatedUser { get; set; }
	}
}
