/*
 * Flat shipping choice that puts the option id, carrier, image id, description and ShippingType in
 * one record, without a cost or a selected flag.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.McSubscription.Shipping;
using MiviNor.Enumerations.Data;

namespace MiviNor.DataContracts.McSubscription.Shipping
{
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription.Shipping")]
    public class McShippingOptionInfo: ZalveRoShippingOptionInfo
    {
        [DataMember]
        public int ShippingCarrierOptionId { get; set; }

        [DataMember]
        public ShippingCarrier ShippingCarrier { get; set; }

        [DataMember]
        public int ImageId { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public ShippingType ShippingType { get; set; }
    }
}
