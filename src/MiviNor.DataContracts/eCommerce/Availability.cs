/*
 * Serializable data contract pairing an available quantity with the date it becomes available;
 * PriceAndAvailability carries a list of these per item.
 */
using System;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.DataContracts.eCommerce
{
    [DataContract(Namespace = MiviNorDataContractUtility.DCNS + ".eCommerce")]
    public class Availability : IAvailability
    {
        #region Data Members
        [DataMember]
        public double AvailableQuantity { get; set; }
        [DataMember]
        public DateTime AvailableOnDate { get; set; }
        #endregion
    }
}
