/*
 * Describes one inventory system by its id, type, name and three flags. All setters are private,
 * so the values are fixed once the constructor has run.
 */
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.User;

namespace MiviNor.Data
{
    public class InventorySystemModel : IInventorySystemInfo
    {
        public int InventorySystemId { get; private set; }
        public InventorySystemType Type { get; private set; }
        public string Name { get; private set; }
        public bool IsEnabled { get; private set; }
        public bool IsReadOnly { get; private set; }
        public bool IsAvailabilityOnly { get; private set; }

        /// <summary>
        /// isReadOnly and isAvailabilityOnly default to false, so a four-argument call yields a
        /// system with both flags off.
        /// </summary>
        public InventorySystemModel(int inventorySystemId, InventorySystemType type, string name, bool isEnabled, bool isReadOnly = false, bool isAvailabilityOnly = false)
        {
            InventorySystemId = inventorySystemId;
            Type = type;
            Name = name;
            IsEnabled = isEnabled;
            IsReadOnly = isReadOnly;
            IsAvailabilityOnly = isAvailabilityOnly;
        }

    }
}
