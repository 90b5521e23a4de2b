/*
 * Loads one tab's worth of the user's orders in the background and exposes commands that act
 * either on an order passed as the command parameter or on the current selection. On a cart tab
 * the list holds the open orders, and on any other tab it holds the orders that are not open; in
 * both cases the list is sorted newest-modified first. Enter starts a load and Leave cancels it
 * through the shared token source. The completion callback drops a cancelled result and otherwise
 * swaps the list on the dispatcher. Server-side changes (merge, copy, split, delete) go through
 * ChangeOrders, which reloads the list once the change returns.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.AppSettings;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.Dialogs;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    /// <summary>
    /// The user's open carts or placed orders, as chosen by the tab, with the commands acting on
    /// the selection. A command given an order acts on it; otherwise it acts on the selected
    /// orders. The picker for other carts lists every open cart but the current one.
    /// </summary>
    public class OrderCollectionViewModel : ActivityViewModel
    {
        private ObservableCollection<OrderViewModel> _orders;
        private OrderViewModel _selectedOrder;

        /// <summary>
        /// Every can-execute goes through Target, so it follows both the parameter and the
        /// selection. For example, with two rows selected and no parameter on a cart tab, Merge is
        /// enabled while Edit, which needs exactly one target, is not.
        /// </summary>
        public OrderCollectionViewModel(IContext context, OrderManagementPane selectedTab) : base(context)
        {
            SelectedTab = selectedTab;
            SelectedItems = new ObservableCollection<OrderViewModel>();

            EditCommand = new SimpleCommand(o => Activity.OrderActions.ShowShoppingCart(Target(o).First().Order), o => Target(o).Count == 1);
            DetailsCommand = new SimpleCommand(o => Activity.OrderActions.ShowShoppingCart(Target(o).First().Order), o => Target(o).Count == 1);
            RenameCartCommand = new SimpleCommand(o => RenameCart(Target(o).First()), o => IsCartTab && Target(o).Count == 1);
            DeleteCommand = new SimpleCommand(o => DeleteOrders(Target(o)), o => Target(o).Any());
            SendOrderQuoteFileCommand = new SimpleCommand(o => SendQuoteFile(Target(o).First().Order), o => Target(o).Count == 1);
            ExportShoppingCartCommand = new SimpleCommand(o => ExportOrders(Target(o)), o => Target(o).Any());
            SendCopyToCommand = new SimpleCommand(o => Activity.OrderActions.SendOrders(Target(o).Select(r => r.Order).ToList()), o => Target(o).Any());
            // Merging needs at least two carts. The merged cart comes from the server, so the list
            // is reloaded afterwards instead of being patched.
            MergeCartsCommand = new SimpleCommand(o => ChangeOrders(() => ECommerce.MergeOrders(Target(o).Select(r => r.Order.Info).ToList()), Resource.MergeCarts),
                o => IsCartTab && Target(o).Count > 1);
            CopyOrderToNewCartCommand = new SimpleCommand(o => ChangeOrders(() => ECommerce.CopyOrder(Target(o).First().Order.Info.OrderId), Resource.CopyingOrder),
                o => Target(o).Count == 1);
            // Split is offered on cart tabs for one or more targets, and all their ids are sent in
            // a single call.
            SplitCartsCommand = new SimpleCommand(o => ChangeOrders(() => ECommerce.SplitOrders(Target(o).Select(r => r.Order.Info.OrderId).ToList(), false), Resource.SplitCarts),
                o => IsCartTab && Target(o).Any());
        }

        public OrderManagementPane SelectedTab { get; }

        public ObservableCollection<OrderViewModel> Orders
        {
            get { return _orders; }
            private set
            {
                // IsItemsSourceEmpty is derived from Orders, so it is raised whenever Orders is
                // replaced.
                SetProperty(ref _orders, value, nameof(Orders));
                RaisePropertyChanged(nameof(IsItemsSourceEmpty));
            }
        }

        public ObservableCollection<OrderViewModel> SelectedItems { get; }

        public OrderViewModel SelectedOrder
        {
            get { return _selectedOrder; }
            set { SetProperty(ref _selectedOrder, value, nameof(SelectedOrder)); }
        }

        /// <summary>
        /// This is false while busy, so the list only counts as empty once no load is running.
        /// Orders is null until the first load completes.
        /// </summary>
        public bool IsItemsSourceEmpty => !IsBusy && !Orders.AnyOpt();

        public string NameColumnHeader => IsCartTab ? Resource.Cart : Resource.Name;

        public string EditCaption => Resource.EditCart;

        /// <summary>
        /// Unlike IsCartTab, this leaves out the AddItemToOtherCarts picker.
        /// </summary>
        public bool SplitCartButtonVisible => SelectedTab == OrderManagementPane.OpenCarts;

        public ICommand EditCommand { get; }
        public ICommand DetailsCommand { get; }
        public ICommand RenameCartCommand { get; }
        public ICommand DeleteCommand { get; }
        public ICommand SendOrderQuoteFileCommand { get; }
        public ICommand ExportShoppingCartCommand { get; }
        public ICommand SendCopyToCommand { get; }
        public ICommand MergeCartsCommand { get; }
        public ICommand CopyOrderToNewCartCommand { get; }
        public ICommand SplitCartsCommand { get; }

        /// <summary>
        /// The other-carts picker lists open carts too, so it is filtered and commanded like the
        /// open-carts tab.
        /// </summary>
        private bool IsCartTab => SelectedTab == OrderManagementPane.OpenCarts || SelectedTab == OrderManagementPane.AddItemToOtherCarts;

        /// <summary>
        /// This is resolved from the context on every read rather than cached.
        /// </summary>
        private IActivity Activity => Get<IActivity>();

        private IUserECommerce ECommerce => GetUserECommerce();

        public override void Enter(object obj)
        {
            LoadOrders();
        }

        public override void Leave()
        {
            // Cancelling here makes a load that finishes after leaving return without touching the
            // list.
            _cancellationTokenSource?.Cancel();
        }

        /// <summary>
        /// A parameter that is an OrderViewModel is the only target. Otherwise the targets are a
        /// copy of the multi-selection, falling back to SelectedOrder when nothing is
        /// multi-selected. The result is an empty list when neither exists.
        /// </summary>
        private List<OrderViewModel> Target(object parameter)
        {
            var order = parameter as OrderViewModel;
            if (order != null)
                return new List<OrderViewModel> { order };
            // The selection is copied, so adding SelectedOrder below does not change the bound
            // SelectedItems.
            var selection = SelectedItems.ToList();
            if (!selection.Any() && SelectedOrder != null)
                selection.Add(SelectedOrder);
            return selection;
        }

        private void LoadOrders()
        {
            // Each load gets a new source, so Leave cancels only the most recent load.
            _cancellationTokenSource = new CancellationTokenSource();
            ExecuteAsync(_cancellationTokenSource.Token,
                () =>
                {
                    // Orders are refreshed before they are read, so the tab shows the server's
                    // current state.
                    ECommerce.RefreshOrders();
                    var current = ECommerce.CurrentOrder;
                    // The open-status test must equal IsCartTab. For example, an Open order passes
                    // on OpenCarts (true == true) and is dropped on a non-cart tab (true ==
                    // false). On the picker, the current cart is excluded by reference.
                    return ECommerce.Orders
                        .Where(order => (order.Info.Status == OrderStatus.Open) == IsCartTab)
                        .Where(order => SelectedTab != OrderManagementPane.AddItemToOtherCarts || order != current)
                        .OrderByDescending(order => order.Info.DateModified)
                        .Select(order => new OrderViewModel(order)).ToList();
                },
                (token, rows) =>
                {
                    // A load cancelled by Leave leaves the list as it was.
                    if (token.IsCancellationRequested)
                        return;
                    // The bound collections are changed on the dispatcher. The selection is
                    // cleared because its rows are not part of the new list.
                    GetDispatcherContext().Invoke(() =>
                    {
                        SelectedItems.Clear();
                        SelectedOrder = null;
                        Orders = new ObservableCollection<OrderViewModel>(rows);
                    });
                },
                Resource.LoadingShoppingCart);
        }

        /// <summary>
        /// Runs a change of the user's orders in the background and reloads the list after it.
        /// </summary>
        private void ChangeOrders<T>(System.Func<T> change, string waitMessage)
        {
            // No token is used, so leaving the tab does not stop a change that was sent. The
            // change's return value is ignored and only triggers the reload.
            ExecuteAsync(CancellationToken.None, change, (token, result) => LoadOrders(), waitMessage);
        }

        /// <summary>
        /// The cart list's menu runs Rename on the UI thread, where the rename dialog cannot be waited for, so the new
        /// name is asked for in the background.
        /// </summary>
        private void RenameCart(OrderViewModel row)
        {
            // Task.Run returns at once, so the menu command completes before the user answers the
            // dialog.
            Task.Run(() =>
            {
                var dialog = new RenameViewModel(Resource.Rename, Resource.Name, row.Order.Info.Title);
                if (!dialog.ShowModal(this))
                    return;

                var info = row.Order.Info;
                // Surrounding spaces are trimmed and not stored in the title.
                info.Title = dialog.NewName.Trim();
                // The row is notified on the dispatcher, and only after UpdateOrder returns.
                ExecuteAsync(() => ECommerce.UpdateOrder(row.Order, info), () => GetDispatcherContext().Invoke(row.NotifyOnRename));
            });
        }

        private void DeleteOrders(List<OrderViewModel> rows)
        {
            // The plural warning is shown for more than one row. Declining returns before anything
            // is sent.
            if (!MessageHelper.ConfirmUserRequest(rows.Count > 1 ? Resource.DeleteMultipleOrderWarning : Resource.DeleteOrder, Resource.DeleteOrder))
                return;

            // All rows are deleted in one call, and the list is reloaded after it.
            ChangeOrders(() => ECommerce.DeleteMultipleOrders(rows.Select(r => (IOrderInfo)r.Order.Info).ToList()), Resource.DeletingOrder);
        }

        /// <summary>
        /// Asks for the address, the order's confirmation address first, and sends the quote file
        /// there; a cancelled dialog sends nothing.
        /// </summary>
        private void SendQuoteFile(IOrder order)
        {
            // The prompt is pre-filled with the order's confirmation email, or with the user's own
            // address when the order has none.
            var email = GetExportedService<IECommerceDialogService>().RequestQuoteEmail(order.Info.ConfirmationEmail ?? GetUser()?.Info?.EmailAddress);
            // An empty or whitespace answer counts as a cancelled dialog.
            if (string.IsNullOrWhiteSpace(email))
                return;

            ExecuteAsync(() => Activity.OrderActions.SendQuoteFile(order, email));
        }

        private void ExportOrders(List<OrderViewModel> rows)
        {
            // The save dialog opens in the download folder and offers only xlsx. A single row
            // suggests its own title as the file name, while several rows suggest the generic cart
            // name.
            var folder = AppLocalSettingsHandler.Default.GetDownloadModelFilePath();
            var name = rows.Count == 1 ? rows[0].OrderTitle : Resource.ShoppingCart;
            var filePath = GetExportedService<IFileSaveAsDialogService>().GetFilePath(name, new List<string> { "xlsx" }, folder);
            // The path is passed on exactly as the dialog returned it.
            Activity.OrderActions.ExportShoppingCartOrder(rows.Select(r => r.Order).ToList(), filePath);
        }
    }
}
