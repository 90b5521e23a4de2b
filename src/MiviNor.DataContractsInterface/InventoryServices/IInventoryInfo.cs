/*
 * A user's inventory: id, inventory system, name, user name and token, install and executable
 * paths, display and validity flags, priority, deletability and a UTC modification time.
 */
using MiviNor.Enumerations.User;
using System;

namespace MiviNor.DataContractsInterface.InventoryServices
{
    public interface IInventoryInfo
    {
        int UserInventoryId { get; set; }
        IInventorySystemInfo InventorySystemInfo { get; }
        string InventoryName { get; }
        string UserName { get; }
        string UserToken { get; }
        string InstallPath { get; }
        string ExePath { get; }
        /// <summary>
        /// Nullable like IsValid and Priority, so the value can be left unset.
        /// </summary>
        bool? DisplayItemsInWorkshop { get; set; }
        bool? IsValid { get; }
        int? Priority { get; set; }
        bool IsDeletable { get; }
        DateTime ModifiedUtc { get; }
    }
}
