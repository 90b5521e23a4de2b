using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Interfaces;

namespace MiviNor.Client.UI.Views
{
    /// <summary>
    /// Shows the notification window's message as the mobile notification screen, or its message with links as a dialog.
    /// </summary>
    public class NotificationWindowView : ViewBase<INotificationWindowView, NotificationWindowViewModel>, INotificationWindowView
    {
        public NotificationWindowView(IWorkflowAggregator workflowAggregator)
            : base(workflowAggregator)
        {
        }

        /// <summary>
        /// The screen has no close step of its own, so ShowDialog returns true at once.
        /// </summary>
        protected override bool WaitForWindowClosing => false;

        protected override void ShowViewImplementation()
        {
            // A message with links (an item added to a cart ...) shows as a dialog over the page, closed by OK or a link.
            if (ViewModel.HyperlinkMessage != null)
            {
                WorkflowAggregator.Container.Resolve<CommonMobile.Interfaces.IMessageBox>().ShowMessageBox(ViewModel.Title, ViewModel.HyperlinkMessage, ViewModel.ClosePopupWindowTaskCompletionSource);
                return;
            }
            WorkflowAggregator.ShowNotification(new NotificationMessageViewModel(ViewModel.Message));
        }
    }
}
