/*
 * An inventory system: an id and a type, a name, and enabled, read-only and availability-only
 * flags.
 */
using MiviNor.Enumerations.User;

namespace MiviNor.DataContractsInterface.InventoryServices
{
    public interface IInventorySystemInfo
    {
        //  id unique to a specific InventorySystemType
        int InventorySystemId { get; }
        InventorySystemType Type { get; }
        string Name { get; }
        bool IsEnabled { get; }
        bool IsReadOnly { get; }
        bool IsAvailabilityOnly { get; }
    }
}
