namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    /// <summary>
    /// Tabs of the order management screen.
    /// </summary>
    public enum OrderManagementPane
    {
        OpenCarts,
        PlacedOrders,
        AddItemToOtherCarts
    }
}
