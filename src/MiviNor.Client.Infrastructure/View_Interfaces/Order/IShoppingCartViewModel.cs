namespace MiviNor.Client.Infrastructure.View_Interfaces.Order
{
    /// <summary>
    /// Marks the view models of the shopping cart area; while one is shown the shopping cart
    /// menu stays visible.
    /// </summary>
    public interface IShoppingCartViewModel
    {
    }
}
