/*
 * Import outcome: int lists for added, updated and skipped entries, plus maps from int to the line
 * item fields that were missing or incorrect.
 */
using System.Collections.Generic;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContractsInterface.InventoryServices
{
    public interface IImportInventoryItemsResult
    {
        List<int> Added { get; }
        List<int> Updated { get; }
        List<int> Skipped { get; }
        Dictionary<int, List<InventoryLineItemField>> MissingData { get; }
        Dictionary<int, List<InventoryLineItemField>> IncorrectData { get; }
    }
}
