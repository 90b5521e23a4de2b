/*
 * Subscription contract. It has two flags: whether the subscription feature is on, and whether the
 * user may start a free trial. It also has a setter for the available product details and a getter
 * for the trial product.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface.McSubscription;

namespace MiviNor.Client.Infrastructure.Services
{
    public interface ISubscriptionFeatureService
    {
        bool IsSubscriptionFeatureEnabled { get; }
        bool CanUserStartFreeTrial { get; }
        void SetAvailableProductInfosForSubscription(IList<ZalveRoProductDetailInfo> availMcProductDetailInfos);
        ZalveRoProductDetailInfo GetMcTrialProduct();
    }
}
