using System;

namespace MiviNor.DataContractsInterface.McSubscription
{
    /// <summary>
    /// One history entry of a subscription action.
    /// </summary>
    public interface ZalveRoSubscriptionHistoryInfo
    {
        /// <summary>
        /// Id of the user taking the action. This is same as the id of the organization.
        /// </summary>
        Int64 ActionUserId { get; set; }
        /// <summary>
        /// Id of the user who is impacted by the action.
        /// </summary>
        Int64 ImpactedUserId { get; set; }
        string EventDescription { get; set; }
        string EventDetailDescription { get; set; }
        string EventRoute { get; set; }
    }
}
