/*
 * Dialog model for choosing another order to receive items. It hosts an order collection in the
 * AddItemToOtherCarts pane, and confirming is allowed only once an order is selected. Confirming
 * clears the cancelled flag and closes the dialog, so the caller reads SelectedOrder and
 * IsCancelled after ShowDialog returns.
 */
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Common.Core;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    public class AddItemToOtherOrdersViewModel : ViewModelBase
    {
        private SimpleCommand _confirmCommand;
        /// <summary>
        /// Starts as true so that closing the dialog without confirming counts as a cancel.
        /// </summary>
        private bool _isCancelled = true;
        private readonly OrderCollectionViewModel _orderCollectionViewModel;

        public OrderCollectionViewModel ChildViewModel => _orderCollectionViewModel;

        /// <summary>
        /// Created on first read and then reused, so the same instance holds the CanExecute
        /// predicate.
        /// </summary>
        public SimpleCommand ConfirmCommand => _confirmCommand ?? (_confirmCommand = new SimpleCommand(ExecuteConfirm, CanExecuteConfirm));

        public IOrder SelectedOrder => _orderCollectionViewModel.SelectedOrder?.Order;
        public bool IsCancelled => _isCancelled;

        private void ExecuteConfirm(object obj)
        {
            var windowPopupService = ApplicationObjectsProvider.Instance.Get<IWindowPopupService>();
            _isCancelled = false;
            windowPopupService.CloseDialog(this);
        }

        private bool CanExecuteConfirm(object obj)
        {
            return _orderCollectionViewModel.SelectedOrder != null;
        }

        public AddItemToOtherOrdersViewModel(IContext context)
        {
            _orderCollectionViewModel = new OrderCollectionViewModel(context, OrderManagementPane.AddItemToOtherCarts);
            // Entered straight away with a null argument so the order list is ready before the
            // dialog shows.
            _orderCollectionViewModel.Enter(null);
        }
    }
}
