/*
 * Collects an order's price totals and currency, optionally with per-item price and availability
 * results keyed by a long identifier.
 */
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Interface.eCommerce;
using System.Collections.Generic;

namespace MiviNor.Data.eCommerce
{
    public class OrderPriceInformation : IOrderPriceInformation
    {
        #region Constructors
       
        /// <summary>
        /// Builds totals only; OrderItemsPriceInformation stays null unless it is assigned later
        /// through its public setter.
        /// </summary>
        public OrderPriceInformation(long orderId, decimal subtotal, decimal total, decimal shippingCosts, decimal taxes, string currency)
        {
            OrderId = orderId;
            Subtotal = subtotal;
            Total = total;
            ShippingCosts = shippingCosts;
            Taxes = taxes;
            Currency = currency;
        }

        /// <summary>
        /// Copies the six header values from orderInfo through the first constructor, then attaches
        /// the per-item dictionary as given; a null orderInfo throws in the chained call.
        /// </summary>
        public OrderPriceInformation(IOrderInfo orderInfo,
            Dictionary<long, IPriceAndAvailability> itemsPriceInformation)
        : this(orderInfo.OrderId, orderInfo.Subtotal, orderInfo.Total, orderInfo.ShippingCosts, orderInfo.Taxes, orderInfo.Currency)
        {
            OrderItemsPriceInformation = itemsPriceInformation;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Only OrderId is fixed after construction; the amounts and currency stay writable.
        /// </summary>
        public long OrderId { get; private set; }
        public decimal Total { get; set; }
        public decimal Subtotal { get; set; }
        public decimal Taxes { get; set; }
        public decimal ShippingCosts { get; set; }
        public string Currency { get; set; }
        public Dictionary<long, IPriceAndAvailability> OrderItemsPriceInformation { get; set; }
        #endregion
    }
}
