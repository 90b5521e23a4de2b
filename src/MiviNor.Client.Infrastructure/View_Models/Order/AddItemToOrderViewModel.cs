/*
 * Offers a menu of three targets for a pending set of assembly nodes: the current cart, a new cart
 * or another cart picked in a dialog. Each target runs the matching OrderManagementHelper call on
 * a background task while the application is in modal mode. A failure callback handles a faulted
 * task, and a continuation that runs only on success handles the returned messages. Any message
 * that is not Success opens a result dialog; otherwise a notification with a hyperlink to the
 * target order appears. ItemsToAdd and ItemOriginType must be set before a menu entry is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Client.ImageResources;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Message;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core.Helpers;
using MiviNor.Data;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Mcd;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    public class AddItemToOrderViewModel : NotifyObject, IAddItemToOrderViewModel
    {
        private readonly IContext _context;
        private readonly IActivity _activity;
        private readonly OrderManagementHelper _orderManagementHelper;

        /// <summary>
        /// Each read builds a new list with new commands, so bound views get fresh item instances
        /// every time the property is read.
        /// </summary>
        public List<MenuItemViewModel> MenuItems => InitAddItemToMenuItems();
        public List<AssemblyNodeViewModel> ItemsToAdd { get; set; }
        public ItemOriginType ItemOriginType { get; set; }

        /// <summary>
        /// With no current order only two entries come back, "NewCartId" then "OtherCartsId"; with
        /// one, "CurrentCartId" is first, giving three.
        /// </summary>
        protected virtual List<MenuItemViewModel> InitAddItemToMenuItems()
        {
            var menuItems = new List<MenuItemViewModel>();

            var cart = _context.GetCurrentOrder();
            if (cart != null)
            {
                menuItems.Add(new MenuItemViewModel
                {
                    UniqueId = "CurrentCartId",
                    Name = Resource.CurrentCartCaption,
                    Image = StaticImageResource.ShoppingCart,
                    IsEnabled = true,
                    Visible = true,
                    SelectedCommand = new SimpleCommand(AddItemToCurrentCart)
                });
            }

            menuItems.Add(new MenuItemViewModel
            {
                UniqueId = "NewCartId",
                Name = Resource.NewCartCaption,
                Image = StaticImageResource.NewShoppingCart,
                IsEnabled = true,
                Visible = true,
                SelectedCommand = new SimpleCommand(AddItemToNewCart)
            });

            menuItems.Add(new MenuItemViewModel
            {
                UniqueId = "OtherCartsId",
                Name = Resource.OtherCartsCaption,
                Image = StaticImageResource.PlusIcon,
                IsEnabled = true,
                Visible = true,
                SelectedCommand = new SimpleCommand(AddItemToOtherCarts)
            });

            return menuItems;
        }

        /// <summary>
        /// Selecting this entry does nothing when ItemsToAdd is null, so no dialog or modal mode
        /// starts.
        /// </summary>
        private void AddItemToOtherCarts(object obj)
        {
            if (ItemsToAdd == null)
            {
                return;
            }

            // The selector dialog is read right after ShowDialog returns; IsCancelled stays true
            // unless its confirm command ran, so closing the dialog any other way aborts here.
            var orderSelector = new AddItemToOtherOrdersViewModel(_context);
            var windowService = _context.Get<IWindowPopupService>();
            windowService.ShowDialog(orderSelector);
            if (orderSelector.SelectedOrder == null || orderSelector.IsCancelled)
            {
                return;
            }

            _activity.ApplicationActions.StartModalMode(true, Resource.AddingItemToCart);
            // The second delegate is the failure callback, so modal mode also ends when the helper
            // throws and the continuation below is skipped.
            ExecuteAsync(() => _orderManagementHelper.AddItemsToSpecifiedCart(orderSelector.SelectedOrder, ItemOriginType, ItemsToAdd), () =>
            {
                _activity.ApplicationActions.EndModalMode();
            }).ContinueWith(x =>
            {
                // Because the continuation runs only on RanToCompletion, reading x.Result here
                // cannot rethrow the helper's exception.
                _activity.ApplicationActions.EndModalMode();

                var messageList = x.Result;
                var dispatcher = _context.Get<IDispatcherContext>();
                // A null message list is treated like all-success and falls through to the
                // hyperlink notification.
                if (messageList != null)
                {
                    if (messageList.Any(r => r.MessageResult != RequestResultMessageType.Success))
                    {
                        dispatcher.Invoke(() =>
                        {
                            var viewModel = new ResultDisplayViewModel(Resource.ResultDisplayDialogCaption, messageList);

                            _context.Get<IWindowPopupService>().ShowDialog(viewModel);
                        });
                        return;
                    }
                }

                // The link targets the order that was picked.
                dispatcher.BeginInvoke(() => ShowAddToCartHyperlinkMessage(orderSelector.SelectedOrder));
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// On failure this path also removes the current order: it clears CurrentOrder, hides the
        /// cart menu and deletes that order before showing the error notification.
        /// </summary>
        private void AddItemToNewCart(object obj)
        {
            if (ItemsToAdd == null)
            {
                return;
            }

            _activity.ApplicationActions.StartModalMode(true, Resource.AddingItemToCart);
            ExecuteAsync(() => _orderManagementHelper.AddItemsToNewCart(ItemOriginType, ItemsToAdd), () =>
            {
                var cart = _context.GetCurrentOrder();
                if (cart != null)
                {
                    var userECommerce = _context.GetUserECommerce();
                    userECommerce.CurrentOrder = null;

                    _activity.TaskMenuBar.HideShoppingCartMenu();

                    userECommerce.DeleteOrder(cart.Info);
                }

                MessageHelper.ShowNotification(Resource.ShoppingCart, Resource.UnknownError, false);

                _activity.ApplicationActions.EndModalMode();
            }).ContinueWith(x =>
            {
                _activity.ApplicationActions.EndModalMode();

                var messageList = x.Result;
                var dispatcher = _context.Get<IDispatcherContext>();
                if (messageList != null)
                {
                    if (messageList.Any(r => r.MessageResult != RequestResultMessageType.Success))
                    {
                        dispatcher.Invoke(() =>
                        {
                            var viewModel = new ResultDisplayViewModel(Resource.ResultDisplayDialogCaption, messageList);

                            _context.Get<IWindowPopupService>().ShowDialog(viewModel);
                        });
                        return;
                    }
                }

                // The hyperlink uses whatever GetCurrentOrder returns after the add, rather than
                // an order captured beforehand.
                dispatcher.BeginInvoke(() => ShowAddToCartHyperlinkMessage(_context.GetCurrentOrder()));
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Unlike the other two paths, the notification here needs a non-null message list in which
        /// every entry is Success; a null list shows nothing.
        /// </summary>
        private void AddItemToCurrentCart(object obj)
        {
            if (ItemsToAdd == null)
            {
                return;
            }

            _activity.ApplicationActions.StartModalMode(true, Resource.AddingItemToCart);
            ExecuteAsync(() => _orderManagementHelper.TryAddMultipleItemsToCurrentOrder(ItemOriginType, ItemsToAdd), () =>
            {
                _activity.ApplicationActions.EndModalMode();
            }).ContinueWith(x =>
            {
                _activity.ApplicationActions.EndModalMode();
                var messageList = x.Result;
                var dispatcher = _context.Get<IDispatcherContext>();
                if (messageList != null)
                {
                    if (messageList.Any(r => r.MessageResult != RequestResultMessageType.Success))
                    {
                        dispatcher.Invoke(() =>
                        {
                            var viewModel = new ResultDisplayViewModel(Resource.ResultDisplayDialogCaption, messageList);

                            _context.Get<IWindowPopupService>().ShowDialog(viewModel);
                        });
                    }
                    else
                    {
                        dispatcher.BeginInvoke(() => ShowAddToCartHyperlinkMessage(_context.GetCurrentOrder()));
                    }
                }
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Starts the work on the default thread-pool scheduler straight away and gives
        /// TaskHelper2.LogExceptions a wrapper that calls failureCallback only if one was passed,
        /// so callers can chain ContinueWith on the returned task.
        /// </summary>
        private Task<T> ExecuteAsync<T>(Func<T> action, Action failureCallback = null)
        {
            var task = new Task<T>(action);
            task.Start(TaskScheduler.Default);
            TaskHelper2.LogExceptions(task, () => { failureCallback?.Invoke(); });
            return task;
        }

        /// <summary>
        /// The message reads as the resource text, then the order title as a link, then a full
        /// stop; the order rides in the click arguments so the handler can open it.
        /// </summary>
        private void ShowAddToCartHyperlinkMessage(IOrder targetOrder)
        {
            var addToCartMessage = new List<ITextFormat>
            {
                new TextFormat(Resource.AddedItemToCart),
                new HyperLinkFormat(targetOrder.Info.Title, OnClickAddToCartHyperlink, new HyperLinkClickEventArgs(NotificationMessageHyperlinkEventType.Custom, targetOrder)),
                new TextFormat(".")
            };

            MessageHelper.ShowHyperlinkMessage(Resource.AddItemToCart, StaticImageResource.ShoppingCart, addToCartMessage);
        }

        /// <summary>
        /// Any dialog action carried by the arguments runs first, then the order's cart opens in
        /// its initial state; a parameter that is not an IOrder stops after the dialog action.
        /// </summary>
        private void OnClickAddToCartHyperlink(object obj)
        {
            if (!(obj is IHyperLinkClickEventArgs e))
            {
                return;
            }

            e.OnClickDialogAction?.Invoke();

            if (!(e.Parameter is IOrder order))
            {
                return;
            }

            _activity.OrderActions.ShowShoppingCartInInitStatus(order);
        }

        /// <summary>
        /// IActivity is resolved from the context once here, so the context must be able to supply
        /// it when this view model is built.
        /// </summary>
        public AddItemToOrderViewModel(IContext context, OrderManagementHelper orderManagementHelper)
        {
            _context = context;
            _activity = _context.Get<IActivity>();
            _orderManagementHelper = orderManagementHelper;
        }
    }
}
