using System;
using System.Globalization;
using System.Linq;
using System.Windows.Media;
using MiviNor.Client.ImageResources;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface.eCommerce;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    /// <summary>
    /// One row of the order list: an order or cart with its header fields as the columns show
    /// them.
    /// </summary>
    public class OrderViewModel : NotifyObject
    {
        public OrderViewModel(IOrder order)
        {
            Order = order;
        }

        public IOrder Order { get; }

        public string OrderTitle => Order.Info.Title;

        /// <summary>
        /// Placed orders show the order icon, quotes the quote icon, and carts the cart icon.
        /// </summary>
        public ImageSource ActionImage
        {
            get
            {
                switch (Order.Info.Status)
                {
                    case OrderStatus.OrderPlaced:
                    case OrderStatus.Submitted:
                        return StaticImageResource.PlaceOrderIcon;
                    case OrderStatus.QuotePlaced:
                    case OrderStatus.QuoteRequested:
                    case OrderStatus.QuoteCreated:
                    case OrderStatus.CstQuotePlaced:
                        return StaticImageResource.PlaceQuoteIcon;
                    default:
                        return StaticImageResource.ShoppingCart;
                }
            }
        }

        public string Status => Order.Info.Status.ToOrderStatusString();

        public string OrderNumber => Order.Info.OrderId.ToString(CultureInfo.InvariantCulture);

        public string PurchaseOrderNumber => Order.Info.PurchaseOrderNo;

        public DateTime CreatedOn => Order.Info.DateCreated;

        /// <summary>Null until the order is submitted.</summary>
        public DateTime? OrderedOn => Order.Info.DateSubmitted;

        public string Description => Order.Info.Description;

        /// <summary>Tells the views that the order's title has changed.</summary>
        public void NotifyOnRename()
        {
            RaisePropertyChanged(nameof(OrderTitle));
        }

        /// <summary>The names of the places the order's items came from, each once.</summary>
        public string Originated => Order.Info.Origins == null ? string.Empty : string.Join(", ", Order.Info.Origins.Select(o => o.OriginName).Distinct());
    }
}
