/*
 * Builds the status text for template download tasks, with fixed resource strings that name no
 * object.
 */
using MiviNor.Client.Services.Tasks;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.Client.Infrastructure.View_Models.Tasks
{
    public class TaskDownloadTemplateViewModel : TaskDownloadFileViewModel
    {
         public TaskDownloadTemplateViewModel(TaskBase backgroundTask) : base(backgroundTask)
        {
            DownloadedFileInfo = backgroundTask.DownloadedFileInfo;
            UpdateMessageAndBindings();
        }

        /// <summary>
        /// Unlike its siblings this override is not sealed, so a further subclass can replace the
        /// messages. A faulty state, checked last, overrides the completed message.
        /// </summary>
        protected override void UpdateMessageAndBindings()
        {
            if (IsBusy)
            {
                Message = Resource.DownloadingTemplate;
            }
            if (IsCancelled)
            {
                Message = Resource.DownloadTemplateCanceled;
            }
            if (IsCompleted)
            {
                Message = Resource.DownloadTemplateSuccess;
                RaisePropertyChanged(() => CanOpenFile);
            }
            if (IsFaulty)
            {
                Message = Resource.DownloadTemplateError;
            }
        }
    }
}
