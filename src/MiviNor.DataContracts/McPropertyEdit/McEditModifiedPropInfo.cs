/*
 * Describes one modified property of an object by its id and symbol, pairing the value from the
 * export with the edited value.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.McPropertyEdit;

namespace MiviNor.DataContracts.McPropertyEdit
{
    [DataContract(Namespace = "MiviNor.DataContracts.McPropertyEdit")]
    public class McEditModifiedPropInfo : ZalveRoEditModifiedPropInfo
    {
        [DataMember]
        public long ObjectId { get; set; }

        [DataMember]
        public int IsoPropertyId { get; set; }

        [DataMember]
        public string Symbol { get; set; }

        [DataMember]
        public string PubExportValue { get; set; }

        [DataMember]
        public string McEditValue { get; set; }
    }
}
