/*
 * Names the five My Shop panes, numbered 0 to 4 in declaration order.
 */
namespace MiviNor.Client.Infrastructure.View_Models.MyShop
{
    public enum MyShopDetailsPane
    {
        MyMachines,
        MyTools,
        MyToolItems,
        MyWorkholdings,
        MyInventory
    }
}
