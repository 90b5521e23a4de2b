/*
 * Extends ZalveRoEditPropInfo with an ISO property id, a symbol and three string values tied to
 * the PubExport and McEdit states of the property.
 */
using MiviNor.DataContractsInterface.McPropertyEdit;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McPropertyEdit
{
	[DataContract (Namespace = "MiviNor.DataContracts.McPropertyEdit")]
	public class McEditPropInfo : ZalveRoEditPropInfo
	{
		[DataMember]
		public int IsoPropertyId { get; set; }

		[DataMember]
		public string Symbol { get; set; }

		[DataMember]
		public string PubExportValue { get; set; }

		[DataMember]
		public string McEditValue { get; set; }

		[DataMember]
		public string PubExportValueAtMcEdit { get; set; }
	}
}
