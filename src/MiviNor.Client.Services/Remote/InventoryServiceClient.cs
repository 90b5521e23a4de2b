/*
 * Acts as the client-side proxy for a remote inventory service. Each method builds either a query
 * string or a request object and hands it to WebAccessor along with ServiceName, which the base
 * constructor receives as "/InventorySystem.svc". Simple and read-style operations use GET, with
 * the caller's current query context encoded in the query string. Operations carrying structured
 * payloads use POST with a request body and a null query string. Most methods pass their optional
 * OnResult callback straight through and return whatever WebAccessor returns, and the class
 * declares no fields of its own.
 */
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.DataContracts;
using MiviNor.DataContracts.InventoryServices;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Oav;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MiviNor.Client.Services.Remote
{
    public class InventoryServiceClient : ServiceClient, IInventoryServiceClient
    {
        /// <summary>
        /// Binds every call on this client to the "/InventorySystem.svc" service path through the
        /// base ServiceClient, which exposes it as ServiceName.
        /// </summary>
        public InventoryServiceClient(IMiviNorClient miviNorClient)
          : base(miviNorClient, "/InventorySystem.svc")
        {
        }

        public IList<DataContractsInterface.InventoryServices.IItemLocalAvailability> GetLocalAvailability(LocalAvailabilityRequest localAvailabilityRequest, OnResult<IList<DataContractsInterface.InventoryServices.IItemLocalAvailability>> onResult = null)
        {
            // The request object travels as the POST body; the null argument means no query string
            // is appended.
            return WebAccessor.Post(ServiceName, "GetLocalAvailability", null, localAvailabilityRequest, onResult);
        }

        public bool ValidateToolBossToken(string token, int inventorySystemId, IApplicationSettings applicationSettings, OnResult<bool> onResult = null)
        {
            // The token is sent inside the POST body rather than in the URL, together with the
            // inventory system id it is checked against.
            var request = new ToolBossRequest
            {
                AuthToken = token,
                InventorySystemId = inventorySystemId
            };

            return WebAccessor.Post(ServiceName, "ValidateToolBossToken", null, request, onResult);
        }

        public IList<DataContractsInterface.InventoryServices.IInventoryInfo> GetCurrentUserInventories(IApplicationSettings applicationSettings, OnResult<IList<DataContractsInterface.InventoryServices.IInventoryInfo>> onResult = null)
        {
            // Only the current query context from the settings is encoded; this operation takes no
            // further parameters.
            var qsb = new Common.DrateDex.QueryStringBuilder(applicationSettings.CurrentQueryContext);

            return WebAccessor.Get<IList<DataContractsInterface.InventoryServices.IInventoryInfo>>(ServiceName, "GetCurrentUserInventories", qsb.ToString(), onResult);
        }

        public bool RefreshCurrentUserInventoryItems(IApplicationSettings applicationSettings, OnResult<bool> onResult = null)
        {
            var qsb = new Common.DrateDex.QueryStringBuilder(applicationSettings.CurrentQueryContext);

            // The refresh is triggered with a GET, and the server's boolean reply is returned as
            // is.
            return WebAccessor.Get<bool>(ServiceName, "RefreshCurrentUserInventoryItems", qsb.ToString(), onResult);
        }

        public IList<DataContractsInterface.InventoryServices.IInventoryItemInfo> GetToolBossItemsForUser(int userInventoryId, IApplicationSettings applicationSettings, OnResult<IList<DataContractsInterface.InventoryServices.IInventoryItemInfo>> onResult = null)
        {
            // Unlike the other calls, this one builds a fixed query context instead of using the
            // settings. It has a brand list holding only Brand.Ecd, metric units, English, false
            // for the flag argument, and SearchBasis.Tools. Only the user inventory id varies per
            // call.
            var request = new ToolBossRequest
            {
                QueryContext = new QueryContextFields(
                    new Common.Core.ThreadSafeCollections.ListThreadSafe<Brand> { Brand.Ecd },
                        Units.Metric, LanguageId.English, false, SearchBasis.Tools),
                UserInventoryId = userInventoryId
            };

            return WebAccessor.Post(ServiceName, "GetToolBossItemsForUser", null, request, onResult);
        }

        public bool DeleteCurrentUserInventories(IList<int> userInventoryIds, IApplicationSettings applicationSettings, OnResult<bool> onResult = null)
        {
            // AddUserInventoryIds appends the ids to the context parameters, so the deletion is
            // requested by GET with all ids in the URL.
            Common.DrateDex.QueryStringBuilder qsb = new Common.DrateDex.QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddUserInventoryIds(userInventoryIds);

            return WebAccessor.Get<bool>(ServiceName, "DeleteCurrentUserInventories", qsb.ToString(), onResult);
        }

        public IList<DataContractsInterface.InventoryServices.IInventoryInfo> AddOrUpdateCurrentUserInventories(IList<DataContractsInterface.InventoryServices.IInventoryInfo> inventories, IApplicationSettings applicationSettings, OnResult<IList<DataContractsInterface.InventoryServices.IInventoryInfo>> onResult = null)
        {
            // Each incoming inventory is rebuilt as a concrete InventoryInfo, and its
            // InventorySystemInfo is copied into a new InventorySystemInfo via CopyPropertiesTo.
            // The serialized request therefore holds only these concrete types, whatever
            // implementation the caller supplied. A null inventories list makes Select throw
            // ArgumentNullException before any request is sent.
            var request = new AddOrUpdateRequest()
            {
                Inventories = inventories.Select(inventoryInfo => new InventoryInfo
                {
                    UserInventoryId = inventoryInfo.UserInventoryId,
                    InventorySystemInfo = inventoryInfo.InventorySystemInfo.CopyPropertiesTo(new InventorySystemInfo()),
                    UserName = inventoryInfo.UserName,
                    UserToken = inventoryInfo.UserToken,
                    InstallPath = inventoryInfo.InstallPath,
                    DisplayItemsInWorkshop = inventoryInfo.DisplayItemsInWorkshop,
                    Priority = inventoryInfo.Priority,
                    InventoryName = inventoryInfo.InventoryName,
                    IsDeletable = inventoryInfo.IsDeletable
                })
                .ToList<DataContractsInterface.InventoryServices.IInventoryInfo>()
            };

            return WebAccessor.Post(ServiceName, "AddOrUpdateCurrentUserInventories", null, request, onResult);
        }

        public virtual IList<DataContractsInterface.InventoryServices.IInventoryItemInfoBase> GetMcInventoryItemsForCurrentUser(IApplicationSettings applicationSettings, Dictionary<Brand, List<long>> objectIdsPerBrand = null, Dictionary<Brand, List<string>> orderNumbersPerBrand = null, OnResult<IList<DataContractsInterface.InventoryServices.IInventoryItemInfoBase>> onResult = null)
        {
            // The query context is copied into a QueryContextFields. Both dictionaries default to
            // null and are passed on unchanged, so a null filter reaches the server as null.
            var request = new McInventoryRequest()
            {
                QueryContext = new QueryContextFields(applicationSettings.CurrentQueryContext),
                ObjectIdsPerBrand = objectIdsPerBrand,
                OrderNumbersPerBrand = orderNumbersPerBrand
            };

            return WebAccessor.Post(ServiceName, "GetMcInventoryItemsForCurrentUser", null, request, onResult);
        }

        public bool AddItemToMcInventoryForCurrentUser(IApplicationSettings applicationSettings, long objectId, string partNumber, Brand brand = Brand.Unknown, OnResult<bool> onResult = null)
        {
            // Brand.Unknown keeps the current query context unchanged. Any other brand builds a
            // new context from the current one with a brand list of just that brand, so passing
            // Brand.Ecd narrows the request to the list {Ecd}. The object id and part number are
            // then appended to the query string.
            Common.DrateDex.QueryStringBuilder qsb = new Common.DrateDex.QueryStringBuilder(
                    brand == Brand.Unknown ? applicationSettings.CurrentQueryContext :
                        new Common.DrateDex.QueryContext(applicationSettings.CurrentQueryContext,
                            new List<Brand> { brand }))
                .AddObjectId(objectId)
                .AddPartNumber(partNumber);

            return WebAccessor.Get<bool>(ServiceName, "AddItemToMcInventoryForCurrentUser", qsb.ToString(), onResult);
        }

        public bool DeleteItemFromMcInventoryForCurrentUser(IApplicationSettings applicationSettings, long objectId, Brand brand = Brand.Unknown, OnResult<bool> onResult = null)
        {
            // The brand is chosen the same way as when adding an item; only the object id is
            // appended here, since removal needs no part number.
            Common.DrateDex.QueryStringBuilder qsb = new Common.DrateDex.QueryStringBuilder(
                    brand == Brand.Unknown ? applicationSettings.CurrentQueryContext :
                        new Common.DrateDex.QueryContext(applicationSettings.CurrentQueryContext,
                            new List<Brand> { brand }))
                .AddObjectId(objectId);

            return WebAccessor.Get<bool>(ServiceName, "DeleteItemFromMcInventoryForCurrentUser", qsb.ToString(), onResult);
        }

        public List<DataContractsInterface.InventoryServices.IInventorySystemInfo> GetInventorySystemTypes(IApplicationSettings appSettings, OnResult<List<DataContractsInterface.InventoryServices.IInventorySystemInfo>> onResult = null)
        {
            var qsb = new Common.DrateDex.QueryStringBuilder(appSettings.CurrentQueryContext);

            // The server operation is named "ListInventorySystems", which differs from this
            // method's name, and the reply is deserialized as a concrete List.
            return WebAccessor.Get<List<DataContractsInterface.InventoryServices.IInventorySystemInfo>>(ServiceName, "ListInventorySystems", qsb.ToString(), onResult);
        }

        public List<DataContractsInterface.InventoryServices.IInventoryItemInfo> GetAllInventoryItemsForCurrentUser(IApplicationSettings applicationSettings, OnResult<List<DataContractsInterface.InventoryServices.IInventoryItemInfo>> onResult = null)
        {
            var qsb = new Common.DrateDex.QueryStringBuilder(applicationSettings.CurrentQueryContext);
            
            // This returns every item across the user's inventories, with the query context as the
            // only parameter.
            return WebAccessor.Get<List<DataContractsInterface.InventoryServices.IInventoryItemInfo>>(ServiceName, "GetAllInventoryItemsForCurrentUser", qsb.ToString(), onResult);
        }

        public virtual List<DataContractsInterface.InventoryServices.IInventoryItemInfoBase> GetPrimaryInventoryItemsForCurrentUser(IApplicationSettings applicationSettings, OnResult<List<DataContractsInterface.InventoryServices.IInventoryItemInfoBase>> onResult = null)
        {
            var qsb = new Common.DrateDex.QueryStringBuilder(applicationSettings.CurrentQueryContext);

            // This has the same shape as the all-items call, but targets the server's
            // primary-inventory operation and base item type.
            return WebAccessor.Get<List<DataContractsInterface.InventoryServices.IInventoryItemInfoBase>>(ServiceName, "GetPrimaryInventoryItemsForCurrentUser", qsb.ToString(), onResult);
        }

        public virtual DataContractsInterface.InventoryServices.IAddInventoryItemResult AddInventoryItem(DataContractsInterface.InventoryServices.IInventoryItemInfo inventoryItemInfo, IApplicationSettings applicationSettings, OnResult<DataContractsInterface.InventoryServices.IAddInventoryItemResult> onResult = null)
        {
            // The direct cast throws InvalidCastException if the caller passes an
            // IInventoryItemInfo that is not an InventoryItemInfo; a null item passes through as
            // null.
            var addInventoryItemRequest = new AddInventoryItemRequest()
            {
                Item = (InventoryItemInfo)inventoryItemInfo,
            };

            return WebAccessor.Post(ServiceName, "AddInventoryItem", null, addInventoryItemRequest, onResult);
        }

        public virtual bool UpdateInventoryItem(DataContractsInterface.InventoryServices.IInventoryItemInfo inventoryItemInfo, string quantity, string customerPartNumber, IApplicationSettings applicationSettings, OnResult<bool> onResult = null)
        {
            var updateInventoryItemRequest = new UpdateInventoryItemRequest()
            {
                Item = (InventoryItemInfo)inventoryItemInfo,
                Quantity = quantity,
                CustomerPartNumber = customerPartNumber
            };

            // Quantity and customer part number are sent as strings alongside the item, with the
            // request and result types given explicitly to the generic Post.
            return WebAccessor.Post<UpdateInventoryItemRequest, bool>(ServiceName, "UpdateInventoryItem", null, updateInventoryItemRequest, onResult);
        }

        public virtual bool UpdateUncatalogedInventoryItem(DataContractsInterface.InventoryServices.IInventoryItemInfo inventoryItemInfo, string description, string catalogNumber, string grade, IApplicationSettings applicationSettings, OnResult<bool> onResult = null)
        {
            // The "as" cast differs from UpdateInventoryItem: an item of another implementation
            // becomes a null Item here instead of throwing.
            var updateInventoryItemRequest = new UpdateUncatalogedInventoryItemRequest()
            {
                Item = inventoryItemInfo as InventoryItemInfo,
                Description = description,
                CatalogNumber = catalogNumber,
                Grade = grade
            };

            return WebAccessor.Post<UpdateUncatalogedInventoryItemRequest, bool>(ServiceName, "UpdateUncatalogedInventoryItem", null, updateInventoryItemRequest, onResult);
        }


        /// <summary>
        /// Deletes the Inventory Items
        /// </summary>
        /// <param name="inventoryItemInfos">Inventory Item data</param>
        /// <param name="applicationSettings">Application Settings needed to determine context of the query</param>
        /// <param name="onResult">Subscribe to a OnResult call back.</param>
        /// <returns>True for success, false otherwise</returns>
        public virtual bool DeleteInventoryItems(List<DataContractsInterface.InventoryServices.IInventoryItemInfo> inventoryItemInfos, IApplicationSettings applicationSettings, OnResult<bool> onResult = null)
        {
            // With the null-conditional operator, a null list yields null InventoryItems. Cast is
            // lazy, so an element that is not an InventoryItemInfo throws InvalidCastException
            // only when ToList enumerates it.
            var deleteInventoryItemsRequest = new DeleteInventoryItemsRequest()
            {
                InventoryItems = inventoryItemInfos?.Cast<InventoryItemInfo>().ToList()
            };

            return WebAccessor.Post<DeleteInventoryItemsRequest, bool>(ServiceName, "DeleteInventoryItems", null, deleteInventoryItemsRequest, onResult);
        }


        public virtual int CopyInventoryItems(List<DataContractsInterface.InventoryServices.IInventoryItemInfo> inventoryItemInfos, int userInventoryId, IApplicationSettings applicationSettings, OnResult<int> onResult = null)
        {
            // The list is converted the same way as for deletion, and the server returns an int
            // result for the copy into the target inventory.
            var copyInventoryItemsRequest = new CopyInventoryItemsRequest()
            {
                Items = inventoryItemInfos?.Cast<InventoryItemInfo>().ToList(),
                UserInventoryId = userInventoryId
            };

            return WebAccessor.Post<CopyInventoryItemsRequest, int>(ServiceName, "CopyInventoryItems", null, copyInventoryItemsRequest, onResult);
        }


        public virtual int AddProductsToInventory(List<DataContractsInterface.IToolProductInfo> productInfos, int userInventoryId, IApplicationSettings applicationSettings, OnResult<int> onResult = null)
        {
            // Products are cast to the concrete ToolProductInfo with the same null-conditional
            // handling, and an int result comes back from the server.
            var addProductsToInventoryRequest = new AddProductsToInventoryRequest()
            {
                ProductInfos = productInfos?.Cast<ToolProductInfo>().ToList(),
                UserInventoryId = userInventoryId
            };

            return WebAccessor.Post<AddProductsToInventoryRequest, int>(ServiceName, "AddProductsToInventory", null, addProductsToInventoryRequest, onResult);
        }

        public Stream GenerateImportItemsTemplate(OnResult<Stream> onResult = null)
        {
            // The URL is ServiceName plus "/GenerateImportItemsTemplate?" with no parameters. The
            // result is delivered only as the returned Stream, because onResult is not passed to
            // DownloadData.
            return WebAccessor.DownloadData(ServiceName + "/GenerateImportItemsTemplate?", null, null);
        }

        public virtual DataContractsInterface.InventoryServices.IImportInventoryItemsResult ImportInventoryItems(int userInventoryId, List<DataContractsInterface.InventoryServices.IInventoryLineItem> inventoryLineItems, IApplicationSettings applicationSettings, OnResult<DataContractsInterface.InventoryServices.IImportInventoryItemsResult> onResult = null)
        {
            // There is no null-conditional here, so a null inventoryLineItems makes Cast throw
            // ArgumentNullException. Elements that are not InventoryLineItem fail on ToList, and
            // the current query context is copied in beside the target inventory id.
            var importInventoryItemsRequest = new ImportInventoryItemsRequest()
            {
                QueryContext = new QueryContextFields(applicationSettings.CurrentQueryContext),
                Items = inventoryLineItems.Cast<InventoryLineItem>().ToList(),
                UserInventoryId = userInventoryId
            };

            // The server's reply is deserialized as the import result interface and returned
            // unchanged.
            return WebAccessor.Post<ImportInventoryItemsRequest, DataContractsInterface.InventoryServices.IImportInventoryItemsResult>(ServiceName, "ImportInventoryItems", null, importInventoryItemsRequest, onResult);
        }
    }
}
