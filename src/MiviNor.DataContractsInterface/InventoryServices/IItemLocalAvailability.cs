/*
 * Pairs an inventory item with its list of local availability entries.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.InventoryServices
{
    public interface IItemLocalAvailability
    {
        IInventoryItemInfoBase Item { get; }
        List<ILocalAvailability> LocalAvailabilities { get; }
    }
}
