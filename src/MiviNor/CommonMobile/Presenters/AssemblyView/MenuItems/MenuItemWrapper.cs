/*
 * Wraps one IMenuItem for the mobile menu, exposing its header and its child items. It builds a
 * nested MenuItems for those children when constructed. It runs a download by looking up the
 * item's RoutedUICommand in a map from commands to actions that all levels share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.Menu;
using System.Windows.Input;

namespace MiviNor.CommonMobile.Presenters.AssemblyView.MenuItems
{
    public class MenuItemWrapper
    {
        public string Text { get { return MenuItem.Header; } }
        public bool HasChildren { get { return MenuItem.Items != null && MenuItem.Items.Any(); } }
        public MenuItems Children { get; set; }

        public MenuItemWrapper(IMenuItem menuItem, MenuItems parent, Dictionary<RoutedUICommand, Action<FileMenuItem>> actions)
        {
            Actions = actions;
            MenuItem = menuItem;
            // Children are built eagerly from a copy of the item's Items, with the MenuItems
            // holding this wrapper as their parent. Children is null when Items is null. An empty
            // Items still gives an empty MenuItems, while HasChildren is false.
            Children = MenuItem.Items != null ? new MenuItems(new List<IMenuItem>(MenuItem.Items), parent, actions) : null;
        }

        public IMenuItem MenuItem { get; set; }

        /// <summary>
        /// Downloads the file. Items that request file generation are skipped.
        /// </summary>
        public void Download()
        {
            if (HasChildren)
                throw new InvalidOperationException("Do not execute download on items with children");
            // Only items without children get here. File menu items run their mapped action, and
            // any other item type does nothing.
            switch (MenuItem)
            {
                case RequestFileMenuItem requestFileMenuItem:
                    break;
                case FileMenuItem fileMenuItem:
                    DownloadMenuItem();
                    break;
            }
        }

        public Dictionary<RoutedUICommand, Action<FileMenuItem>> Actions { get; }

        private void DownloadMenuItem()
        {
            // execute download command
            var menuItem = MenuItem as FileMenuItem;
            // The item must be a FileMenuItem whose command is a RoutedUICommand present in
            // Actions, and the matching action receives that item. Any other case throws
            // InvalidProgramException.
            if (menuItem?.Command is RoutedUICommand cmd && Actions.ContainsKey(cmd))
                Actions[cmd](menuItem);
            else
            {
                throw new InvalidProgramException("Misconfigured FileMenuItem wrapper!");
            }
        }
    }
}
