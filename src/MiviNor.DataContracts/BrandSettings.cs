/*
 * Stores a brand and its string settings, serializing enum values as shorts behind typed
 * properties.
 */
namespace MiviNor.DataContracts {
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.Serialization;
	using DataContractsInterface;
	using Enumerations.Data;
	using Enumerations.Enum;

	[DataContract(Namespace = "MiviNor.DataContracts")]
	public class BrandSettings : IBrandSettings {
		[DataMember]
		private short _brand;

		public Brand Brand {
			get { return (Brand) _brand; }
			set { _brand = (short) value; }
		}

		/// <summary>
		/// Null stays null in both conversion directions.
		/// </summary>
		[DataMember]
		private Dictionary<short, string> _singleStringSettings;

		public Dictionary<BrandSettingType, string> SingleStringSettings {
			// Each read builds a new dictionary, so edits to the returned one are lost unless
			// assigned back.
			get {
				return _singleStringSettings != null
					? _singleStringSettings.ToDictionary(kv => (BrandSettingType) kv.Key, kv => kv.Value)
					: null;
			}
			set {
				_singleStringSettings = value == null
					? null
					: value.ToDictionary(kv => (short) kv.Key, kv => kv.Value);
			}
		}
	}
}
