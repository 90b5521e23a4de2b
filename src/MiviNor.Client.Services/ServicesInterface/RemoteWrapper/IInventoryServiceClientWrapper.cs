/*
 * Extends the inventory client with managing the current user's inventories and their items,
 * importing and copying items, and querying local availability through an inventory system.
 * Inventories are identified by int ids, while catalog objects are long object ids grouped per
 * brand. A separate group of calls works on an Mc inventory keyed by object id, part number and
 * brand, and others validate ToolBoss tokens and Matrix paths.
 */
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using System.Collections.Generic;

namespace MiviNor.Client.ServicesInterface.RemoteWrapper
{
    public interface IInventoryServiceClientWrapper : IInventoryServiceClient
    {
        IAddInventoryItemResult AddInventoryItem(IInventoryItemInfo inventoryItemInfo, IApplicationSettings applicationSettings);
        /// <summary>
        /// Brand defaults to Brand.NotSet here and in DeleteItemFromMcInventoryForCurrentUser.
        /// </summary>
        bool AddItemToMcInventoryForCurrentUser(IApplicationSettings applicationSettings, long objectId, string partNumber, Brand brand = Brand.NotSet);
        IList<IInventoryInfo> AddOrUpdateCurrentUserInventories(IList<IInventoryInfo> inventories, IApplicationSettings applicationSettings);
        /// <summary>
        /// AddProductsToInventory and CopyInventoryItems both target one inventory id and return an
        /// int.
        /// </summary>
        int AddProductsToInventory(List<IToolProductInfo> productInfos, int userInventoryId, IApplicationSettings applicationSettings);
        int CopyInventoryItems(List<IInventoryItemInfo> inventoryItemInfos, int userInventoryId, IApplicationSettings applicationSettings);
        bool DeleteCurrentUserInventories(IList<int> userInventoryIds, IApplicationSettings applicationSettings);
        bool DeleteInventoryItems(List<IInventoryItemInfo> inventoryItemInfos, IApplicationSettings applicationSettings);
        bool DeleteItemFromMcInventoryForCurrentUser(IApplicationSettings applicationSettings, long objectId, Brand brand = Brand.NotSet);
        List<IInventoryItemInfo> GetAllInventoryItemsForCurrentUser(IApplicationSettings applicationSettings);
        IList<IInventoryInfo> GetCurrentUserInventories(IApplicationSettings applicationSettings);
        List<IInventorySystemInfo> GetInventorySystemTypes(IApplicationSettings appSettings);
        /// <summary>
        /// Local availability needs an inventory system, a brand-to-object-id map and product infos
        /// together.
        /// </summary>
        IList<IItemLocalAvailability> GetLocalAvailability(IInventorySystemInfo inventorySystemInfo, Dictionary<Brand, List<long>> brandToObjectIds, List<IToolProductInfo> productInfos, IApplicationSettings applicationSettings);
        /// <summary>
        /// Unlike most members, this takes no application settings, only an executable path, an
        /// item code and a brand supplier code. ValidateMatrixPath also takes an executable path,
        /// with settings, and returns IOperationResult&lt;string&gt;.
        /// </summary>
        IOperationResult<IAvailabilityInfo> GetMatrixLocalAvailability(string exePath, string itemCode, string brandSupplierCode);
        /// <summary>
        /// Both per-brand maps default to null.
        /// </summary>
        IList<IInventoryItemInfoBase> GetMcInventoryItemsForCurrentUser(IApplicationSettings applicationSettings, Dictionary<Brand, List<long>> objectIdsPerBrand = null, Dictionary<Brand, List<string>> orderNumbersPerBrand = null);
        List<IInventoryItemInfoBase> GetPrimaryInventoryItemsForCurrentUser(IApplicationSettings applicationSettings);
        IList<IInventoryItemInfo> GetToolBossItemsForUser(int userInventoryId, IApplicationSettings applicationSettings);
        IImportInventoryItemsResult ImportInventoryItems(int userInventoryId, List<IInventoryLineItem> inventoryLineItems, IApplicationSettings applicationSettings);
        bool RefreshCurrentUserInventoryItems(IApplicationSettings applicationSettings);
        /// <summary>
        /// Quantity is passed as a string, not a number.
        /// </summary>
        bool UpdateInventoryItem(IInventoryItemInfo inventoryItemInfo, string quantity, string customerPartNumber, IApplicationSettings applicationSettings);
        bool UpdateUncatalogedInventoryItem(IInventoryItemInfo inventoryItemInfo, string description, string catalogNumber, string grade, IApplicationSettings applicationSettings);
        IOperationResult<string> ValidateMatrixPath(string exePath, IApplicationSettings applicationSettings);
        bool ValidateToolBossToken(string token, int inventorySystemId, IApplicationSettings applicationSettings);
    }
}
