/*
 * Product description that extends McProductInfo with three flags: RequiresValidation,
 * PaymentUpdate and CanRequest.
 */
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.Enumerations.Subscr;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription
{
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription")]
    public class McProductDetailInfo : McProductInfo, ZalveRoProductDetailInfo
    {
        [DataMember]
        public bool RequiresValidation { get; set; }

        [DataMember]
        public bool PaymentUpdate { get; set; }

        [DataMember]
        public bool CanRequest { get; set; }
    }
}
