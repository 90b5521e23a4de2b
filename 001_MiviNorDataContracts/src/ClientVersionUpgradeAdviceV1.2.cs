namespace MiviNor.DataContracts {
	using System;
	using System.Runtime.Serialization;
	using DataContractsInterface;

	/// <summary>
	/// Pairs the client's current version status with the advised one.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts")]
	[KnownType(typeof(ClientVersionStatusV1))]
	public class ClientVersionUpgradeAdviceV1 : IClientVersionUpgradeAdviceV1 {
		[DataMember]
		public IClientVersionStatusV1 Current { get; set; }
		[DataMember]
		public IClientVersionStatusV1 Advised { get; set; }
		/// <summary>
		/// A short holds at most 32767 days.
		/// </summary>
		[DataMember]
		public short DaysInAdvanceToStartWarningAboutExpire { get; set; }
	}

	[DataContract(Namespace = "MiviNor.DataContracts")]
	public class ClientVersionStatusV1 : IClientVersionStatusV1 {
		[DataMember]
		public string CompatibilityVersion { get; set; }
		[DataMember]
		public string BuildVersion { get; set; }
		[DataMember]
		public Uri DownloadLink { get; set; }
		/// <summary>
		/// Both dates are nullable; null means the date was not sent.
		/// </summary>
		[DataMember]
		public DateTime? ReleaseDate { get; set; }
		[DataMember]
		public DateTime? ExpiresDate { get; set; }
	}
}
