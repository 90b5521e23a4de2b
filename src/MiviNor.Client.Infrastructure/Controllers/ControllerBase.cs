using System;
using System.ComponentModel;
using System.Waf.Applications;
using MiviNor.Client.Infrastructure;

namespace MiviNor.Client.Infrastructure.Controllers
{
    /// <summary>
    /// Represents the base class that is used for all controllers.
    /// </summary>
    public abstract class ControllerBase : Controller
    {
        /// <summary>
        /// Every event starts with an empty delegate, so the list is never null unless a caller
        /// assigns null; the ?.Invoke checks below are then only a second guard.
        /// </summary>
        public event EventHandler BackgroundActionStarted = delegate { };
        public event EventHandler BackgroundActionCompleted = delegate { };
        public event ActiveViewModelChangedEventHandler ActiveViewModelChanged = delegate { };
        public event ActiveSidePanelChangedEventHandler ActiveSidePanelChanged = delegate { };
        /// <summary>
        /// Handlers receive the error flag first and the text second, in the order
        /// NotifyOfAvailableNotification passes them.
        /// </summary>
        public event NotificationEventHandler OnNotificationAvailable = delegate { };

        /// <summary>
        /// Call this to initialize the underlying data bindings and commands of this controller
        /// </summary>
        /// <param name="exceptionHandler">The exception handler that is used for all actions in this controller.</param>
        public abstract void Initialize(Action<Exception> exceptionHandler);

        /// <summary>
        /// Notifies that the ActiveViewModel changed.
        /// </summary>
        /// <param name="viewModel">The new ActiveViewModel.</param>
        protected void NotifyActiveViewModelChanged(INotifyPropertyChanged viewModel)
        {
            // Raised with only the view model and no sender, so handlers cannot tell which
            // controller made the change.
            ActiveViewModelChanged?.Invoke(viewModel);
        }

        /// <summary>
        /// Notifies that the side panel changed.
        /// </summary>
        /// <param name="viewModel">The new side panel.</param>
        protected void NotifyActiveSidePanelChanged(INotifyPropertyChanged viewModel)
        {
            ActiveSidePanelChanged?.Invoke(viewModel);
        }

        /// <summary>
        /// Notifies that a background activity has started
        /// </summary>
        /// <param name="sender">Connector to the view model that created the action</param>
        /// <param name="e">Null</param>
        protected void NotifyBackgroundActionStarted(object sender, EventArgs e)
        {
            // The sender and arguments are passed through unchanged, so the e given here, which
            // may be null, is what handlers receive.
            BackgroundActionStarted?.Invoke(sender, e);
        }

        /// <summary>
        /// Notifies that a background activity has completed
        /// </summary>
        /// <param name="sender">Connector to the view model that created the action</param>
        /// <param name="e">Null</param>
        protected void NotifyBackgroundActionCompleted(object sender, EventArgs e)
        {
            // Nothing pairs this with a start call or counts them; callers must raise each
            // completion once per start.
            BackgroundActionCompleted?.Invoke(sender, e);
        }

        /// <summary>
        /// Notifies that there is a notification to be displayed
        /// </summary>
        /// <param name="isError">Denotes whether the notification is an error message</param>
        /// <param name="message">Notification text</param>
        protected void NotifyOfAvailableNotification(bool isError, string message)
        {
            OnNotificationAvailable?.Invoke(isError, message);
        }
    }
}
