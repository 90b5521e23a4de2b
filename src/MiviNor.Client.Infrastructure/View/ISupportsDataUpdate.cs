using System.Threading;

namespace MiviNor.Client.Infrastructure.View
{
    /// <summary>
    /// Defines whether a ViewModel supports the data update action when this update action is clicked.
    /// </summary>
    public interface ISupportsDataUpdate
    {
        /// <summary>
        /// Called to update the data of the given viewmodel.
        /// </summary>
        /// <param name="messageViewModel">Out parameter indicating the messageViewModel which is returned to display information to the user.</param>
        /// <param name="cancellationTokenSource">CancellationTokenSource to support cancellation of the update</param>
        bool UpdateData(out object messageViewModel, CancellationTokenSource cancellationTokenSource = null);

        /// <summary>
        /// Gets the message of the wait panel.
        /// </summary>
        string WaitMessage { get; }

        /// <summary>
        /// Indicates if this view model provides its own busy indicator.
        /// </summary>
        bool SupportsOwnBusyIndicator { get; }
    }
}
