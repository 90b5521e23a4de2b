/*
 * Builds the signed-in user's product subscription list when the view is entered, and opens a
 * configured management URL on request. Enter reads the user from the shared context and wraps
 * each product info in a SubscriptionViewModel. It then raises a change notification for the new
 * list. Leave does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Common.Core;
using MiviNor.Enumerations.Data;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    public class UserSubscriptionContainerViewModel : NotifyObject, IViewEnterOrLeave
    {
        private readonly IContext _context;

        private SimpleCommand _manageSubscription;
        /// <summary>
        /// Cached on first access so all bindings share one command.
        /// </summary>
        public SimpleCommand ManageSubscriptionCommand => _manageSubscription ?? (_manageSubscription = new SimpleCommand(OnManageSubscription));

        /// <summary>
        /// Stays null until Enter finds a user with subscription info.
        /// </summary>
        private List<SubscriptionViewModel> _subscribedProducts;
        /// <summary>
        /// The list is replaced rather than changed in place, with a change notification for it.
        /// </summary>
        public List<SubscriptionViewModel> SubscribedProducts => _subscribedProducts;

        public void Enter(object obj)
        {
            IUser user = _context.GetUser();

            // With no user or no subscription info, the previous list is kept and no notification
            // is raised.
            if (user?.UserSubscriptionInfo != null)
            {
                var mcUserSubscriptionInfo = user.UserSubscriptionInfo;

                // Each Enter rebuilds the list from scratch, so entering again does not duplicate
                // entries.
                _subscribedProducts = new List<SubscriptionViewModel>();
                _subscribedProducts.AddRange(mcUserSubscriptionInfo.SubscriptionInfo.McProductInfos.Select(p => {
                    return new SubscriptionViewModel(p);
                }));
                RaisePropertyChanged(() => SubscribedProducts);
            }
        }

        public void Leave()
        {
        }

        public UserSubscriptionContainerViewModel(IContext context)
        {
            _context = context;
        }

        //Launch a subscription url (as defined in private label settings, opens to cancel/manage subscription for user)
        private void OnManageSubscription(object obj)
        {
            // The null-conditional yields null when the context returns no configuration.
            string url = _context.Get<IApplicationConfiguration>()?.AppIdentity.GetPrivateLabelSettingValue(ClientAppPrivateLabelSettingType.UserSubscriptionManageUrl);

            // With no usable URL configured, nothing is launched.
            if (url.IsNullOrEmptyOrWhiteSpace()) return;
            ProcessMobile.Start(url);

        }
    }
}
