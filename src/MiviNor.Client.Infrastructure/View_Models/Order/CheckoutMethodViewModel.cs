/*
 * Backs one selectable checkout option on the base account-type tile: clicking it runs a lazily
 * created command that records an analytics event for self pickup or shipping, then passes this
 * option's method and the full cart mode to a callback given at construction.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Mcd;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    public class CheckoutMethodViewModel : AccountTypeViewModel
    {
        ICommand _clickCommand;
        
        readonly CheckoutMethod _method;
        public CheckoutMethod Method
        {
            get { return _method; }
        }

        public override ICommand ClickCommand
        {
            // The command is created on first access and reused afterwards, so every binding
            // shares one instance.
            get { return _clickCommand ?? (_clickCommand = new SimpleCommand(OnClick)); }
        }

        /// <summary>
        /// OnClick ignores the bool this callback returns.
        /// </summary>
        readonly Func<CheckoutMethod, ShoppingCartMode, bool> _onCheckoutMethodFunc;

        public CheckoutMethodViewModel(IContext context, string mainCaption, string subCaption,
            ImageSource imageSource, Func<CheckoutMethod, ShoppingCartMode, bool> onCheckoutMethodFunc, CheckoutMethod method)
            : base(context, mainCaption, subCaption, imageSource)
        {
            _method = method; 
            _onCheckoutMethodFunc = onCheckoutMethodFunc;
        }

        void OnClick(object obj)
        {
            // Only SelfPickup and ShipProducts are tracked; any other method skips analytics but
            // still reaches the callback.
            if (_method == CheckoutMethod.SelfPickup)
            {
                AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.SelfPickUpChosen, AnalyticsActivityName.CheckoutMethodPage);
            }
            else if (_method == CheckoutMethod.ShipProducts)
            {
                AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.ShippingChosen, AnalyticsActivityName.CheckoutMethodPage);
            }

            // With a null callback, a click only records analytics.
            if (_onCheckoutMethodFunc != null)
                _onCheckoutMethodFunc(Method, ShoppingCartMode.Full);
        }
    }
}
