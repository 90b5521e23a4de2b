/*
 * Declares the inventory operations a caller can request. They cover checking an external token
 * and an executable path, loading and reading the current user's inventories and their view
 * models, and adding, updating, copying, deleting and importing inventory items. Two read methods
 * take a fromCache flag, so each caller chooses the source per call.
 */
using System.Collections.Generic;

using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.Client.Services.Tasks;
using MiviNor.Common.Core.ThreadSafeCollections;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.Activities
{
    public interface IInventorySystemActions
    {
        /// <summary>
        /// The token is checked against the inventory system given by inventorySystemId, and the
        /// answer is a plain bool.
        /// </summary>
        bool ValidateToolBossToken(string token, int inventorySystemId);

        /// <summary>
        /// Unlike the token check, the outcome comes back as an IOperationResult carrying a string,
        /// not a bare flag.
        /// </summary>
        IOperationResult<string> ValidateMatrixPath(string exePath);

        /// <summary>
        /// waitUntilCompletes defaults to false, so a call that omits it does not ask to block.
        /// </summary>
        void LoadInventoryCache(bool waitUntilCompletes = false);

        IList<IInventoryInfo> GetCurrentUserInventories(bool fromCache);

        IEnumerable<InventoryViewModelBase> GetInventoryViewModels(bool fromCache);
        
        bool RefreshCurrentUserInventoryItems();

        bool DeleteCurrentUserInventories(IList<int> userInventoryIds);

        /// <summary>
        /// Returns a list of IInventoryInfo, so callers read the stored inventories from the
        /// result.
        /// </summary>
        IList<IInventoryInfo> AddOrUpdateCurrentUserInventories(IList<IInventoryInfo> inventories);

        List<IInventorySystemInfo> GetInventorySystemTypes();

        List<IInventoryItemInfo> GetAllInventoryItemsForCurrentUser();

        IAddInventoryItemResult AddInventoryItem(IInventoryItemInfo inventoryItemInfo);

        bool DeleteInventoryItems(List<IInventoryItemInfo> inventoryItemInfos);

        /// <summary>
        /// Returns an int rather than a flag; the target inventory is named by userInventoryId.
        /// </summary>
        int CopyInventoryItems(List<IInventoryItemInfo> inventoryItemInfos, int userInventoryId);

        int AddProductsToInventory(List<IToolProductInfo> productInfos, int userInventoryId);

        /// <summary>
        /// Returns a TaskBase, the type that ITaskManagerActions.AddTask accepts, so the caller can
        /// hand the work to the task manager.
        /// </summary>
        TaskBase GenerateImportItemsTemplate(string filePath);

        /// <summary>
        /// quantity and customerPartNumber are passed as strings.
        /// </summary>
        bool UpdateInventoryItem(IInventoryItemInfo inventoryItemInfo, string quantity, string customerPartNumber);

        /// <summary>
        /// For uncataloged items, the description, catalog number and grade are passed in place of
        /// quantity and part number.
        /// </summary>
        bool UpdateUncatalogedInventoryItem(IInventoryItemInfo inventoryItemInfo, string description, string catalogNumber,
            string grade);

        IImportInventoryItemsResult ImportInventoryItems(int userInventoryId, List<IInventoryLineItem> inventoryLineItems);
    }
}
