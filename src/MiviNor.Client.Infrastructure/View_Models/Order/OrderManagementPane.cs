namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    /// <summary>
    /// Tabs of the order management screen.
    /// </summary>
    public enum OrderManagementPane
    {
        OpenCarts,
        PlacedOrders,
        AddItemToOtherCarts,
        // The mobile screens name the two list tabs after what they show.
        ShoppingCarts = OpenCarts,
        Orders = PlacedOrders,
        Price = AddItemToOtherCarts + 1
    }
}
