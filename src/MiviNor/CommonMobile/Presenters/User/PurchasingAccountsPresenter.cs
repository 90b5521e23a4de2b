/*
 * Builds the purchasing accounts screen. The presenter creates a PurchasingAccountsViewModel from
 * the application context's controller activity and the caller's landing source, enters it, and
 * returns a task that yields a wrapping Model once the view model's ExecuteAsyncTask finishes. The
 * Model exposes that view model and a return-to-shopping-cart button.
 */
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Controllers.Export;
using MiviNor.Client.Infrastructure.ViewModels.Export;
using MiviNor.Client.Infrastructure.View_Models.User;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Services.Types;
using MiviNor.Enumerations;
using MiviNor.Interface;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.DrateDex;

namespace MiviNor.CommonMobile.Presenters.User
{
    public class PurchasingAccountsPresenter
	{
	    private readonly IWorkflowAggregator _workflowAggregator;

	    public PurchasingAccountsPresenter(IWorkflowAggregator workflowAggregator)
	    {
		    _workflowAggregator = workflowAggregator;
	    }

		public Task<Model> CreateModelAsync(NotifyObject landedFrom)
	    {
			var activity = _workflowAggregator.ApplicationContext.GetControllerActivity();
		    var model = new PurchasingAccountsViewModel(_workflowAggregator.ApplicationContext,activity,landedFrom, null, null);
		    // Enter runs before ExecuteAsyncTask is read on the next line, so the continuation is
		    // attached to whatever task Enter left there.
		    model.Enter(null);
		    // The continuation's lambda ignores the finished task, so the Model carries nothing
		    // from that task's result.
		    return TaskHelper.ContinueWithSynchronously(model.ExecuteAsyncTask, task => new Model(_workflowAggregator,model));
		}

        public class Model : ModelBase, IClosingAwareModel, IModelWithDalViewModel
        {
            public PurchasingAccountsViewModel ViewModel { get; private set; }

            private readonly IWorkflowAggregator _workflowAggregator;

            public ButtonWithImageModel ReturnToShoppingCartButton { get; set; }

            public Model(IWorkflowAggregator workflowAggregator, PurchasingAccountsViewModel model)
            {
                _workflowAggregator = workflowAggregator;
                ViewModel = model;
                // The button runs the cart command on a long-running task. Its visibility is read
                // once here, so a later change to IsLandedFromShoppingCart does not update it.
                ReturnToShoppingCartButton = new ButtonWithImageModel("/Icons/FromDesktop/shoppingcartreturn.png",
                    Resource.ReturnToShoppingCart, () => TaskHelper.StartNewLongRunning(() =>
                    {
                        ViewModel.ReturnToShoppingCartCommand.Execute(null);
                    })) {Visible = ViewModel.IsLandedFromShoppingCart, Enabled = true};
            }

            /// <summary>
            /// Close returns ExecuteAsyncTask for the caller to await only while it exists and is
            /// not canceled or faulted, because awaiting a task in either of those states would
            /// throw. Otherwise it returns a completed task.
            /// </summary>
            public override Task Close()
            {
                base.Close();
                if (ViewModel.ExecuteAsyncTask != null && ViewModel.ExecuteAsyncTask.Status != TaskStatus.Canceled &&
                    ViewModel.ExecuteAsyncTask.Status != TaskStatus.Faulted)
                {
                    return ViewModel.ExecuteAsyncTask;
                }
                return TaskHelper.CompletedTask;
            }

            _Stubs.IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel => ViewModel;
        }

    }

}
