/*
 * Gives three button-click events names that are compile-time constants of AnalyticsActivityName.
 */
using MiviNor.Enumerations.Mcd;

namespace MiviNor.Client.Infrastructure.Analytics
{
    /// <summary>
    /// Analytics names of button clicks.
    /// </summary>
    public static class AnalyticsEventName
    {
        /// <summary>
        /// Each constant is the enum value itself, so logging it sends the mapped
        /// AnalyticsActivityName member.
        /// </summary>
        public const AnalyticsActivityName AddToolBossBtnClicked = AnalyticsActivityName.AddToolBossInventory;
        public const AnalyticsActivityName AddMatrixBtnClicked = AnalyticsActivityName.AddMatrixInventory;
        public const AnalyticsActivityName AddInventoryBtnClicked = AnalyticsActivityName.AddMcdbInventory;
    }
}
