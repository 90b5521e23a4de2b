/*
 * Serves as a clickable account-type entry that starts a quote request to a distributor for one
 * order. The captions and image go to the base class. The constructor resolves the activity from
 * the context once, and keeps the order. Each click then uses both: it records an analytics event,
 * switches the shopping cart into quote-request mode, and passes the stored order to the order
 * actions.
 */
namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    using System.Windows.Input;
    using System.Windows.Media;
    using MiviNor.Client.Infrastructure.Activities;
    using MiviNor.Client.Infrastructure.Analytics;
    using MiviNor.Client.Infrastructure.Commands;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Enumerations.Mcd;
    using MiviNor.Interface;
    using MiviNor.Interface.eCommerce;

    /// <summary>
    /// The class which represents the Request Quote from distributor ViewModel.
    /// </summary>
    public class RequestQuoteFromDistributorViewModel : AccountTypeViewModel
    {
        private ICommand _clickCommand;

        private readonly IActivity _activity;

        private readonly IOrder _order;

        /// <summary>
        /// Gets the ClickCommand
        /// </summary>
        public override ICommand ClickCommand
        {
            get
            {
                // The command is created on first access and cached, so every later read returns
                // the same instance.
                return _clickCommand ?? (_clickCommand = new SimpleCommand(OnClick));
            }
        }

        /// <summary>
        /// Called when [click].
        /// </summary>
        /// <param name="obj">The object.</param>
        private void OnClick(object obj)
        {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(
                AnalyticsActivityName.Order_Search,
                AnalyticsActivityName.ReviewOrder,
                null,
                null);
            _activity.ApplicationActions.SetShoppingCartMode(ShoppingCartMode.RequestQuote);
            _activity.OrderActions.RequestQuoteFromDistributor(_order);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RequestQuoteFromDistributorViewModel"/> class.
        /// </summary>
        public RequestQuoteFromDistributorViewModel(IContext context, IOrder order, string mainCaption, string subCaption, ImageSource imageSource)
            : base(context, mainCaption, subCaption, imageSource)
        {
            // A null context throws here, because Get is called on it directly.
            _activity = context.Get<IActivity>();
            // The order is stored without a null check and is passed unchanged on every click.
            _order = order;
        }
    }
}
