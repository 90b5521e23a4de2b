using System;
using System.Linq;
using System.Waf.Applications;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Common.Core;
using MiviNor.Client.Infrastructure.View_Interfaces.Catalogs;
using MiviNor.Client.Infrastructure.View_Models.Search;

namespace MiviNor.CommonMobile.Presenters.BrandChoosing
{
    /// <summary>
    /// Lets desktop catalog code show the mobile brand screen through its window-view interface.
    /// </summary>
    public class CatalogSearchListWindowView : MiviNor.Client.Infrastructure.View_Interfaces.Catalogs.ICatalogSearchListWindowView, IView
    {
        private WorkflowAggregatorBase _workflowAggregator;

        /// <summary>
        /// The DataContext for the View.
        /// </summary>
        public object DataContext { get; set; }

        /// <summary>
        /// Parameterized C# wire-up for View that implements IView.
        /// </summary>
        public CatalogSearchListWindowView(IWorkflowAggregator workflowAggregator)
        {
            this._workflowAggregator = (WorkflowAggregatorBase)workflowAggregator;
        }

        /// <summary>
        /// Show and Hide do nothing; only ShowDialog and Close affect the screen.
        /// </summary>
        public void Show()
        {
            
        }
        /// <summary>
        /// Show the view modally, also known as modal, as in a blocking call that disallows use of the calling window.
        /// </summary>
        /// <returns>A nullable value which dictates the result from the View in a tri-state response.</returns>
        public bool? ShowDialog()
        {
            // Must be called off the UI thread: the method blocks on a task result that only the
            // UI can complete, so calling it on the UI thread would deadlock.
            var dispatcher = ApplicationObjectsProvider.Instance.Get<MiviNor.Client.Infrastructure.Controllers.IDispatcherContext>();
            if (dispatcher.CheckAccess())
            {
                throw new Exception("Cannot show brand selector from main thread! Invoke the entire call or something.");
            }
            // DataContext must be a CatalogSearchListPageViewModel before ShowDialog is called, or
            // the cast throws.
            var dalViewModel = (CatalogSearchListPageViewModel)DataContext;
            var mobileViewModel = this._workflowAggregator.Container.Resolve<CatalogSearchListMobileViewModel>();
            mobileViewModel.Initialize(dalViewModel);
            // BeginInvoke queues the screen on the UI thread without waiting, so this thread moves
            // straight on to block below.
            dispatcher.BeginInvoke(() => this._workflowAggregator.ShowBrandChoosingScreen(mobileViewModel));

            // Blocks until the mobile view model closes (false) or Close is called (true).
            return dalViewModel.ClosePopupWindowTaskCompletionSource.Task.Result;
        }

        public void Hide()
        {
        }
        /// <summary>
        /// Close the view.
        /// </summary>
        public void Close()
        {
            // Completes the dialog with true; if the mobile view model already set false, this
            // call has no effect.
            CatalogSearchListPageViewModel myDataContext = (CatalogSearchListPageViewModel)this.DataContext;
            myDataContext.ClosePopupWindowTaskCompletionSource.TrySetResult(true);
        }
    }
}
