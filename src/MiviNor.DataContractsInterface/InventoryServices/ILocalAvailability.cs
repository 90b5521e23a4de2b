/*
 * Stock at one location and database: an optional total, new and used quantities, and days of
 * supply.
 */
using System;

namespace MiviNor.DataContractsInterface.InventoryServices
{
    public interface ILocalAvailability
    {
        int? Quantity { get; }
        int NewQuantity { get; }
        int UsedQuantity { get; }
        String Location { get; }
        String Database { get; }
        int DaysSupply { get; }
    }
}
