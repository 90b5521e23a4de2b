/*
 * Supplies a menu bar tile view model and the popup menu item view models that go with it.
 */
using MiviNor.Client.Infrastructure.ViewModels;
using System.Collections.Generic;

namespace MiviNor.Client.Infrastructure.Controllers.TaskMenuBarControllers
{
    public interface IMenuBarItems
    {
        MenuBarItemViewModel GetMenuBarTile();

        IEnumerable<MenuItemViewModel> GetPopupItems();
    }
}
