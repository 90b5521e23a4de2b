/*
 * Declares order and account calls. On the order side it can add items, copy, merge, split, count,
 * read info, send and export orders. It also exports a cart, manages purchasing accounts, and
 * validates, saves, authenticates and lists Jaldetia user and customer accounts. Calls return
 * their result directly and, except ExportOrders, also take an optional callback; that callback is
 * named cb, result or pa depending on the member. Several calls take concrete data contract
 * classes as input yet return interfaces.
 */
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContracts.PurchasingAccount;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.DataContractsInterface.PurchasingAccount;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface.PurchasingAccount;
using MiviNor.Interface.eCommerce;
using System.Collections.Generic;
using System.IO;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IECommerceServiceClient : IServiceClient
    {
        /// <summary>
        /// This AddItemsToOrder overload takes raw ids: tool and misc item ids as lists, and spare
        /// parts and products as per-brand dictionaries of object ids. Every list and dictionary
        /// defaults to null, and originType defaults to ItemOriginType.Manual.
        /// </summary>
        IAddItemsToOrderResult AddItemsToOrder(long orderId, IApplicationSettings applicationSettings, ItemOriginType originType = ItemOriginType.Manual, List<long> toolItemIds = null, List<long> miscItemIds = null, Dictionary<Brand, List<long>> sparePartObjectIds = null, Dictionary<Brand, List<long>> productObjectIds = null, List<IInventoryItemInfo> inventoryItems = null, OnResult<IAddItemsToOrderResult> cb = null);
        /// <summary>
        /// This overload takes IAddItemByIdContext lists for the same four item kinds. Passing a
        /// named argument such as toolItems or toolItemIds picks between the two overloads.
        /// </summary>
        IAddItemsToOrderResult AddItemsToOrder(long orderId, IApplicationSettings applicationSettings, ItemOriginType originType = ItemOriginType.Manual, List<IAddItemByIdContext> toolItems = null, List<IAddItemByIdContext> miscItems = null, List<IAddItemByIdContext> spareParts = null, List<IAddItemByIdContext> products = null, List<IInventoryItemInfo> inventoryItems = null, OnResult<IAddItemsToOrderResult> cb = null);
        /// <summary>
        /// Takes the brands, credentials and the existing account info; isForCustomTool defaults to
        /// false.
        /// </summary>
        IJaldetiaUserAccountInfo AuthenticateJaldetiaUserAccount(IApplicationSettings applicationSettings, List<Brand> brands, ICredentialsBase credentials, IJaldetiaUserAccountInfo accountInfo, bool isForCustomTool = false, OnResult<IJaldetiaUserAccountInfo> result = null);
        /// <summary>
        /// Returns the id of the copied order as a long.
        /// </summary>
        long CopyOrder(long orderId, IApplicationSettings applicationSettings, OnResult<long> cb = null);
        /// <summary>
        /// Purchasing accounts are deleted by passing an IPurchasingAccountInfoExt rather than an
        /// id.
        /// </summary>
        bool DeletePurchasingAccount(IApplicationSettings applicationSettings, IPurchasingAccountInfoExt purchasingAccountInfoExt, OnResult<bool> result = null);
        IECommerceServiceResult ExportCart(IApplicationSettings applicationSettings, List<Brand> shoppingCartBrands, long orderId, IJaldetiaCustomerAccountInfo customerAccountInfo, OnResult<IECommerceServiceResult> result = null);
        /// <summary>
        /// ExportOrders takes no callback and returns a Stream; filePath is passed alongside the
        /// order ids.
        /// </summary>
        Stream ExportOrders(List<long> orderIds, IApplicationSettings applicationSettings, string filePath);
        IList<IJaldetiaUserInfo> GetJaldetiaUserInfos(IApplicationSettings applicationSettings, IJaldetiaCustomerAccountInfo jaldetiaCustomerAccountInfo, OnResult<IList<IJaldetiaUserInfo>> result = null);
        /// <summary>
        /// requests and orderItemIds default to null, so a caller may omit them.
        /// </summary>
        IECommerceServiceResult GetOrderInfo(IApplicationSettings applicationSettings, long orderId, ICredentialsBase credentials, List<Brand> brands, IList<OrderInfoRequests> requests = null, List<long> orderItemIds = null, OnResult<IECommerceServiceResult> cb = null);
        int GetOrderItemCount(long orderId, IApplicationSettings applicationSettings, OnResult<int> cb = null);
        /// <summary>
        /// Account types come back as a list of short codes; this member's callback is named pa.
        /// </summary>
        List<short> GetPurchasingAccountTypes(IApplicationSettings applicationSettings, OnResult<List<short>> pa = null);
        IPurchasingAccounts GetPurchasingAccountsForCurrentUser(IApplicationSettings applicationSettings, OnResult<IPurchasingAccounts> result = null);
        IECommerceServiceResult LinkPurchasingAccountToOrder(IApplicationSettings applicationSettings, long orderId, ICredentialsBase credentials, IJaldetiaUserAccountInfo jaldetiaUserAccountInfo, IJaldetiaCustomerAccountInfo jaldetiaCustomerAccountInfo, OnResult<IECommerceServiceResult> result = null);
        /// <summary>
        /// MergeOrders returns one long order id. SplitOrders, below, returns a list of ids. Both
        /// take deleteSourceOrders to say whether the inputs are removed.
        /// </summary>
        long MergeOrders(List<long> orderIds, bool deleteSourceOrders, IApplicationSettings applicationSettings, OnResult<long> cb = null);
        /// <summary>
        /// The SaveAndValidate calls take the concrete JaldetiaCustomerAccountInfo and
        /// JaldetiaUserAccountInfo classes and return interfaces. The Validate calls further down
        /// have the same shape.
        /// </summary>
        IJaldetiaCustomerAccountInfo SaveAndValidateJaldetiaCustomerAccount(IApplicationSettings applicationSettings, JaldetiaCustomerAccountInfo accountInfo, OnResult<IJaldetiaCustomerAccountInfo> result = null);
        IJaldetiaUserAccountInfo SaveAndValidateJaldetiaUserAccount(IApplicationSettings applicationSettings, JaldetiaUserAccountInfo accountInfo, OnResult<IJaldetiaUserAccountInfo> result = null);
        /// <summary>
        /// One ISendOrderRequest yields a list of ISendOrderResult.
        /// </summary>
        List<ISendOrderResult> SendOrders(ISendOrderRequest request, IApplicationSettings applicationSettings, OnResult<List<ISendOrderResult>> cb = null);
        List<long> SplitOrders(List<long> orderIds, bool deleteSourceOrders, IApplicationSettings applicationSettings, OnResult<List<long>> cb = null);
        /// <summary>
        /// Takes the concrete PurchasingAccounts class and returns IPurchasingAccounts.
        /// </summary>
        IPurchasingAccounts UpsertPurchasingAccounts(IApplicationSettings applicationSettings, PurchasingAccounts purchasingAccounts, OnResult<IPurchasingAccounts> result = null);
        IJaldetiaCustomerAccountInfo ValidateJaldetiaCustomerAccount(IApplicationSettings applicationSettings, JaldetiaCustomerAccountInfo accountInfo, OnResult<IJaldetiaCustomerAccountInfo> result = null);
        IJaldetiaUserAccountInfo ValidateJaldetiaUserAccount(IApplicationSettings applicationSettings, JaldetiaUserAccountInfo accountInfo, OnResult<IJaldetiaUserAccountInfo> result = null);
    }
}
