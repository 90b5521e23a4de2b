/*
 * Subscription state of one product. It extends McProductInfo with lifecycle dates, capability
 * flags, an organization product id, a nested request, and provider and subscription references.
 */
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.Enumerations.Subscr;
using System;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.McSubscription
{
    [DataContract(Namespace = "MiviNor.DataContracts.McSubscription")]
    public class McProductSubscriptionInfo : McProductInfo, ZalveRoProductSubscriptionInfo
    {
        [DataMember]
        public bool IsActive { get; set; }

        /// <summary>
        /// The four dates are nullable, so any of them can be absent and arrive as null rather than
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? BeginUtc { get; set; }

        [DataMember]
        public DateTime? PaidThruUtc { get; set; }

        [DataMember]
        public DateTime? EndUtc { get; set; }

        [DataMember]
        public DateTime? TentativeCancellationDate { get; set; }

        /// <summary>
        /// These booleans are separate members. None is computed from the dates in this class, so
        /// the sender sets each one.
        /// </summary>
        [DataMember]
        public bool IsUpgradeable { get; set; }

        [DataMember]
        public bool CanChangeFrequency { get; set; }

        [DataMember]
        public bool IsRenewable { get; set; }

        [DataMember]
        public bool IsPaymentRequiredOnRenew { get; set; }

        [DataMember]
        public bool IsCancellable { get; set; }

        [DataMember]
        public long OrganizationProductId { get; set; }

        /// <summary>
        /// Typed by interface, so a concrete type such as McProductRequestInfo has to be known to
        /// the serializer for this member to deserialize.
        /// </summary>
        [DataMember]
        public ZalveRoProductRequestInfo RequestInfo { get; set; }

        [DataMember]
        public Provider SubscriptionProvider { get; set; }

        [DataMember]
        public string SubscriptionId { get; set; }

        [DataMember]
        public bool PaymentProcessing { get; set; }
    }
}
