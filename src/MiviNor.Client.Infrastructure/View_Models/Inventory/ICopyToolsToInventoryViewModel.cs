/*
 * Contract for the copy-to-inventory view model: the inventory menu items to choose from and the
 * tool products to copy, both read-only here.
 */
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.DataContractsInterface;

namespace MiviNor.Client.Infrastructure.View_Models.Inventory
{
    public interface ICopyToolsToInventoryViewModel : ICopyToolsViewModel
    {
        List<MenuItemViewModel> MenuItems { get;}
        List<IToolProductInfo> ToolProductsToCopy { get; }
    }
}
