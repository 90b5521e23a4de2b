/*
 * Lists the current user's Mcdb-type inventories as menu entries and copies the tool products in
 * ToolProductsToCopy into whichever entry is chosen. The inventory list is loaded once in the
 * constructor, and the menu items are built from it on first access and then cached. Each item's
 * command is bound to its own inventory's id. Choosing an entry runs the add in the background
 * under modal mode and then picks a message from the failure count; one outcome shows a hyperlink
 * that opens My Inventory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.ImageResources;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Data;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.Provider;
using Enum = MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Infrastructure.View_Models.Inventory
{
    public class CopyToolsToInventoryViewModel : ICopyToolsToInventoryViewModel
    {
        private readonly IContext _context;
        private readonly IActivity _activity;
        private List<MenuItemViewModel> _menuItems;
        /// <summary>
        /// Fetched once at construction and filtered to InventorySystemType.Mcdb; both the menu
        /// items and the later hyperlink lookup read from this same list.
        /// </summary>
        private readonly List<IInventoryInfo> _userMcdbInventoryInfos;

        public List<MenuItemViewModel> MenuItems
        {
            get
            {
                return GetMenuItems();
            }
        }

        public List<IToolProductInfo> ToolProductsToCopy { get; set; }

        public CopyToolsToInventoryViewModel(IContext context)
        {
            _context = context;
            _activity = _context.Get<IActivity>();
            _userMcdbInventoryInfos =
                _context.GetProvider<IInventoryDataProvider>(Enum.Brand.McdB2B).GetCurrentUserInventories(true)
                    .Where(inv => inv.InventorySystemInfo.Type == InventorySystemType.Mcdb)
                    .ToList();
        }

        /// <summary>
        /// Builds one menu item per cached inventory on the first call and keeps the list in
        /// _menuItems; the lambda captures each inv, so every item's command adds to its own
        /// UserInventoryId.
        /// </summary>
        private List<MenuItemViewModel> GetMenuItems()
        {
            //Create the sub menu item view models
            return _menuItems ??
                   (_menuItems = _userMcdbInventoryInfos.Select(inv => new MenuItemViewModel
                   {
                       UniqueId = inv.UserInventoryId.ToString(),
                       Name = inv.InventoryName,
                       Image = StaticImageResource.InventorySystem,
                       IsEnabled = true,
                       Visible = true,
                       SelectedCommand = new SimpleCommand(param => AddToInventory(inv.UserInventoryId))
                   }).ToList());
        }

        private void AddToInventory(int userInventoryId)
        {
            // Without products there is nothing to copy, and returning here also avoids entering
            // modal mode.
            if (ToolProductsToCopy == null)
            {
                return;
            }
            _activity.ApplicationActions.StartModalMode(true, Resource.AddingItemsToInventory);
            // The add runs on a thread-pool task. The continuation is registered only for
            // RanToCompletion, so reading task.Result there does not rethrow a fault; EndModalMode
            // is also handed to LogExceptions as a separate action.
            TaskHelper2.LogExceptions(Task.Run(() => _activity.InventorySystemActions.AddProductsToInventory(ToolProductsToCopy, userInventoryId)).ContinueWith(task =>
            {
                // The action's return value is taken as the number of items that could not be
                // added.
                int numFailedToAdd = task.Result;

                // Each product counts as its number of inventory part numbers, or 1 when it has
                // none; e.g. products with 3, 0 and 2 part numbers give 3 + 1 + 2 = 6, and 2
                // failures leave numAdded = 4.
                int numToAdd = ToolProductsToCopy.Select(x => x.InventoryPartNumbers.AnyOpt() ? x.InventoryPartNumbers.Count : 1).Sum();

                int numAdded = numToAdd - numFailedToAdd;
                // Checked in order: zero failures, then zero added, then some added; a negative
                // numAdded (more failures than counted items) matches no branch and shows no
                // message.
                if (numFailedToAdd == 0)
                {
                    MessageHelper.ShowNotification(Resource.AddToInventory, Resource.AllFailedToAddItemToInventory, false);
                }
                else if (numAdded == 0)
                {
                    // The continuation is not tied to the UI thread, so the hyperlink message is
                    // queued through the dispatcher context; the target inventory is looked up
                    // again by id in the cached list.
                    _context.Get<IDispatcherContext>().BeginInvoke(() => ShowAddToInventoryHyperlinkMessage(_userMcdbInventoryInfos.FirstOrDefault(inv => inv.UserInventoryId == userInventoryId)));
                }
                else if (numAdded > 0)
                {
                    MessageHelper.ShowNotification(Resource.AddToInventory, Resource.SomeFailedToAddItemToInventory, false);
                }

                _activity.ApplicationActions.EndModalMode();
            }, TaskContinuationOptions.OnlyOnRanToCompletion), () => _activity.ApplicationActions.EndModalMode());
        }

        /// <summary>
        /// Composes one sentence from the resource text, the inventory name as a clickable link,
        /// and a closing period, and shows it with the briefcase image.
        /// </summary>
        private void ShowAddToInventoryHyperlinkMessage(IInventoryInfo targetInventoryInfo)
        {
            var hyperlinkFormattedText = new List<ITextFormat>
            {
                new TextFormat(Resource.AddedItemsToInventory),
                new HyperLinkFormat(targetInventoryInfo.InventoryName, OnClickAddToInventoryHyperlink, new HyperLinkClickEventArgs(NotificationMessageHyperlinkEventType.AddToInventory)),
                new TextFormat(".")
            };
            MessageHelper.ShowHyperlinkMessage(Resource.AddToInventory, StaticImageResource.BriefcaseAdd, hyperlinkFormattedText);
        }

        /// <summary>
        /// Arguments of any other type are ignored; otherwise an attached dialog action runs first,
        /// then the view moves to My Inventory.
        /// </summary>
        private void OnClickAddToInventoryHyperlink(object obj)
        {
            var eventArgs = obj as IHyperLinkClickEventArgs;

            if (eventArgs == null)
            {
                return;
            }
            if (eventArgs.OnClickDialogAction != null)
            {
                eventArgs.OnClickDialogAction();
            }

            //Navigate to the My Inventory section
            _activity.MyShopActions.StartMyInventory();
        }
    }
}
