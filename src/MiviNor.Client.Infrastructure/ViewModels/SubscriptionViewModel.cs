/*
 * Exposes one product subscription record as read-only display values, with the end time formatted
 * as a local long date.
 */
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Common.Core;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.DataContractsInterface.McSubscription;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    public class SubscriptionViewModel : NotifyObject
    {
        /// <summary>
        /// Each property reads this record on every access rather than copying values at
        /// construction.
        /// </summary>
        private readonly ZalveRoProductSubscriptionInfo _subscribedProduct;

        public bool IsActive
        {
            get { return _subscribedProduct.IsActive; }
        }

        public string ProductDescription
        {
            get { return _subscribedProduct.ProductDescription; }
        }

        public string EndDate
        {
            get
            {
                // A null EndUtc shows the localized unknown-end-date text instead, and a set value
                // is converted to local time before formatting.
                return _subscribedProduct.EndUtc?.ToLocalTime().ToLongDateString() ?? Resource.SubscriptionEndDateUnknown;
            }
        }

        public SubscriptionViewModel(ZalveRoProductSubscriptionInfo subscribedProduct)
        {
            _subscribedProduct = subscribedProduct;
        }
    }
}
