using System;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.McSubscription;

namespace MiviNor.DataContracts.McSubscription
{
    /// <inheritdoc />
    [DataContract (Namespace = "MiviNor.DataContracts.McSubscription")]
    public class McProductSubscriptionInfo : McProductInfo, ZalveRoProductSubscriptionInfo
    {
        /// <inheritdoc />
        [DataMember]
        public bool IsActive { get; set; }

        /// <inheritdoc />
        [DataMember]
        public DateTime? BeginUtc { get; set; }

        /// <inheritdoc />
        [DataMember]
        public DateTime? PaidThruUtc { get; set; }

        /// <inheritdoc />
        [DataMember]
        public DateTime? EndUtc { get; set; }

        /// <inheritdoc />
        [DataMember]
        public bool IsUpgradeable { get; set; }

        /// <inheritdoc />
        [DataMember]
        public bool IsRenewable { get; set; }

        /// <inheritdoc />
        [DataMember]
        public bool IsCancellable { get; set; }
    }
}
