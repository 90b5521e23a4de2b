/*
 * Serializable price and availability figures for one custom tool line: list and net unit price,
 * total net price, available quantity, an optional availability date and a free-text lead time.
 */
using MiviNor.DataContractsInterface.eCommerce;
using System;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.CustomSolution
{
    [DataContract(Namespace = "MiviNor.DataContracts.CustomSolution")]
    public class CustomToolItemPriceAvailabilityInfo : DataContractsInterface.CustomSolution.ICustomToolItemPriceAvailabilityInfo
    {
        [DataMember]
        public decimal UnitListPrice { get; set; }
        [DataMember]
        public decimal UnitNetPrice { get; set; }
        [DataMember]
        public decimal TotalNetPrice { get; set; }
        [DataMember]
        public int AvailableQuantity { get; set; }
        /// <summary>
        /// Nullable, so a missing date is sent as nil rather than as a default date.
        /// </summary>
        [DataMember]
        public DateTime? AvailableOn { get; set; }
        [DataMember]
        public string LeadTime { get; set; }
    }
}
