/*
 * Describes one ISO property for transfer: its id, BSU code, symbol, preferred name, definition
 * and unit. Flags tell whether its values are numeric, may hold several values and are indexed.
 */
using MiviNor.DataContractsInterface.Iso;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.Iso
{
	[DataContract (Namespace = "MiviNor.DataContracts.Iso")]
	public class IsoPropertyInfo : IIsoPropertyInfo
	{
		[DataMember]
		public int PropertyId { get; set; }

		[DataMember]
		public string BsuCode { get; set; }

		[DataMember]
		public string Symbol { get; set; }

		[DataMember]
		public string PreferredName { get; set; }

		[DataMember]
		public string Definition { get; set; }

		[DataMember]
		public string Unit { get; set; }

		[DataMember]
		public bool IsNumeric { get; set; }

		[DataMember]
		public bool IsMultiValued { get; set; }

		[DataMember]
		public bool IsIndexed { get; set; }
	}
}
