/*
 * One shipping option of a carrier: id, description, ShippingType, cost with currency enum and
 * symbol, estimated delivery date, and selected flag.
 */
using System;
using System.Runtime.Serialization;
using MiviNor.Enumerations.Data;
using MiviNor.Enumerations.User;

namespace MiviNor.DataContracts.McSubscription.Shipping
{
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription.Shipping")]
    public class McShippingCarrierOptionInfo
    {
        [DataMember]
        public int ShippingCarrierOptionId { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public ShippingType ShippingType { get; set; }

        [DataMember]
        public decimal Cost { get; set; }

        /// <summary>
        /// CurrencyType and CurrencySymbol are sent side by side. The symbol is text and is not
        /// derived from the enum here.
        /// </summary>
        [DataMember]
        public CurrencyType CurrencyType { get; set; }

        [DataMember]
        public string CurrencySymbol { get; set; }
        
        /// <summary>
        /// Non-nullable, so a missing value deserializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime EstimatedDeliveryDate { get; set; }

        [DataMember]
        public bool IsSelected { get; set; }
    }
}
