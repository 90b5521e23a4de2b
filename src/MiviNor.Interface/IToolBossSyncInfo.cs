/*
 * Reports whether any ToolBoss inventories exist, whether sync is enabled, and which inventories
 * are involved.
 */
using System.Collections.Generic;
using MiviNor.DataContractsInterface.InventoryServices;

namespace MiviNor.Interface
{
    public interface IToolBossSyncInfo
    {
        bool IsAnyToolBossInventory { get; }
        bool IsSyncEnabledInToolBoss { get; }
        List<IInventoryInfo> Inventories { get; }
    }
}
