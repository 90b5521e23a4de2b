/*
 * Adds the price and stock fields to a custom tool availability reply: list, net and total net
 * prices as decimals, plus an available quantity and an optional date.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContracts.eCommerce;
using MiviNor.DataContractsInterface.CustomSolution;
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.DataContracts.CustomSolution
{
  
    public partial class CustomToolPriceAvailabilityInfo
    {

        [DataMember]
        public decimal UnitListPrice { get; set; }

        [DataMember]
        public decimal UnitNetPrice { get; set; }

        /// <summary>
        /// Nothing here computes or checks TotalNetPrice against UnitNetPrice and a quantity; it is
        /// carried as sent.
        /// </summary>
        [DataMember]
        public decimal TotalNetPrice { get; set; }

        [DataMember]
        public int AvailableQuantity { get; set; }

        /// <summary>
        /// Null means no availability date was given, distinct from any real date.
        /// </summary>
        [DataMember]
        public DateTime? AvailableOn { get; set; }


    }
}
