/*
 * Exposes the user's inventory data by combining two sources: an in-memory cache of ToolBoss and
 * MatrixControl inventories, and direct calls to the inventory service client, passing the shared
 * application settings on each call. LoadInventoryCache feeds GetCurrentUserInventories(false)
 * into InventorySystemCache.Load, which fetches the service list and rebuilds the cache in the
 * background. The ToolBoss lookups, the cached inventory list and both CanRequest flags read what
 * that load built. Customer part number lookups try the ToolBoss cache first and fall back to a
 * service query for MC inventory items.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Data;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.Provider;
using Enum = MiviNor.Enumerations.Enum;

namespace MiviNor.API.Provider
{
    public class InventoryDataProvider : DataProviderBase, IInventoryDataProvider, IDataServiceProvider
    {
        /// <summary>
        /// Public, static and mutable, so one setting covers every provider instance;
        /// GetInventorySystemTypes reads it on each call rather than once.
        /// </summary>
        public static bool IsMatrixInventorySystemEnabled = true;

        /// <summary>
        /// Built in the constructor, so each provider owns its own cache; that cache's
        /// user-inventory list is static and therefore shared across instances.
        /// </summary>
        private readonly InventorySystemCache _inventorySystemCache;
        private readonly IInventoryServiceClientWrapper _inventoryServiceClient;
        /// <summary>
        /// Filled on the first GetInventorySystemTypes call and kept for the provider's lifetime;
        /// nothing here clears it.
        /// </summary>
        private List<IInventorySystemInfo> _inventorySystemTypesInfosCache;

        /// <summary>
        /// Becomes true only after a load has built at least one ToolBoss cache, so it stays false
        /// before LoadInventoryCache has run and finished.
        /// </summary>
        public bool CanRequestLocalAvailability
        {
            get { return _inventorySystemCache.CanRequestLocalAvailability; }
        }

        /// <summary>
        /// True once a load has kept at least one MatrixControl inventory whose executable path
        /// passed validation.
        /// </summary>
        public bool CanRequestMatrixLocalAvailability
        {
            get { return _inventorySystemCache.CanRequestMatrixLocalAvailability; }
        }

        public InventoryDataProvider(IToolSelectionClient toolClient, IInventoryServiceClientWrapper inventoryClient, IApplicationSettings applicationSettings)
            : base(toolClient, applicationSettings)
        {
            _inventoryServiceClient = inventoryClient;
            _inventorySystemCache = new InventorySystemCache(toolClient, applicationSettings);
        }

        public IList<IItemLocalAvailability> GetLocalAvailability(IInventorySystemInfo inventorySystemInfo, Dictionary<Enum.Brand, List<long>> brandToObjectIds, List<IToolProductInfo> productInfos)
        {
            return _inventoryServiceClient.GetLocalAvailability(inventorySystemInfo, brandToObjectIds, productInfos, AppSettings);
        }

        public Dictionary<string, Dictionary<IInventoryInfo, IOperationResult<IAvailabilityInfo>>> GetMatrixLocalAvailability(List<string> orderNumbers, string brandSupplierCode)
        {
            return _inventorySystemCache.GetMatrixLocalAvailability(orderNumbers, brandSupplierCode);
        }

        public bool ValidateToolBossToken(string token, int inventorySystemId)
        {
            return _inventoryServiceClient.ValidateToolBossToken(token, inventorySystemId, AppSettings);
        }

        /// <summary>
        /// The cache calls the passed method with false, so each load goes to the service and drops
        /// inventories of disabled systems. A call made while a load is running returns at once,
        /// even when waitUntilCompletes is true.
        /// </summary>
        public void LoadInventoryCache(bool waitUntilCompletes = false)
        {
            _inventorySystemCache.Load(GetCurrentUserInventories, waitUntilCompletes);
        }

        public IInventoryItemInfo FindToolBossItem(long objectId, Enum.Brand brand)
        {
            return _inventorySystemCache.FindToolBossItem(objectId, brand);
        }

        public IInventoryItemInfo FindToolBossItem(string orderNumber, Enum.Brand brand)
        {
            return _inventorySystemCache.FindToolBossItem(orderNumber, brand);
        }

        /// <summary>
        /// Both branches keep only inventories whose system is enabled, and ToList hands back a new
        /// list. With fromCache true and no finished load yet, the result is empty.
        /// </summary>
        public IList<IInventoryInfo> GetCurrentUserInventories(bool fromCache)
        {
            if (!fromCache)
            {
                return _inventoryServiceClient.GetCurrentUserInventories(AppSettings).Where(x => x.InventorySystemInfo.IsEnabled).ToList();
            }

            return _inventorySystemCache.GetCurrentUserInventoriesCache().Where(x => x.InventorySystemInfo.IsEnabled).ToList();
        }

        public bool RefreshCurrentUserInventoryItems()
        {
            return _inventoryServiceClient.RefreshCurrentUserInventoryItems(AppSettings);
        }

        public bool DeleteCurrentUserInventories(IList<int> userInventoryIds)
        {
            return _inventoryServiceClient.DeleteCurrentUserInventories(userInventoryIds, AppSettings);
        }

        public IList<IInventoryInfo> AddOrUpdateCurrentUserInventories(IList<IInventoryInfo> inventories)
        {
            return _inventoryServiceClient.AddOrUpdateCurrentUserInventories(inventories, AppSettings);
        }

        /// <summary>
        /// The ToolBoss cache is checked first and the service is queried only on a miss. The
        /// ToolBoss cache returns null while a load holds its lock, so during a reload such items
        /// are looked up through the service instead.
        /// </summary>
        public ICustomerPartNumberInfo GetCustomerPartNumber(long objectId, Enum.Brand brand)
        {
            IInventoryItemInfoBase item = FindToolBossItem(objectId, brand);
            // Captured before the fallback, so an item found only in the MC inventory is reported
            // with this flag false.
            bool isToolBossItem = item != null;
            if (item == null)
            {
                item = FindMcInventoryItem(objectId, brand);
            }

            // An item missing from both sources still produces a result, with an empty item
            // number.
            string itemNumber = item != null ? item.ItemNumber : "";
            return new CustomerPartNumberInfo(objectId, string.Empty, itemNumber, brand, isToolBossItem);
        }

        public ICustomerPartNumberInfo GetCustomerPartNumber(string orderNumber, Enum.Brand brand)
        {
            IInventoryItemInfoBase item = FindToolBossItem(orderNumber, brand);
            bool isToolBossItem = item != null;
            if (item == null)
            {
                item = FindMcInventoryItem(orderNumber, brand);
            }

            string itemNumber = item != null ? item.ItemNumber : "";
            // This overload has no object id and passes 0L; the object-id overload passes an empty
            // order number instead.
            return new CustomerPartNumberInfo(0L, orderNumber, itemNumber, brand, isToolBossItem);
        }

        /// <summary>
        /// Only ToolBoss hits are returned, so ids without a match are left out and the result can
        /// be shorter than the input.
        /// </summary>
        public IList<ICustomerPartNumberInfo> GetCustomerPartNumbersFromToolBoss(Dictionary<Enum.Brand, List<long>> objectIdsPerBrand)
        {
            var result = new List<ICustomerPartNumberInfo>();
            foreach (Enum.Brand brand in objectIdsPerBrand.Keys)
            {
                foreach (long objectId in objectIdsPerBrand[brand])
                {
                    IInventoryItemInfoBase item = FindToolBossItem(objectId, brand);
                    if (item != null)
                    {
                        result.Add(new CustomerPartNumberInfo(objectId, item.OrderNumber, item.ItemNumber, brand, true));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Per id, ToolBoss results are added first; the misses are then fetched from the service
        /// in one batched call.
        /// </summary>
        public IList<ICustomerPartNumberInfo> GetCustomerPartNumbers(Dictionary<Enum.Brand, List<long>> objectIdsPerBrand)
        {
            var result = new List<ICustomerPartNumberInfo>();
            // Groups ToolBoss misses by brand for the batch call. For example, {A: [1, 2]} with
            // only 1 found in ToolBoss becomes {A: [2]}.
            var notFoundInToolBoss = new Dictionary<Enum.Brand, List<long>>();
            foreach (Enum.Brand brand in objectIdsPerBrand.Keys)
            {
                foreach (long objectId in objectIdsPerBrand[brand])
                {
                    IInventoryItemInfoBase item = FindToolBossItem(objectId, brand);
                    if (item != null)
                    {
                        result.Add(new CustomerPartNumberInfo(objectId, item.OrderNumber, item.ItemNumber, brand, true));
                    }
                    else
                    {
                        if (!notFoundInToolBoss.ContainsKey(brand))
                        {
                            notFoundInToolBoss.Add(brand, new List<long>());
                        }

                        notFoundInToolBoss[brand].Add(objectId);
                    }
                }
            }

            // Skips the service call when every id was found in ToolBoss.
            if (notFoundInToolBoss.Any())
            {
                IList<IInventoryItemInfoBase> mcItems = FindMcInventoryItems(notFoundInToolBoss);
                // Object id and brand are taken from each returned item, not from the request, and
                // these entries are flagged as not coming from ToolBoss.
                result.AddRange(mcItems.Select(p => new CustomerPartNumberInfo(p.ObjectId, p.OrderNumber, p.ItemNumber, p.Brand, false)));
            }

            return result;
        }

        /// <summary>
        /// Wraps the single id into a one-entry map and passes null as the order-number criterion;
        /// only the first returned item is used.
        /// </summary>
        public IInventoryItemInfoBase FindMcInventoryItem(long objectId, Enum.Brand brand)
        {
            var objectIdsPerBrand = new Dictionary<Enum.Brand, List<long>> { { brand, new List<long> { objectId } } };
            return _inventoryServiceClient.GetMcInventoryItemsForCurrentUser(AppSettings, objectIdsPerBrand, null).FirstOrDefault();
        }

        public IInventoryItemInfoBase FindMcInventoryItem(string orderNumber, Enum.Brand brand)
        {
            var orderNumbersPerBrand = new Dictionary<Enum.Brand, List<string>> { { brand, new List<string> { orderNumber } } };
            return _inventoryServiceClient.GetMcInventoryItemsForCurrentUser(AppSettings, null, orderNumbersPerBrand).FirstOrDefault();
        }

        public IList<IInventoryItemInfoBase> FindMcInventoryItems(Dictionary<Enum.Brand, List<long>> objectIdsPerBrand)
        {
            return _inventoryServiceClient.GetMcInventoryItemsForCurrentUser(AppSettings, objectIdsPerBrand, null);
        }

        public IList<IInventoryItemInfoBase> FindMcInventoryItems(Dictionary<Enum.Brand, List<string>> orderNumbersPerBrand)
        {
            return _inventoryServiceClient.GetMcInventoryItemsForCurrentUser(AppSettings, null, orderNumbersPerBrand);
        }

        /// <summary>
        /// A null, empty or whitespace-only part number removes the item from the MC inventory; any
        /// other value adds it with that part number.
        /// </summary>
        public bool UpdateItemInInventory(long objectId, string partNumber, Enum.Brand brand)
        {
            if (string.IsNullOrWhiteSpace(partNumber))
            {
                return _inventoryServiceClient.DeleteItemFromMcInventoryForCurrentUser(AppSettings, objectId, brand);
            }

            return _inventoryServiceClient.AddItemToMcInventoryForCurrentUser(AppSettings, objectId, partNumber, brand);
        }

        /// <summary>
        /// Returns only enabled systems, as a list newly built on each call, so callers may change
        /// it without touching the cached field.
        /// </summary>
        public List<IInventorySystemInfo> GetInventorySystemTypes()
        {
            // Service results are fetched once; later calls reuse them even if the service data
            // has changed.
            if (_inventorySystemTypesInfosCache == null)
            {
                _inventorySystemTypesInfosCache = _inventoryServiceClient.GetInventorySystemTypes(AppSettings);
            }

            // Filters into a new list, so the cached field keeps every system from the service.
            List<IInventorySystemInfo> inventorySystemTypes = _inventorySystemTypesInfosCache.Where(x => x.IsEnabled).ToList();

            if (!IsMatrixInventorySystemEnabled)
            {
                // Only the first MatrixControl entry is replaced. When the flag is off, the copy
                // takes the same id, type and name with all three boolean arguments false, and
                // ends up at the end of the list.
                IInventorySystemInfo matrixSystem = inventorySystemTypes.FirstOrDefault(x => x.Type == InventorySystemType.MatrixControl);
                if (matrixSystem != null)
                {
                    // Added before the original is removed; both steps change only the returned
                    // list, so the cached field keeps the original entry for later calls.
                    inventorySystemTypes.Add(new InventorySystemModel(matrixSystem.InventorySystemId, matrixSystem.Type, matrixSystem.Name, false, false, false));
                    inventorySystemTypes.Remove(matrixSystem);
                }
            }

            return inventorySystemTypes;
        }

        public IOperationResult<string> ValidateMatrixPath(string exePath)
        {
            return _inventoryServiceClient.ValidateMatrixPath(exePath, AppSettings);
        }

        public List<IInventoryItemInfo> GetAllInventoryItemsForCurrentUser()
        {
            return _inventoryServiceClient.GetAllInventoryItemsForCurrentUser(AppSettings);
        }

        public List<IInventoryItemInfoBase> GetPrimaryInventoryItemsForCurrentUser()
        {
            return _inventoryServiceClient.GetPrimaryInventoryItemsForCurrentUser(AppSettings);
        }

        public IAddInventoryItemResult AddInventoryItem(IInventoryItemInfo inventoryItemInfo)
        {
            return _inventoryServiceClient.AddInventoryItem(inventoryItemInfo, AppSettings);
        }

        public bool DeleteInventoryItems(List<IInventoryItemInfo> inventoryItemInfos)
        {
            return _inventoryServiceClient.DeleteInventoryItems(inventoryItemInfos, AppSettings);
        }

        public int CopyInventoryItems(List<IInventoryItemInfo> inventoryItemInfos, int userInventoryId)
        {
            return _inventoryServiceClient.CopyInventoryItems(inventoryItemInfos, userInventoryId, AppSettings);
        }

        public int AddProductsToInventory(List<IToolProductInfo> productInfos, int userInventoryId)
        {
            return _inventoryServiceClient.AddProductsToInventory(productInfos, userInventoryId, AppSettings);
        }

        public bool UpdateInventoryItem(IInventoryItemInfo inventoryItemInfo, string quantity, string customerPartNumber)
        {
            return _inventoryServiceClient.UpdateInventoryItem(inventoryItemInfo, quantity, customerPartNumber, AppSettings);
        }

        public bool UpdateUncatalogedInventoryItem(IInventoryItemInfo inventoryItemInfo, string description, string catalogNumber, string grade)
        {
            return _inventoryServiceClient.UpdateUncatalogedInventoryItem(inventoryItemInfo, description, catalogNumber, grade, AppSettings);
        }

        public IImportInventoryItemsResult ImportInventoryItems(int userInventoryId, List<IInventoryLineItem> inventoryLineItems)
        {
            return _inventoryServiceClient.ImportInventoryItems(userInventoryId, inventoryLineItems, AppSettings);
        }
    }
}
