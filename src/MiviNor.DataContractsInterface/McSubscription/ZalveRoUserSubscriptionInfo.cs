using MiviNor.DataContractsInterface.User;

namespace MiviNor.DataContractsInterface.McSubscription
{
    /// <summary>
    /// User and the organization's subscription information contained together.
    /// Used in mc subscription service contract.
    /// </summary>
    public interface ZalveRoUserSubscriptionInfo
    {
        /// <summary>
        /// User whose organization's subscriptions are given.
        /// </summary>
        IUserInfo UserInfo { get; set; }
        ZalveRoSubscriptionInfo SubscriptionInfo { get; }
    }
}
