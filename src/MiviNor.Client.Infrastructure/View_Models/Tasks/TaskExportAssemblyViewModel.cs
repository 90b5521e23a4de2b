/*
 * Builds the status text for tool assembly export tasks. It distinguishes one assembly from
 * several and supplies the format strings that HandleExportedWarnings uses when the export's tool
 * assembly limit is exceeded or warnings were produced.
 */
using MiviNor.Client.Services.Tasks;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Tasks
{
    public class TaskExportAssemblyViewModel : TaskDownloadFileViewModel
    {
        /// <summary>
        /// Format string that HandleExportedWarnings fills with the exceeded limit value.
        /// </summary>
        protected override string ExceededLimitOfToolAssembliesMessage
        {
            get
            {
                return Resource.ExportErrorNumberOfAssembliesExceeded;
            }
        }

        /// <summary>
        /// Shown as the message when the export finished with warnings.
        /// </summary>
        protected override string ExportWarningMessage
        {
            get
            {
                return Resource.ExportAssembliesSuccessWithWarning;
            }
        }

        public TaskExportAssemblyViewModel(TaskExportToolAssembly backgroundTask) : base(backgroundTask)
        {       
            DownloadedFileInfo = backgroundTask.DownloadedFileInfo;
            UpdateMessageAndBindings();
        }

        protected override sealed void UpdateMessageAndBindings()
        {
            // DownloadedFileInfo must implement IDownloadMultipleFilesInfo here, or the cast
            // throws InvalidCastException. With 3 ids the generic multiple-assembly texts are
            // used, and with 1 id the assembly name is formatted in.
            var multipleAssemblies = ((IDownloadMultipleFilesInfo)DownloadedFileInfo).ObjectIds.Count > 1;
            if (IsBusy)
            {
                Message = multipleAssemblies ? Resource.ExportingMultipleAssemblies : string.Format(Resource.ExportingAssembly, DownloadedFileInfo.ObjectName);
            }
            if (IsCancelled)
            {
                Message = multipleAssemblies ? Resource.ExportMultipleAssembliesCanceled : string.Format(Resource.ExportAssemblyCanceled, DownloadedFileInfo.ObjectName);
            }
            if (IsFaulty)
            {
                Message = multipleAssemblies ? Resource.ExportMultipleAssembliesError : string.Format(Resource.ExportAssemblyError, DownloadedFileInfo.ObjectName);
            }
            // Completion is checked last so that HandleExportedWarnings can still override it. An
            // exceeded limit turns the item faulty and replaces the success message just set.
            if (IsCompleted)
            {
                Message = multipleAssemblies ? Resource.ExportMultipleAssembliesSuccess : string.Format(Resource.ExportAssemblySuccess, DownloadedFileInfo.ObjectName);
                RaisePropertyChanged(() => CanOpenFile);
                HandleExportedWarnings();
            }
        }
    }
}
