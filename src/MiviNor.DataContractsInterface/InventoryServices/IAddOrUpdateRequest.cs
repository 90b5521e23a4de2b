/*
 * Request carrying a query context and the inventories to add or update.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.InventoryServices
{
    public interface IAddOrUpdateRequest
    {
        IQueryContextFields QueryContext { get; }
        List<IInventoryInfo> Inventories { get; }
    }
}
