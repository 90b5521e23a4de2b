/*
 * Builds the status text for file download tasks. The factory creates this view model for both
 * TaskDownloadFile and TaskSaveImage.
 */
using MiviNor.Client.Services.Tasks;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.Client.Infrastructure.View_Models.Tasks
{
    public class TaskDownloadModelViewModel : TaskDownloadFileViewModel
    {       
        public TaskDownloadModelViewModel(TaskBase backgroundTask) : base(backgroundTask)
        {
            // Must be assigned before UpdateMessageAndBindings, which reads ObjectName and
            // AdditionalText from it.
            DownloadedFileInfo = backgroundTask.DownloadedFileInfo;
            UpdateMessageAndBindings();
        }


        /// <summary>
        /// The tool name falls back to Resource.Model when AdditionalText is null. The state checks
        /// are separate ifs rather than else-ifs, so when several flags are set, the last matching
        /// one wins. For example, with IsCompleted and IsFaulty both true, the error message stays,
        /// although CanOpenFile is still re-raised.
        /// </summary>
        protected override sealed void UpdateMessageAndBindings()
        {
            var toolName = DownloadedFileInfo.AdditionalText ?? Resource.Model;

            if (IsBusy)
            {
                Message = string.Format(Resource.DownloadingModel, toolName, DownloadedFileInfo.ObjectName);
            }
            if (IsCancelled)
            {
                Message = string.Format(Resource.DownloadModelCanceled, toolName, DownloadedFileInfo.ObjectName);
            }
            if (IsCompleted)
            {
                Message = string.Format(Resource.DownloadModelSuccess, toolName, DownloadedFileInfo.ObjectName);
                RaisePropertyChanged(() => CanOpenFile);
            }
            if (IsFaulty)
            {
                Message = string.Format(Resource.DownloadModelError, toolName, DownloadedFileInfo.ObjectName);
            }
        }
    }
}
