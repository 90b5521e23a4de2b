/*
 * Reads and exports inventory line item files. Both methods report problems through a ref
 * errorMessage string, so callers must check it after the call.
 */
using MiviNor.Client.Infrastructure.View_Models.Inventory;
using System.Collections.Generic;

namespace MiviNor.Client.Infrastructure.Data
{
    public interface IFileHelper
    {
        /// <summary>
        /// Delimiters are given as a char array.
        /// </summary>
        List<InventoryLineItemViewModel> ReadInventoryFile(string filePath, char[] delimiter, ref string errorMessage);

        void ExportInventoryLineItems(string filePath, IEnumerable<InventoryLineItemViewModel> items,
            ref string errorMessage);
    }
}
