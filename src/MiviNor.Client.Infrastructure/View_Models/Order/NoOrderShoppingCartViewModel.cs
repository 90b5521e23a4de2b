namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    using MiviNor.Client.Infrastructure.Managers;

    /// <summary>
    /// The ViewModel that represents an empty shopping cart.
    /// </summary>
    public class NoOrderShoppingCartViewModel : NotifyObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NoOrderShoppingCartViewModel" /> class.
        /// </summary>
        public NoOrderShoppingCartViewModel()
        {
        }
    }
}
