/*
 * Outcome of adding an inventory item: an operation result code together with the item info.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContractsInterface.InventoryServices
{
    public interface IAddInventoryItemResult
    {
        InventoryOperationResult OperationResult { get; }
        IInventoryItemInfo InventoryItemInfo { get; }
    }
}
