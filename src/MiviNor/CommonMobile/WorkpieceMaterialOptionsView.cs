using MiviNor.Client.Infrastructure.ViewModels.Workpieces;
using MiviNor.Client.Infrastructure.Views.Workpiece;
using MiviNor.Client.UI.Views;
using MiviNor.CommonMobile.Interfaces;

namespace MiviNor.CommonMobile
{
    public class WorkpieceMaterialOptionsView : ViewBase<IWorkpieceMaterialOptionsView, WorkpieceMaterialOptionsViewModel>, IWorkpieceMaterialOptionsView
    {
        public WorkpieceMaterialOptionsView(IWorkflowAggregator workflowAggregator)
            : base(workflowAggregator)
        {
        }

        /// <summary>
        /// The dialog may end without OK (cancelled or dismissed), so its end also completes the
        /// close task ShowDialog waits on.
        /// </summary>
        protected override void ShowViewImplementation()
        {
            var viewModel = ViewModel;
            WorkflowAggregator.ShowAdvancedMaterialDialogAsync(viewModel)
                .ContinueWith(t => viewModel.ClosePopupWindowTaskCompletionSource.TrySetResult(viewModel.OptionSelected));
        }
    }
}
