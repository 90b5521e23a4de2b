namespace MiviNor.DataContracts {
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.Serialization;
	using DataContractsInterface;
	using Enumerations.Data;
	using Enumerations.User;

	/// <summary>
	/// Same short-key storage as BrandSettings; the getter gives a fresh copy on every read.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts")]
	public class ClientAppPrivateLabelSettings : IClientAppPrivateLabelSettings {
		[DataMember]
		private Dictionary<short, string> _singleStringSettings;

		public Dictionary<ClientAppPrivateLabelSettingType, string> SingleStringSettings {
			get {
				return _singleStringSettings != null ? _singleStringSettings.ToDictionary(kv => (ClientAppPrivateLabelSettingType) kv.Key, kv => kv.Value) : null;
			}
			set {
				// Null passes through; duplicate short keys after the cast would throw.
				_singleStringSettings = value == null ? null : value.ToDictionary(kv => (short) kv.Key, kv => kv.Value);
			}
		}
	}
}
