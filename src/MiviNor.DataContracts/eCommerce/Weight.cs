/*
 * Pairs a numeric net weight with a free-text unit for serialization; nothing converts or checks
 * the unit.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.DataContracts.eCommerce
{
    [DataContract(Namespace = "MiviNor.DataContracts.eCommerce")]
    public class Weight : IWeight
    {
        [DataMember]
        public double NetWeight { get; set; }

        [DataMember]
        public string WeightUnit { get; set; }
    }
}
