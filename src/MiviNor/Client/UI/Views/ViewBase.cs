/*
 * Base for popup views whose view model lives in DataContext and signals closing through a
 * completion source. ShowDialog queues the subclass's ShowViewImplementation on the UI thread. By
 * default it then blocks until that source completes. Hide and Close finish the wait by setting
 * the result to true. Show is ShowDialog with the result discarded.
 */
using MiviNor.CommonMobile.Interfaces;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Waf.Applications;
using MiviNor.CommonMobile.Helpers;

namespace MiviNor.Client.UI.Views
{
    public abstract class ViewBase<TView, TModel> 
        where TView : IView 
        where TModel : ViewModel<TView>
    {
        protected readonly IWorkflowAggregator WorkflowAggregator;

        public ViewBase(IWorkflowAggregator workflowAggregator)
        {
            WorkflowAggregator = workflowAggregator;
        }

        public object DataContext { get; set; }

        /// <summary>
        /// DataContext must hold a TModel before ShowDialog or Hide runs. If it is null, ViewModel
        /// is null and the later access fails. Any other type fails this cast.
        /// </summary>
        public TModel ViewModel => (TModel)DataContext;

        public void Show()
        {
            ShowDialog();
        }

        protected abstract void ShowViewImplementation();

        protected virtual bool WaitForWindowClosing => true;

        public virtual bool? ShowDialog()
        {
            TaskHelper.BeginInvokeOnUIThread(ShowViewImplementation);
            if (WaitForWindowClosing)
            {
                // Blocks the caller until the completion source receives a result, for example
                // true from Hide.
                return ViewModel.ClosePopupWindowTaskCompletionSource.Task.Result;
            }
            return true;
        }

        public void Hide()
        {
            TaskHelper.BeginInvokeOnUIThread(() =>
            {
                // TrySetResult does nothing once the source is already complete, so repeated Hide
                // or Close calls keep the first result.
                ViewModel.ClosePopupWindowTaskCompletionSource.TrySetResult(true);
            });
        }

        public void Close()
        {
            Hide();
        }
    }
}
