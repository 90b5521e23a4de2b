/*
 * Navigation pointer with entry points into the machines, tools, workholdings and inventory areas
 * of My Shop.
 */
namespace MiviNor.Interface
{
    /// <summary>
    /// Encapsulates functionality for accessing "My Shop".
    /// </summary>
    public interface IMyShop : INavigationPointer
    {
        #region Methods

        void StartMyMachines();
        /// <summary>
        /// Both parameters are optional, defaulting to an id of 0 and a tool view flag of true.
        /// </summary>
        void StartMyTools(long selectedAssemblyId = 0, bool isToolView = true);
        void StartMyWorkholdings(long selectedAssemblyId = 0);
        void StartMyInventory();

        #endregion Methods
    }
}
