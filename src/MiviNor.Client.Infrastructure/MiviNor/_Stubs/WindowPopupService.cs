/*
 * Records popups instead of opening windows: ShowDialog stores the view model as the open one,
 * resets its close completion source when it has one, and runs any handler registered for its
 * exact type through SetHandler. CloseDialog clears that record and completes the close source or
 * runs the close command that the view model's type exposes. IsDialogOpen compares by reference
 * against the stored view model, so only the most recent dialog counts as open.
 */
using System;
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Client.Infrastructure.View_Models.Search;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common.Core;

namespace MiviNor._Stubs
{
    public class WindowPopupService : IWindowPopupService
    {

        public object ViewModel { get; set; } 
        /// <summary>
        /// Keyed by exact runtime type, so a handler for a base type never matches a derived view
        /// model.
        /// </summary>
        private readonly Dictionary<Type, Action<object>> _handlers;
        /// <summary>
        /// Static, so it is resolved once and shared by every instance.
        /// </summary>
        protected static IDispatcherContext _dispatcher = ApplicationObjectsProvider.Instance.Get<IDispatcherContext>();

        public WindowPopupService()
        {
            _handlers = new Dictionary<Type, Action<object>>();
        }

        public void ShowDialog(object viewModel)
        {
            ViewModel = viewModel;

            if (viewModel is AsyncEnabledViewModel asyncViewModel)
            {
                // Reset before the handler runs, so anything awaiting closure waits on a fresh
                // source.
                asyncViewModel.ResetClosePopupWindowTaskCompletionSource();
            }

            if (_handlers.TryGetValue(viewModel.GetType(), out Action<object> handler))
            {
                handler(viewModel);
            }
        }

        public void SetHandler<T>(Action<T> handler)
        {
            // Registering the same T again replaces the earlier handler.
            _handlers[typeof(T)] = x => handler((T)x);
        }

        public void CloseDialog(object viewModel)
        {
            // Cleared whatever view model is passed, even one that is not the open one.
            ViewModel = null;

            if (viewModel is AsyncEnabledViewModel asyncViewModel)
            {
                // TrySetResult returns false rather than throwing if the source is already
                // completed.
                _dispatcher.Invoke(new Action(() => asyncViewModel.ClosePopupWindowTaskCompletionSource.TrySetResult(true)));
            }

            if (viewModel is OkCancelDialogViewModel okCancelDialogViewModel)
            {
                _dispatcher.Invoke(new Action(() => okCancelDialogViewModel.ClosePopupWindowTaskCompletionSource.TrySetResult(true)));
            }

            if (viewModel is AddItemToOtherOrdersViewModel addItemToOtherOrdersViewModel)
            {
                // The child's completion source is the one completed here, not one on the outer
                // view model.
                _dispatcher.Invoke(new Action(() => addItemToOtherOrdersViewModel.ChildViewModel.ClosePopupWindowTaskCompletionSource.TrySetResult(true)));
            }

            if (viewModel is RequestCustomToolViewModel requestCustomToolViewModel)
            {
                requestCustomToolViewModel.ClosedCommand.Execute(null);
            }

            if (viewModel is ChangeEmailAddressViewModel changeEmailAddressViewModel)
            {
                changeEmailAddressViewModel.OnClosedCommand.Execute(null);
            }

            if (viewModel is EditToolItemPropertyViewModel editToolItemPropertyViewModel)
            {
                if (editToolItemPropertyViewModel.ChildViewModel is EditProjectionLengthViewModel editProjectionLengthViewModel)
                {
                    editProjectionLengthViewModel.ClosePopupWindowTaskCompletionSource.TrySetResult(true);
                }
            }
            
        }

        public void ShowNonModalDialog(object viewModel)
        {
            // Non-modal dialogs share the modal path and its single open-dialog record.
            ShowDialog(viewModel);
        }

        public bool IsDialogOpen(object viewModel)
        {
            return ReferenceEquals(ViewModel, viewModel);
        }
    }
}
