/*
 * Wrapper that holds the list of McShippingCarrierInfo entries, each with its own nested list of
 * options.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription.Shipping
{
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription.Shipping")]
    public class McShippingMethodInfo
    {
        [DataMember]
        public List<McShippingCarrierInfo> ShippingCarrierInfos { get; set; }
    }
}
