/*
 * Builds the status text for report download tasks from the report's object name.
 */
using MiviNor.Client.Services.Tasks;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.Client.Infrastructure.View_Models.Tasks
{
    public class TaskDownloadReportViewModel : TaskDownloadFileViewModel
    {
        public TaskDownloadReportViewModel(TaskDownloadReport backgroundTask) : base(backgroundTask)
        {
            // Assigned before the first message build, which formats ObjectName into each text.
            DownloadedFileInfo = backgroundTask.DownloadedFileInfo;
            UpdateMessageAndBindings();
        }

        /// <summary>
        /// Independent ifs as in the other task view models, so IsFaulty, checked last, overrides
        /// an earlier completed message. CanOpenFile is re-raised only on completion.
        /// </summary>
        protected override sealed void UpdateMessageAndBindings()
        {
            if (IsBusy)
            {
                Message = string.Format(Resource.DownloadingJobReport, DownloadedFileInfo.ObjectName);
            }
            if (IsCancelled)
            {
                Message = string.Format(Resource.DownloadJobReportCanceled, DownloadedFileInfo.ObjectName);
            }
            if (IsCompleted)
            {
                Message = string.Format(Resource.JobReportDownloadSuccess, DownloadedFileInfo.ObjectName);
                RaisePropertyChanged(() => CanOpenFile);
            }
            if (IsFaulty)
            {
                Message = string.Format(Resource.DownloadReportError, DownloadedFileInfo.ObjectName);
            }
        }
    }
}
