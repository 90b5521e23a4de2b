/*
 * Names the five user management panes, numbered 0 to 4 in declaration order.
 */
namespace MiviNor.Client.Infrastructure.ViewModels
{
    public enum UserManagementPane
    {
        GeneralInformation,
        InventorySystem,
        PurchasingAccounts,
        UserContactList,
        WorkGroup
    }
}
