/*
 * One shipping carrier with its image id, description and selected flag, plus the list of
 * McShippingCarrierOptionInfo options.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.Enumerations.Data;

namespace MiviNor.DataContracts.McSubscription.Shipping
{
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription.Shipping")]
    public class McShippingCarrierInfo
    {
        [DataMember]
        public ShippingCarrier Carrier { get; set; }

        [DataMember]
        public int ImageId { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// This flag and the IsSelected flag on each option are separate; nothing in these classes
        /// keeps them consistent.
        /// </summary>
        [DataMember]
        public bool IsSelected { get; set; }

        [DataMember]
        public List<McShippingCarrierOptionInfo> ShippingOptions { get; set; }
    }
}
