/*
 * The two settable maps: customer part numbers by id, and the ids of products in inventory.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface
{
    public interface INodeObjectMutableInfo
    {
        Dictionary<long, ICustomerPartNumbersInfo> CustomerPartNumbers { get; set; }
        List<long> ProductsInInventory { get; set; }
    }
}
