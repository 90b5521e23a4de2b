/*
 * Query context plus, keyed by brand, a list of object ids and a list of order numbers.
 */
using MiviNor.Enumerations.Enum;
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.InventoryServices
{
    public interface ZalveRoInventoryRequest
    {
        IQueryContextFields QueryContext { get; }
        Dictionary<Brand, List<long>> ObjectIdsPerBrand { get; }
        Dictionary<Brand, List<string>> OrderNumbersPerBrand { get; }
    }
}
