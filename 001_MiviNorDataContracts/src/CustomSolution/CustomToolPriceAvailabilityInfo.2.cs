using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContracts.eCommerce;
using MiviNor.DataContractsInterface.CustomSolution;
using MiviNor.DataContractsInterface.eCommerce;

namespace MiviNor.DataContracts.CustomSolution
{
    /// <summary>
    /// Interface-typed members need KnownType so DataContractSerializer can resolve the concrete
    /// RecipientInfo, ShippingAddress and CarrierInfo types; adding another implementation requires
    /// another attribute here.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.CustomSolution")]
    [KnownType(typeof(RecipientInfo))]
    [KnownType(typeof(ShippingAddress))]
    [KnownType(typeof(CarrierInfo))]
  
    public class CustomToolPriceAvailabilityInfo : ICustomToolPriceAvailabilityInfo
    {
        #region COLLECTIONS

        [DataMember]
        public int ConfigurationId { get; set; }

        [DataMember]
        public long OrderId { get; set; }

        [DataMember]
        public string Currency { get; set; }

        [DataMember]
        public decimal UnitListPrice { get; set; }

        [DataMember]
        public decimal UnitNetPrice { get; set; }

        [DataMember]
        public decimal TotalNetPrice { get; set; }

        [DataMember]
        public int AvailableQuantity { get; set; }

        /// <summary>
        /// Null means no availability date was given, distinct from any real date.
        /// </summary>
        [DataMember]
        public DateTime? AvailableOn { get; set; }

        /// <summary>
        /// Echoes the recipient, address and carrier the price was computed with, which may differ
        /// from what the request sent.
        /// </summary>
        [DataMember]
        public IRecipientInfo SoldToUsed { get; set; }

        [DataMember]
        public IShippingAddress ShipToUsed { get; set; }

        [DataMember]
        public ICarrierInfo CarrierUsed { get; set; }

        [DataMember]
        public long ObjectIdOfToolMatchingConfiguration { get; set; }

        [DataMember]
        public string MaterialNumberOfToolMatchingConfiguration { get; set; }

        /// <summary>
        /// Null and empty list both arrive possible on the wire; readers should handle either.
        /// </summary>
        [DataMember]
        public List<long> ParentModuleIdsOfToolMatchingConfiguration  { get; set; }

        #endregion

    }
}
