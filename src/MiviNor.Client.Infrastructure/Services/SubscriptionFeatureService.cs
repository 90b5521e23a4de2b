/*
 * Tracks whether the subscription feature is on and which subscription products are available. The
 * product list starts unset and is supplied later through SetAvailableProductInfosForSubscription.
 * Both GetMcTrialProduct and CanUserStartFreeTrial read whatever list was stored last.
 */
#region Using Directives

using System.Linq;

using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.Enumerations.Subscr;

using System.Collections.Generic;

#endregion // Using Directives

namespace MiviNor.Client.Infrastructure.Services
{
    public class SubscriptionFeatureService : ISubscriptionFeatureService
    {
        /// <summary>
        /// Set only by the constructor; it is false when no argument is given.
        /// </summary>
        public bool IsSubscriptionFeatureEnabled { get; }

        /// <summary>
        /// This is computed on every read, so it changes as soon as a new product list is set.
        /// </summary>
        public bool CanUserStartFreeTrial
        {
            get
            {
                return GetMcTrialProduct() != null;
            }
        }

        public SubscriptionFeatureService(bool isSubscriptionFeatureEnabled = false)
        {
            IsSubscriptionFeatureEnabled = isSubscriptionFeatureEnabled;
        }

        public void SetAvailableProductInfosForSubscription(IList<ZalveRoProductDetailInfo> availMcProductDetailInfos)
        {
            // The caller's list reference is stored as is, and passing null returns the service to
            // the no-trial state.
            _availableSubscriptionProductInfos = availMcProductDetailInfos;
        }

        private IList<ZalveRoProductDetailInfo> _availableSubscriptionProductInfos;

        public ZalveRoProductDetailInfo GetMcTrialProduct()
        {
            if (_availableSubscriptionProductInfos == null)
            {
                return null;
            }

            // If several products have the McTrial id, the first in list order wins. If none
            // match, the result is null.
            return _availableSubscriptionProductInfos.FirstOrDefault(p => p.ProductId == ProductId.McTrial);
        }
    }
}
