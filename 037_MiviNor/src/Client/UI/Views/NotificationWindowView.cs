using System.Linq;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Interfaces;

namespace MiviNor.Client.UI.Views
{
    /// <summary>
    /// Shows the notification window's message (or the text of its hyperlink message) as the mobile notification screen.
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
            // A message with hyperlinks is shown as its text.
            WorkflowAggregator.ShowNotification(new NotificationMessageViewModel(ViewModel.Message ?? string.Concat(ViewModel.HyperlinkMessage?.Select(t => t.Text) ?? new string[0])));
        }
    }
}
