/*
 * Mutable request that UserECommerce.SendOrders hands straight to the order manager; it has no
 * constructor, so callers fill in the orders, email, user message and send mode.
 */
using System.Collections.Generic;
using MiviNor.Interface.eCommerce;
using MiviNor.Enumerations.Constants;

namespace MiviNor.Data.eCommerce
{
    public class SendOrderRequest: ISendOrderRequest
    {
        public List<IOrderInfoExtended> OrderInfoList { get; set; }
        public IOrderInfoExtended OrderInfo { get; set; }
        public string EmailAddress { get; set; }
        public string EmailUserMessage { get; set; }
        public SendOrderMode SendOrderMode { get; set; }
    }
}
