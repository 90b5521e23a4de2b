/*
 * Order delegates. One reports changed recipient and shipping details, one reports a changed order
 * item's quantity and part order number, and one asks for a refresh starting from a shopping cart
 * node.
 */
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.DataContractsInterface.eCommerce;
using System.Collections.Generic;


namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    public delegate void OnOrderDetailsModifiedHandler(IRecipientInfo recipientInfo, IShippingAddress address);

    /// <summary>
    /// orderItemIds defaults to null, so a caller may pass only the single orderItemId.
    /// </summary>
    public delegate void OrderItemModifiedEventHandler(long orderItemId, int quantity, string partOrderNumber, List<long> orderItemIds = null);
    public delegate void RefreshPnAEventHandler(ShoppingCartNodeViewModel sourceNode);
}
