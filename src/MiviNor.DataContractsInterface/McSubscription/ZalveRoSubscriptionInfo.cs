/*
 * A read-only flag plus the list of product subscriptions.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.McSubscription
{
    public interface ZalveRoSubscriptionInfo
    {
        bool ReadOnly { get; }
        List<ZalveRoProductSubscriptionInfo> McProductInfos { get; }
    }
}
