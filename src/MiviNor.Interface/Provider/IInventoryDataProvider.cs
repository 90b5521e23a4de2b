namespace MiviNor.Interface.Provider
{
	using System.Collections.Generic;
	using DataContractsInterface;
	using DataContractsInterface.InventoryServices;
	using Enumerations.Enum;

	/// <summary>
	/// Provides inventory data.
	/// </summary>
	public interface IInventoryDataProvider : IDataServiceProvider
	{
		/// <summary>
		/// Loads the inventory cache.
		/// </summary>
		/// <param name="waitUntilCompletes">Whether to wait until loading completes.</param>
		void LoadInventoryCache(bool waitUntilCompletes = false);

		/// <summary>
		/// Gets the local availability.
		/// </summary>
		/// <param name="inventorySystemInfo">The inventory system.</param>
		/// <param name="brandToObjectIds">The object ids per brand.</param>
		/// <param name="productInfos">The product infos.</param>
		/// <returns>The local availability of the items.</returns>
		IList<IItemLocalAvailability> GetLocalAvailability(IInventorySystemInfo inventorySystemInfo, Dictionary<Brand, List<long>> brandToObjectIds, List<IToolProductInfo> productInfos);

		/// <summary>
		/// Gets the Matrix local availability.
		/// </summary>
		/// <param name="orderNumbers">The order numbers.</param>
		/// <param name="brandSupplierCode">The brand supplier code.</param>
		/// <returns>The availability per order number and inventory.</returns>
		Dictionary<string, Dictionary<IInventoryInfo, IOperationResult<IAvailabilityInfo>>> GetMatrixLocalAvailability(List<string> orderNumbers, string brandSupplierCode);

		/// <summary>
		/// Validates a ToolBoss token.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <param name="inventorySystemId">The inventory system id.</param>
		/// <returns><c>true</c> if the token is valid; otherwise, <c>false</c>.</returns>
		bool ValidateToolBossToken(string token, int inventorySystemId);

		/// <summary>
		/// Finds a ToolBoss item by object id.
		/// </summary>
		/// <param name="objectId">The object id.</param>
		/// <param name="brand">The brand.</param>
		/// <returns>The inventory item.</returns>
		IInventoryItemInfo FindToolBossItem(long objectId, Brand brand);

		/// <summary>
		/// Finds a ToolBoss item by order number.
		/// </summary>
		/// <param name="orderNumber">The order number.</param>
		/// <param name="brand">The brand.</param>
		/// <returns>The inventory item.</returns>
		IInventoryItemInfo FindToolBossItem(string orderNumber, Brand brand);

		/// <summary>
		/// Gets the current user's inventories.
		/// </summary>
		/// <param name="fromCache">Whether to read from the cache.</param>
		/// <returns>The inventories.</returns>
		IList<IInventoryInfo> GetCurrentUserInventories(bool fromCache);

		/// <summary>
		/// Refreshes the current user's inventory items.
		/// </summary>
		/// <returns><c>true</c> if refreshed; otherwise, <c>false</c>.</returns>
		bool RefreshCurrentUserInventoryItems();

		/// <summary>
		/// Deletes inventories of the current user.
		/// </summary>
		/// <param name="userInventoryIds">The user inventory ids.</param>
		/// <returns><c>true</c> if deleted; otherwise, <c>false</c>.</returns>
		bool DeleteCurrentUserInventories(IList<int> userInventoryIds);

		/// <summary>
		/// Adds or updates inventories of the current user.
		/// </summary>
		/// <param name="inventories">The inventories.</param>
		/// <returns>The saved inventories.</returns>
		IList<IInventoryInfo> AddOrUpdateCurrentUserInventories(IList<IInventoryInfo> inventories);

		/// <summary>
		/// Gets a value indicating whether local availability can be requested.
		/// </summary>
		bool CanRequestLocalAvailability { get; }

		/// <summary>
		/// Gets a value indicating whether Matrix local availability can be requested.
		/// </summary>
		bool CanRequestMatrixLocalAvailability { get; }

		/// <summary>
		/// Gets the customer part number by object id.
		/// </summary>
		/// <param name="objectId">The object id.</param>
		/// <param name="brand">The brand.</param>
		/// <returns>The customer part number.</returns>
		ICustomerPartNumberInfo GetCustomerPartNumber(long objectId, Brand brand);

		/// <summary>
		/// Gets the customer part number by order number.
		/// </summary>
		/// <param name="orderNumber">The order number.</param>
		/// <param name="brand">The brand.</param>
		/// <returns>The customer part number.</returns>
		ICustomerPartNumberInfo GetCustomerPartNumber(string orderNumber, Brand brand);

		/// <summary>
		/// Finds inventory items by order numbers.
		/// </summary>
		/// <param name="orderNumbersPerBrand">The order numbers per brand.</param>
		/// <returns>The inventory items.</returns>
		IList<IInventoryItemInfoBase> FindMcInventoryItems(Dictionary<Brand, List<string>> orderNumbersPerBrand);

		/// <summary>
		/// Updates an item in the inventory.
		/// </summary>
		/// <param name="objectId">The object id.</param>
		/// <param name="partNumber">The part number.</param>
		/// <param name="brand">The brand.</param>
		/// <returns><c>true</c> if updated; otherwise, <c>false</c>.</returns>
		bool UpdateItemInInventory(long objectId, string partNumber, Brand brand);

		/// <summary>
		/// Gets the customer part numbers.
		/// </summary>
		/// <param name="orderNumbersPerBrand">The object ids per brand.</param>
		/// <returns>The customer part numbers.</returns>
		IList<ICustomerPartNumberInfo> GetCustomerPartNumbers(Dictionary<Brand, List<long>> orderNumbersPerBrand);

		/// <summary>
		/// Gets the customer part numbers from ToolBoss.
		/// </summary>
		/// <param name="objectIdsPerBrand">The object ids per brand.</param>
		/// <returns>The customer part numbers.</returns>
		IList<ICustomerPartNumberInfo> GetCustomerPartNumbersFromToolBoss(Dictionary<Brand, List<long>> objectIdsPerBrand);

		/// <summary>
		/// Gets the inventory system types.
		/// </summary>
		/// <returns>The inventory systems.</returns>
		List<IInventorySystemInfo> GetInventorySystemTypes();

		/// <summary>
		/// Validates the Matrix executable path.
		/// </summary>
		/// <param name="exePath">The executable path.</param>
		/// <returns>The validation result.</returns>
		IOperationResult<string> ValidateMatrixPath(string exePath);

		/// <summary>
		/// Gets all inventory items of the current user.
		/// </summary>
		/// <returns>The inventory items.</returns>
		List<IInventoryItemInfo> GetAllInventoryItemsForCurrentUser();

		/// <summary>
		/// Gets the primary inventory items of the current user.
		/// </summary>
		/// <returns>The inventory items.</returns>
		List<IInventoryItemInfoBase> GetPrimaryInventoryItemsForCurrentUser();

		/// <summary>
		/// Adds an inventory item.
		/// </summary>
		/// <param name="inventoryItemInfo">The inventory item.</param>
		/// <returns>The add result.</returns>
		IAddInventoryItemResult AddInventoryItem(IInventoryItemInfo inventoryItemInfo);

		/// <summary>
		/// Deletes inventory items.
		/// </summary>
		/// <param name="inventoryItemInfos">The inventory items.</param>
		/// <returns><c>true</c> if deleted; otherwise, <c>false</c>.</returns>
		bool DeleteInventoryItems(List<IInventoryItemInfo> inventoryItemInfos);

		/// <summary>
		/// Copies inventory items to a user inventory.
		/// </summary>
		/// <param name="inventoryItemInfos">The inventory items.</param>
		/// <param name="userInventoryId">The user inventory id.</param>
		/// <returns>The number of copied items.</returns>
		int CopyInventoryItems(List<IInventoryItemInfo> inventoryItemInfos, int userInventoryId);

		/// <summary>
		/// Adds products to a user inventory.
		/// </summary>
		/// <param name="productInfos">The products.</param>
		/// <param name="userInventoryId">The user inventory id.</param>
		/// <returns>The number of added products.</returns>
		int AddProductsToInventory(List<IToolProductInfo> productInfos, int userInventoryId);

		/// <summary>
		/// Updates an inventory item.
		/// </summary>
		/// <param name="inventoryItemInfo">The inventory item.</param>
		/// <param name="quantity">The quantity.</param>
		/// <param name="customerPartNumber">The customer part number.</param>
		/// <returns><c>true</c> if updated; otherwise, <c>false</c>.</returns>
		bool UpdateInventoryItem(IInventoryItemInfo inventoryItemInfo, string quantity, string customerPartNumber);

		/// <summary>
		/// Updates an uncataloged inventory item.
		/// </summary>
		/// <param name="inventoryItemInfo">The inventory item.</param>
		/// <param name="description">The description.</param>
		/// <param name="catalogNumber">The catalog number.</param>
		/// <param name="grade">The grade.</param>
		/// <returns><c>true</c> if updated; otherwise, <c>false</c>.</returns>
		bool UpdateUncatalogedInventoryItem(IInventoryItemInfo inventoryItemInfo, string description, string catalogNumber, string grade);

		/// <summary>
		/// Imports inventory items into a user inventory.
		/// </summary>
		/// <param name="userInventoryId">The user inventory id.</param>
		/// <param name="inventoryLineItems">The inventory line items.</param>
		/// <returns>The import result.</returns>
		IImportInventoryItemsResult ImportInventoryItems(int userInventoryId, List<IInventoryLineItem> inventoryLineItems);
	}
}
