using MiviNor.Enumerations.Subscr;
using System;

namespace MiviNor.DataContractsInterface.McSubscription
{
    /// <summary>
    /// Product as subscribed, with dates and allowed actions.
    /// </summary>
    public interface ZalveRoProductSubscriptionInfo : ZalveRoProductInfo
    {
        bool IsActive { get; }
        DateTime? BeginUtc { get; }
        /// <summary>
        /// Date up to which the subscription is paid.
        /// </summary>
        DateTime? PaidThruUtc { get; }
        DateTime? EndUtc { get; }
        /// <summary>
        /// As Tentative in the name implies this may not be really the exact date of cancellation.
        /// It is just for the user's information.
        /// </summary>
        DateTime? TentativeCancellationDate { get; }
        bool IsUpgradeable { get; }
        bool CanChangeFrequency { get; }
        bool IsRenewable { get; }
        bool IsPaymentRequiredOnRenew { get; }
        bool IsCancellable { get; }
        long OrganizationProductId { get; }
        ZalveRoProductRequestInfo RequestInfo { get; }
        Provider SubscriptionProvider { get; }
        /// <summary>
        /// Subscription id at SubscriptionProvider.
        /// </summary>
        string SubscriptionId { get; }
        bool PaymentProcessing { get; }
    }
}
