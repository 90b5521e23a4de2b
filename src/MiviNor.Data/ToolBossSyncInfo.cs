using MiviNor.Common.Core;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using System.Collections.Generic;
namespace MiviNor.Data
{
    public class ToolBossSyncInfo : IToolBossSyncInfo
    {
        /// <summary>
        /// Determines if ToolBoss inventory exists in the list of inventories
        /// </summary>
        public bool IsAnyToolBossInventory { get; }

        /// <summary>
        /// Determines if ToolBoss sync is enabled in any inventories in the list
        /// </summary>
        public bool IsSyncEnabledInToolBoss { get; }

        public List<IInventoryInfo> Inventories { get; }

        public ToolBossSyncInfo(List<IInventoryInfo> inventories)
        {
            Inventories = inventories;
            // A null inventory list or an entry with a null InventorySystemInfo makes this line
            // throw.
            IsAnyToolBossInventory = Inventories.AnyOpt(x => x.InventorySystemInfo.Type == InventorySystemType.ToolBoss);
            // An inventory counts as synced only when it is a ToolBoss inventory and
            // DisplayItemsInWorkshop is true. A null value counts as not synced.
            IsSyncEnabledInToolBoss = IsAnyToolBossInventory && Inventories.AnyOpt(x => x.InventorySystemInfo.Type == InventorySystemType.ToolBoss && x.DisplayItemsInWorkshop == true);
        }
    }
}
