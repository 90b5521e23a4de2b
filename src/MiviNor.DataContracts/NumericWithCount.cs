/*
 * Serializable pair of a nullable decimal Value and a long Count; a null Value still carries its
 * count.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class NumericWithCount : INumericWithCount
    {
        [DataMember]
        public decimal? Value { get; set; }

        [DataMember]
        public long Count { get; set; }
    }
}
