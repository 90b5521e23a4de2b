/*
 * Extends ObjectPropertyValue with an optional sequence number and an optional language id; both
 * are nullable, so either can be absent on the wire.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Oav;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ObjectPropertyLanguageSequenceValue : ObjectPropertyValue, IObjectPropertyLanguageSequenceValue
    {
        [DataMember]
        public int? Sequence { get; set; }

        [DataMember]
        public LanguageId? LanguageId { get; set; }
    }
}
