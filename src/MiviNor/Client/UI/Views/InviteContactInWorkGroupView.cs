/*
 * Opens the invite-contact-to-workgroup popup through the workflow aggregator. The inherited
 * ShowDialog posts it to the UI thread and returns the result that the view model's close task
 * completes with.
 */
using MiviNor.CommonMobile.Interfaces;
using System.Waf.Applications;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.ViewModels;

namespace MiviNor.Client.UI.Views
{
    public class InviteContactInWorkGroupView : ViewBase<IInviteContactInWorkGroupView, InviteUserInWorkGroupViewModel>, IInviteContactInWorkGroupView
    {
        public InviteContactInWorkGroupView(IWorkflowAggregator workflowAggregator)
            : base(workflowAggregator)
        {

        }

        /// <summary>
        /// Blocks the calling thread until the invite popup closes.
        /// </summary>
        protected override bool WaitForWindowClosing => true;

        protected override void ShowViewImplementation()
        {
            // ViewModel casts DataContext, so DataContext must already hold an
            // InviteUserInWorkGroupViewModel when this runs.
            WorkflowAggregator.ShowInviteContactInWorkgroup(ViewModel);
        }
    }
}
