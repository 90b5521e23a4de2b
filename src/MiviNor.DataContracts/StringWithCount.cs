/*
 * Serializable pair of a string Value and a long Count, the text counterpart of NumericWithCount.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class StringWithCount : IStringWithCount
    {
        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public long Count { get; set; }
    }
}
