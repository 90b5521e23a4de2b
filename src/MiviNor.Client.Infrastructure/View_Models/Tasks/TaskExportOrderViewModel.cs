/*
 * Builds the status text for cart export tasks, with fixed resource strings that name no object.
 * The factory creates it for TaskExportOrder.
 */
using MiviNor.Client.Services.Tasks;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.Client.Infrastructure.View_Models.Tasks
{
    public class TaskExportOrderViewModel : TaskDownloadFileViewModel
    {      
        public TaskExportOrderViewModel(TaskBase backgroundTask) : base(backgroundTask)
        {
            DownloadedFileInfo = backgroundTask.DownloadedFileInfo;
            UpdateMessageAndBindings();
        }

        /// <summary>
        /// A faulty state, checked last, overrides the completed message, and CanOpenFile is
        /// re-raised only on completion.
        /// </summary>
        protected override sealed void UpdateMessageAndBindings()
        {
            if (IsBusy)
            {
                Message = Resource.ExportingCarts;
            }
            if (IsCancelled)
            {
                Message = Resource.ExportCartsCanceled;
            }
            if (IsCompleted)
            {
                Message = Resource.ExportCartsSuccess;
                RaisePropertyChanged(() => CanOpenFile);
            }
            if (IsFaulty)
            {
                Message = Resource.ExportCartsError;
            }
        }
    }
}
