using MiviNor.Client.Services.Tasks;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Tasks
{
    /// <summary>
    /// Row of a task the server runs (a queued export or report). The message is the one the
    /// server last reported; the file can be opened once its result has been downloaded.
    /// </summary>
    public class ServerTaskViewModel : TaskDownloadFileViewModel
    {
        public ServerTaskViewModel(IContext context, TaskBase backgroundTask) : base(backgroundTask)
        {
            UpdateMessageAndBindings();
        }

        protected override sealed void UpdateMessageAndBindings()
        {
            var serverTask = (ServerTask)BackgroundTask;
            // The file info arrives only after the result was downloaded.
            DownloadedFileInfo = serverTask.DownloadedFileInfo;
            Message = serverTask.ServerTaskObj.TaskMessage;
            if (IsCompleted && DownloadedFileInfo != null)
            {
                RaisePropertyChanged(() => CanOpenFile);
            }
        }
    }
}
