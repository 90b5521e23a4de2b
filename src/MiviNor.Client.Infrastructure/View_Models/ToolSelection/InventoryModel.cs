/*
 * Holds the values of one inventory as the client builds it for saving, implementing
 * IInventoryInfo from the constructor arguments. Most values are fixed once built, while the id,
 * the workshop flag and the priority stay settable.
 */
using System;
using MiviNor.DataContractsInterface.InventoryServices;

namespace MiviNor.Client.Infrastructure.View_Models.ToolSelection
{
    /// <summary>
    /// A user inventory as edited on the client and sent for saving. Its validity is not known
    /// until the server checks it.
    /// </summary>
    public class InventoryModel : IInventoryInfo
    {
        public InventoryModel(IInventorySystemInfo inventorySystemInfo, int userInventoryId, string userName,
            string userToken, string installPath = null, string exePath = null, bool? displayItemsInWorkshop = null,
            string inventoryName = null, int? priority = null, bool isUserDeletable = true)
        {
            InventorySystemInfo = inventorySystemInfo;
            UserInventoryId = userInventoryId;
            UserName = userName;
            UserToken = userToken;
            InstallPath = installPath;
            ExePath = exePath;
            // Optional values stay null when omitted, and IsDeletable defaults to true.
            DisplayItemsInWorkshop = displayItemsInWorkshop;
            InventoryName = inventoryName;
            Priority = priority;
            IsDeletable = isUserDeletable;
            // The modification time is taken once, in UTC, at construction and never changes
            // afterwards.
            ModifiedUtc = DateTime.UtcNow;
        }

        public int UserInventoryId { get; set; }
        public IInventorySystemInfo InventorySystemInfo { get; }
        public string InventoryName { get; }
        public string UserName { get; }
        public string UserToken { get; }
        public string InstallPath { get; }
        public string ExePath { get; }
        public bool? DisplayItemsInWorkshop { get; set; }
        /// <summary>
        /// Always null, whatever the other values are.
        /// </summary>
        public bool? IsValid => null;
        public int? Priority { get; set; }
        public bool IsDeletable { get; }
        public DateTime ModifiedUtc { get; }
    }
}
