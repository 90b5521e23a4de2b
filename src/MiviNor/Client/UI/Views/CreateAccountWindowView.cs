/*
 * Opens the account registration popup through the workflow aggregator. The inherited ShowDialog
 * posts it to the UI thread, and waits on the view model's close task only when the view is used
 * as modal.
 */
using System.Waf.Applications;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.Client.UI.Views
{
    public class CreateAccountWindowView : ViewBase<ICreateAccountWindowView, CreateAccountViewModel>, ICreateAccountWindowView
    {
        public CreateAccountWindowView(IWorkflowAggregator workflowAggregator)
            : base(workflowAggregator)
        {
        }

        /// <summary>
        /// ShowDialog blocks for the result only when the view is modal.
        /// </summary>
        protected override bool WaitForWindowClosing => IsModal;

        protected override void ShowViewImplementation()
        {
            WorkflowAggregator.ShowRegisterPopup(ViewModel);
        }

        /// <summary>
        /// Defaults to false, so ShowDialog returns true at once unless this is set before showing.
        /// </summary>
        public bool IsModal { get; set; }
    }
}
