using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.McSubscription;

namespace MiviNor.DataContracts.McSubscription
{
    /// <inheritdoc />
    [DataContract (Namespace = "MiviNor.DataContracts.McSubscription")]
    public class McProductDetailInfo : McProductInfo, ZalveRoProductDetailInfo
    {
        /// <inheritdoc />
        [DataMember]
        public bool RequiresValidation { get; set; }

        /// <inheritdoc />
        [DataMember]
        public bool PaymentUpdate { get; set; }
    }
}
