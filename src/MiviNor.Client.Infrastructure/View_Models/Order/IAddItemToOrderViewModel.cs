/*
 * Contract for adding items to an order. It exposes menu items, a settable list of assembly nodes
 * to add, and the origin type of those items.
 */
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Enumerations.Shop;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    public interface IAddItemToOrderViewModel
    {
        List<MenuItemViewModel> MenuItems { get;}
        List<AssemblyNodeViewModel> ItemsToAdd { get; set; }
        ItemOriginType ItemOriginType { get; set; }
    }
}
