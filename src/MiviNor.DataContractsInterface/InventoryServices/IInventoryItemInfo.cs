/*
 * Settable inventory item id and inventory part id string.
 */
namespace MiviNor.DataContractsInterface.InventoryServices
{
    public partial interface IInventoryItemInfo
    {
        int InventoryItemId { get; set; }
        string InventoryPartId { get; set; }
    }
}
