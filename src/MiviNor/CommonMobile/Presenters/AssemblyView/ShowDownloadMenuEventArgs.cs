/*
 * Event data that carries a still-running task for the download menu items, so the subscriber can
 * await the menu contents instead of receiving them ready-made.
 */
using System;
using System.Threading.Tasks;
using MiviNor.CommonMobile.Presenters.AssemblyView.MenuItems;

namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
    public class ShowDownloadMenuEventArgs: EventArgs
    {
        public Task<MenuItems.MenuItems> MenuItems { get; private set; }

        public ShowDownloadMenuEventArgs(Task<MenuItems.MenuItems> menuItems)
        {
            MenuItems = menuItems;
        }
    }
}
