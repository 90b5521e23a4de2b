/*
 * Declares inventory lookups that work per brand: global and local availability, Matrix local
 * availability by order number, ToolBoss item lookup, customer part numbers, and updating an
 * item's part number. Two flags report whether local and Matrix availability requests can be made.
 */
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using System.Collections.Generic;

namespace MiviNor.Client.Infrastructure.Services
{
    public interface IInventoryService
    {
        IList<IItemGlobalAvailability> GetGlobalAvailability(IList<long> objectIds, Brand brand);

        /// <summary>
        /// Object ids are grouped by Brand in a dictionary and passed together with the inventory
        /// system and product infos.
        /// </summary>
        IList<IItemLocalAvailability> GetLocalAvailability(
            IInventorySystemInfo inventorySystemInfo,
            Dictionary<Brand, List<long>> brandToObjectIds,
            List<IToolProductInfo> productInfos);

        /// <summary>
        /// The result is keyed first by order number, then by IInventoryInfo, and each inventory
        /// carries its own IOperationResult.
        /// </summary>
        Dictionary<string, Dictionary<IInventoryInfo, IOperationResult<IAvailabilityInfo>>> GetMatrixLocalAvailability(
            List<string> orderNumbers, Brand brand);

        bool CanRequestLocalAvailability { get; }
        bool CanRequestMatrixLocalAvailability { get; }
        IInventoryItemInfo FindToolBossItem(long objectId, Brand brand);
        /// <summary>
        /// This overload takes an objectId; the overload below takes an order number.
        /// </summary>
        ICustomerPartNumberInfo GetCustomerPartNumber(long objectId, Brand brand);

        /// <summary>
        ///Reads the CPN from memory (already cached)
        /// </summary>
        /// <param name="orderNumber"></param>
        /// <param name="brand"></param>
        /// <returns></returns>
        ICustomerPartNumberInfo GetCustomerPartNumber(string orderNumber, Brand brand);
        bool UpdateItemInInventory(long objectId, string partNumber, Brand brand);

        /// <summary>
        /// Takes ids grouped by Brand and returns all matching part numbers in one list.
        /// </summary>
        IList<ICustomerPartNumberInfo> GetCustomerPartNumbers(Dictionary<Brand, List<long>> objectIdsPerBrand);

        IList<ICustomerPartNumberInfo> GetCustomerPartNumbersFromToolBoss(Dictionary<Brand, List<long>> orderIdsPerBrand);
    }
}
