/*
 * Declares the entry points into the My Shop areas for machines, tools, workholdings and
 * inventory.
 */
namespace MiviNor.Client.Infrastructure.Activities
{
    public interface IMyShopActions
    {
        void StartMyMachines();
        /// <summary>
        /// selectedAssemblyId defaults to 0 and isToolView defaults to true.
        /// </summary>
        void StartMyTools(long selectedAssemblyId = 0, bool isToolView = true);
        void StartMyWorkholdings(long selectedAssemblyId = 0);
        void StartMyInventory();
    }
}
