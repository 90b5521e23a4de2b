/*
 * Opens the disclaimer through the workflow aggregator, using the view model held in DataContext,
 * without making the caller wait for it to close.
 */
using MiviNor.CommonMobile.Interfaces;
using System.Waf.Applications;
using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.Client.UI.Views
{
    public class DisclaimerWindowView : ViewBase<IDisclaimerWindowView, DisclaimerViewModel>, IDisclaimerWindowView
    {
        public DisclaimerWindowView(IWorkflowAggregator workflowAggregator)
            : base(workflowAggregator)
        {

        }
        
        /// <summary>
        /// With no wait, ShowDialog returns true as soon as the display is queued on the UI thread,
        /// whatever the user later does.
        /// </summary>
        protected override bool WaitForWindowClosing => false;

        protected override void ShowViewImplementation()
        {
            WorkflowAggregator.ShowDisclaimer(ViewModel);
        }
    }
}
