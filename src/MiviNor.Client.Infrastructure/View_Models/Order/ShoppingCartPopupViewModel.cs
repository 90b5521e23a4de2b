using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    /// <summary>
    /// A shopping cart shown in a popup over a job: holds the order details view model of the
    /// order, opened for that job.
    /// </summary>
    public class ShoppingCartPopupViewModel : NotifyObject
    {
        public ShoppingCartPopupViewModel(IApplicationContext context, IJob job, IOrder order)
        {
            OrderDetailsViewModel = new OrderDetailsViewModel(context, order, job, true);
        }

        public OrderDetailsViewModel OrderDetailsViewModel { get; private set; }
    }
}
