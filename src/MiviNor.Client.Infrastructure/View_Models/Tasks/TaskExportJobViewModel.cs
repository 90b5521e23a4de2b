/*
 * Builds the status text for job export tasks from the job's object name. On completion it hands
 * over to HandleExportedWarnings, which may replace the success text with a warning or a
 * tool-limit error.
 */
using MiviNor.Client.Services.Tasks;
using MiviNor.Common.ClientLocalizableResources;
using System;

namespace MiviNor.Client.Infrastructure.View_Models.Tasks
{
    public class TaskExportJobViewModel : TaskDownloadFileViewModel
    {
        protected override string ExceededLimitOfToolAssembliesMessage
        {
            get
            {
                return Resource.JobExportErrorNumberOfToolsExceeded;
            }
        }

        protected override string ExportWarningMessage
        {
            get
            {
                // Unlike the assembly export text, this one is formatted with the job name on each
                // read.
                return String.Format(Resource.ExportJobSuccessWithWarning, DownloadedFileInfo.ObjectName);
            }
        }

        public TaskExportJobViewModel(TaskExportJob backgroundTask) : base(backgroundTask)
        {           
            DownloadedFileInfo = backgroundTask.DownloadedFileInfo;
            UpdateMessageAndBindings();
        }

        protected override sealed void UpdateMessageAndBindings()
        {          
            if (IsBusy)
            {
                Message = string.Format(Resource.ExportingJob, DownloadedFileInfo.ObjectName);
            }
            if (IsCancelled)
            {
                Message = string.Format(Resource.ExportJobCanceled, DownloadedFileInfo.ObjectName);
            }
            if (IsFaulty)
            {
                Message = string.Format(Resource.ExportJobError, DownloadedFileInfo.ObjectName);
            }
            // Checked last, after IsFaulty, so that the warning check runs after the success text
            // is set and can replace it.
            if (IsCompleted)
            {
                Message = string.Format(Resource.ExportJobSuccess, DownloadedFileInfo.ObjectName);
                RaisePropertyChanged(() => CanOpenFile);
                HandleExportedWarnings();
            }
        }
    }
}
