/*
 * Links McPartNumber to a list of inventory part numbers and one display-only string form of them.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    public interface ICustomerPartNumbersInfo
    {
        string McPartNumber { get; }
        List<string> InventoryPartNumbers { get; }

        string InventoryPartNumbersForDisplayOnly { get; }
    }
}
