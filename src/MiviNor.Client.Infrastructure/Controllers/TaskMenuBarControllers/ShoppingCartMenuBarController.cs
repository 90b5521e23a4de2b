/*
 * Builds the Cart tile and the popup entries for opening cart management and returning to the
 * user's current order. The tile is created on the first GetMenuBarTile call and reused after
 * that. UpdateSubtitle writes the item-count text onto that cached tile, so it needs the tile to
 * exist first. Both commands check CanNavigate. If an assembly is current, they clear the current
 * job's tool assembly before showing an order page.
 */
#region

using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.ImageResources;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;

#endregion

namespace MiviNor.Client.Infrastructure.Controllers.TaskMenuBarControllers
{
    public class ShoppingCartMenuBarController : IMenuBarItems
    {
        MenuBarItemViewModel _menuBarItemViewModel;
        readonly IActivity _activity;
        readonly IApplicationContext _context;

        public ShoppingCartMenuBarController(IApplicationContext context)
        {
            _context = context;
            _activity = _context.GetControllerActivity();
        }

        public MenuBarItemViewModel GetMenuBarTile()
        {
            return _menuBarItemViewModel ?? (_menuBarItemViewModel = new MenuBarItemViewModel(this)
            {
                UniqueId = "TaskMenuBarCartManagerButton",
                Name = Resource.Cart,
                Visible = true,
                Image = StaticImageResource.TaskMenuBarShoppingCart
            });
        }

        public void UpdateSubtitle(string subTitle)
        {
            // TaskMenuBarController.UpdateShoppingCartToolsCount passes text here such as "[3]",
            // or an empty string when the order has no items.
            _menuBarItemViewModel.SubTitle = subTitle;
        }

        public IEnumerable<MenuItemViewModel> GetPopupItems()
        {
            var itemList = new List<MenuItemViewModel>();
            ISession session = _context.GetSession();

            itemList.Add(new MenuItemViewModel
            {
                UniqueId = "CartManagementButton",
                Name = Resource.ShoppingCartManagementTitle,
                Image = StaticImageResource.TaskMenuBarShoppingCart,
                IsEnabled = true,
                Visible = true,
                SelectedCommand = new SimpleCommand(GoToCartManagement)
            });

            // Starts disabled and is enabled below only when the user has a current order.
            var returnToCurrentCart = new MenuItemViewModel
            {
                UniqueId = "GoToCurrentCartButton",
                Name = Resource.GoToCurrentCart,
                Image = StaticImageResource.TaskMenuBarShoppingCartReturn,
                IsEnabled = false,
                Visible = true,
                SelectedCommand = new SimpleCommand(GoToCurrentCart)
            };

            itemList.Add(returnToCurrentCart);

            // With no session or no user, the return entry stays disabled and has no details.
            if (session != null && session.Info.User != null)
            {
                IOrder currentOrder = session.Info.User.UserECommerce.CurrentOrder;
                if (currentOrder != null)
                {
                    returnToCurrentCart.IsEnabled = true;
                    returnToCurrentCart.AdditionalDetails = currentOrder.Info.Title;
                }
            }
            return itemList;
        }

        private void GoToCurrentCart(object obj)
        {
            if (!_activity.TaskMenuBar.CanNavigate())
            {
                return;
            }

            // ReturnToCurrentOrder checks CanNavigate again, so this path runs the check twice.
            ReturnToCurrentOrder();
        }

        private void ReturnToCurrentOrder()
        {
            // The user and order are read again at click time instead of reusing what the popup
            // saw when it was built. Nothing is shown when there is no current order.
            IUser user = _context.GetSession().Info.User;
            if (_activity.TaskMenuBar.CanNavigate() && user != null && user.UserECommerce.CurrentOrder != null)
            {
                if (_context.GetCurrentAssembly() != null)
                {
                    // Guarded by GetCurrentAssembly, so the job's assembly is only cleared when
                    // one is open.
                    _context.GetCurrentJob().CurrentToolAssembly = null; // Avoid to re-edit tool assembly
                }

                _activity.OrderActions.ShowShoppingCartInInitStatus(user.UserECommerce.CurrentOrder);
            }
        }

        private void GoToCartManagement(object obj)
        {
            if (!_activity.TaskMenuBar.CanNavigate())
            {
                return;
            }

            if (_context.GetCurrentAssembly() != null)
            {
                _context.GetCurrentJob().CurrentToolAssembly = null; // Avoid to re-edit tool assembly
            }

            _activity.OrderActions.ShowCartManagement();
            // Cart management is shown first, then the Cart tile is highlighted. SetActiveCartMenu
            // skips the highlight while the tool assembly tile is visible.
            _activity.TaskMenuBar.SetActiveCartMenu();
        }
    }
}
