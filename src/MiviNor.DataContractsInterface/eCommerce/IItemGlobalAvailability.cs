/*
 * Per-item availability across locations, keyed by object id, brand and order number.
 */
using MiviNor.Enumerations.Enum;
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.eCommerce
{
    public interface IItemGlobalAvailability
    {
        long ObjectId { get; }
        Brand Brand { get; }
        string OrderNumber { get; }
        IEnumerable<IGlobalAvailability> GlobalAvailabilities { get; }
    }
}
