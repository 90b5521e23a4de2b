/*
 * Root navigation entry point. Each Start method builds a fresh target object and assigns it to
 * the inherited Pointer, replacing whatever Pointer held before. The tools and workholdings
 * methods carry the selected assembly id into their new object. The machines method starts from a
 * collection built with a null argument, and the inventory method carries no state.
 */
using MiviNor.Interface;
using MiviNor.Data.NcMachine;
namespace MiviNor.Data
{
    public class MyShop : NavigationPointer, IMyShop
    {
        #region NavigationPointer overrides

        public override bool IsRootPage
        {
            get { return true; }
        }

        #endregion

        #region IMyShop Members

        public void StartMyMachines()
        {
            Pointer = new NcMachineCollection(null);
        }
        public void StartMyTools(long selectedAssemblyId, bool isToolView = true)
        {
            IMyTools tools = new MyTools(selectedAssemblyId, isToolView);
            Pointer = tools;
        }
        public void StartMyWorkholdings(long selectedAssemblyId)
        {
            IMyWorkholdings workholdings = new MyWorkholdings(selectedAssemblyId);
            Pointer = workholdings;
        }
        public void StartMyInventory()
        {
            IMyInventory inventory = new MyInventory();
            Pointer = inventory;
        }
        #endregion
    }
}
