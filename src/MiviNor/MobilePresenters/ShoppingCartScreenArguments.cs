/*
 * Carries the order to show; leaving an assembly screen for the cart can be cancelled.
 */
using MiviNor.Interface.eCommerce;

namespace MiviNor.MobilePresenters
{
    public class ShoppingCartScreenArguments : IScreenArguments
    {
        public IOrder Order { get; set; }

        public ShoppingCartScreenArguments(IOrder order)
        {
            Order = order;
        }
    }
}
