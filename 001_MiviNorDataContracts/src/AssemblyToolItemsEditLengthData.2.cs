namespace MiviNor.DataContracts {
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using DataContractsInterface;

	/// <summary>
	/// Carries, per tool item id, whether that item's length may be edited.
	/// </summary>
	[DataContract(Namespace = "MiviNor.DataContracts")]
	public class AssemblyToolItemsEditLengthData : IAssemblyToolItemsEditLengthData {
		/// <summary>
		/// Keys are tool item ids; a missing key gives no answer, so callers should use
		/// TryGetValue.
		/// </summary>
		[DataMember]
		public Dictionary<long, bool> ToolItemEditableLength { get; set; }
	}
}
