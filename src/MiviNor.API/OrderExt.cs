/*
 * Order subclass whose info can be swapped for new order data after construction.
 */
using MiviNor.Data.eCommerce;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.eCommerce;

namespace MiviNor.API
{
    internal class OrderExt:Order
    {
        internal OrderExt(IOrderInfoExtended toolAssemblyInfoExtended,
            IOrderItemManager orderItemManager)
            : base(toolAssemblyInfoExtended, orderItemManager)
        {

        }
        internal void UpdateInfo(OrderManager toolAssemblyManager, IOrderInfoExtended newOrderInfoExtended)
        {
            // Replaces the info; the manager argument is not read.
            Info = newOrderInfoExtended;
        }
    }
}
