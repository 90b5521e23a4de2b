using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.User;
using MiviNor.Interface;

namespace MiviNor.Client.Services.Tasks
{
    /// <summary>
    /// A task run by the server (a queued export or report). Its state follows the task
    /// information the server last reported; the file info arrives once its result is downloaded.
    /// </summary>
    public class ServerTask : TaskBase
    {
        public ITaskInformation ServerTaskObj { get; private set; }

        /// <summary>
        /// The export warnings of a restored task, as the text they were saved as.
        /// </summary>
        public string WarningsAsText { get; }

        public ServerTask(ITaskInformation serverTaskObj)
            : base(null, null, null)
        {
            TaskId = serverTaskObj.TaskId;
            CreatedDateTime = serverTaskObj.CreatedUtc.ToLocalTime();
            UpdateTask(serverTaskObj);
        }

        /// <summary>
        /// A finished server task restored from the saved task records.
        /// </summary>
        public ServerTask(int taskId, IDownloadFileInfo downloadedFileInfo, string taskMessage, string warningsAsText)
            : this(new TaskInformation { TaskId = taskId, TaskMessage = taskMessage, TaskStatus = McTaskStatus.Completed })
        {
            WarningsAsText = warningsAsText;
            SetRestored(downloadedFileInfo);
        }

        public void UpdateTask(ITaskInformation serverTaskObj)
        {
            ServerTaskObj = serverTaskObj;
            switch (serverTaskObj.TaskStatus)
            {
                case McTaskStatus.Completed:
                case McTaskStatus.UserDownloaded:
                    IsBusy = false;
                    IsCompleted = true;
                    break;
                case McTaskStatus.Failed:
                case McTaskStatus.Zombie:
                    IsBusy = false;
                    IsFaulty = true;
                    break;
                case McTaskStatus.Cancelled:
                case McTaskStatus.Dismissed:
                    IsBusy = false;
                    IsCancelled = true;
                    break;
                default:
                    IsBusy = true;
                    break;
            }
        }

        public void SetFileInfo(IDownloadFileInfo downloadedFileInfo)
        {
            DownloadedFileInfo = downloadedFileInfo;
        }
    }
}
