/*
 * Opens the change-password popup through the workflow aggregator, using the view model held in
 * DataContext. It keeps ViewBase's default of waiting, so ShowDialog blocks until the popup's
 * completion source gets a result.
 */
using MiviNor.CommonMobile.Interfaces;
using System.Waf.Applications;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.View;

namespace MiviNor.Client.UI.Views
{
    public class ChangePasswordWindowView : ViewBase<IChangePasswordWindowView, ChangePasswordViewModel>, IChangePasswordWindowView
    {
        public ChangePasswordWindowView(IWorkflowAggregator workflowAggregator)
            : base(workflowAggregator)
        {

        }

        protected override void ShowViewImplementation()
        {
            WorkflowAggregator.ShowChangePasswordPopup(ViewModel);
        }
    }
}
