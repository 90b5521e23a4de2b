/*
 * Shows the freeform order-item popup for the view model given to the constructor, and blocks the
 * caller until the popup closes. ShowDialog runs AddOrderItemFreeform synchronously. That method
 * links the view model's OK and cancel requests to its own close methods, asks the workflow
 * aggregator on the UI thread to show it, and then waits on the view model's completion source.
 */
using System;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.View_Interfaces;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;

namespace MiviNor.Client.UI.Views
{
    public class AddFreeformItemView
    {
        private readonly AddFreeformItemViewModel _addOrderItemFreeformViewModel;
        
        public IInputDialog InputDialog { get; set; }
        
        public IWorkflowAggregator WorkflowAggregator { get; set; }

        public AddFreeformItemView(AddFreeformItemViewModel addOrderItemFreeformViewModel)
        {
            _addOrderItemFreeformViewModel = addOrderItemFreeformViewModel;
        }
              
        /// <summary>
        /// WorkflowAggregator must be assigned before this runs. The result is the value that
        /// completes the view model's completion source.
        /// </summary>
        protected virtual async Task<bool> AddOrderItemFreeform(AddFreeformItemViewModel addOrderItemFreeform)
        {
            addOrderItemFreeform.OkRequested += (sender, args) => addOrderItemFreeform.CloseWithOk();
            addOrderItemFreeform.CancelRequested += (sender, args) => addOrderItemFreeform.CloseWithCancel();
            TaskHelper.InvokeOnUIThread(() =>
            {
                WorkflowAggregator.ShowAddOrderItemFreeform(addOrderItemFreeform);
            });

            return await addOrderItemFreeform.ClosePopupWindowTaskCompletionSource.Task;
        }

        public bool? ShowDialog()
        {
            // Result blocks the calling thread until the popup's completion source is set. The
            // bool is widened to bool?, so null never comes back.
            return AddOrderItemFreeform(_addOrderItemFreeformViewModel).Result;
        }
    }
}
