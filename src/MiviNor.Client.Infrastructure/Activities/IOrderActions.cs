/*
 * Declares shopping cart and order commands. These cover showing and managing carts, sending and
 * closing orders, checking cart item limits, exporting, quotes, custom tool requests and checkout
 * with purchasing accounts.
 */
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.PurchasingAccount;
using MiviNor.Client.Services.Tasks;
using System.Collections.Generic;

namespace MiviNor.Client.Infrastructure.Activities
{
    public interface IOrderActions
    {
        void ShowShoppingCart(IOrder order);

        void ShowShoppingCartInInitStatus(IOrder order);

        void ShowCartManagement();

        void SendOrders(List<IOrder> ordersToSend);
        void CloseOrder(IOrder order);

        /// <summary>
        /// numberOfItemsToBeAdded defaults to 0, so a call without it passes no pending items.
        /// </summary>
        bool ShoppingCartMaximumReached(int numberOfItemsToBeAdded = 0);
        int GetCurrentOrderItemsCount();
        bool NotifyMaximumOrderItemsInCartExceeded();

        /// <summary>
        /// Returns a TaskBase, matching the other long-running operations in these interfaces.
        /// </summary>
        TaskBase ExportShoppingCartOrder(List<IOrder> ordersToExport, string filePath);
        /// <summary>
        /// RequestQuote returns an IOperationResult carrying IOrderInfo, while SendQuoteFile only
        /// reports a bool.
        /// </summary>
        IOperationResult<IOrderInfo> RequestQuote(IOrder order, string emailAddress);
        bool SendQuoteFile(IOrder order, string emailAddress);
        void CreateCustomToolRequest(ICatalogCustomToolRequest customToolRequest, Brand brand);
        void ShowCheckoutPurchasingAccounts(IOrder order);
        void RequestQuoteFromDistributor(IOrder order);
    }
}
