/*
 * Adds file-oriented behaviour on top of the task base view model: the file name, whether the file
 * exists on disk, the creation time, and commands that hand the file path to
 * IDalRequiredWorkflowAggregator from ApplicationObjectsProvider. Each mirrored state change is
 * followed by UpdateMessageAndBindings, which subclasses override to pick Message for the current
 * state. Subclass constructors assign DownloadedFileInfo, and every member that reads it relies on
 * that assignment. Export subclasses call HandleExportedWarnings on completion. It inspects the
 * task as TaskExportJob or TaskExportBase<IExportedJobData>, may flag warnings, and may turn a
 * completed export into a faulty one.
 */
using System;
using System.ComponentModel;
using System.IO;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Dialogs;
using MiviNor.Client.Services.Tasks;
using MiviNor.Common.Core;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface;
using MiviNor.Mobile.CommonPCL;

namespace MiviNor.Client.Infrastructure.View_Models.Tasks
{
    public class TaskDownloadFileViewModel : TaskBaseViewModel
    {
        /// <summary>
        /// Only HandleExportedWarnings sets this to true, and nothing in this class sets it back to
        /// false.
        /// </summary>
        private bool _hasExportedWarning;

        #region Private Methods

        private void OnOpenFile(object obj)
        {
            // Passes the full path of the downloaded file to OpenDownloadedFile.
            ApplicationObjectsProvider.Instance.Get<IDalRequiredWorkflowAggregator>().OpenDownloadedFile(DownloadedFileInfo.FilePath);
        }

        private void OnOpenFolder(object obj)
        {
            // Passes the same path to ShareDownloadedFile.
            ApplicationObjectsProvider.Instance.Get<IDalRequiredWorkflowAggregator>().ShareDownloadedFile(DownloadedFileInfo.FilePath);
        }
        #endregion Private Methods

        public bool IsWhite
        {
            // Computed from the task on every read. Nothing in this class raises change
            // notification for it.
            get { return BackgroundTask.IsDeserialized || BackgroundTask.IsFaulty; }
        }

        public string FileName
        {
            // Takes the last segment of the stored path, so a path such as C:\out\job.zip gives
            // job.zip.
            get { return Path.GetFileName(DownloadedFileInfo.FilePath); }
        }

        private SimpleCommand _showExportedWarning;

        private SimpleCommand _openFileCommand;

        public virtual SimpleCommand OpenFileCommand
        {
            get
            {
                return _openFileCommand ?? (_openFileCommand = new SimpleCommand(OnOpenFile));
            }
        }

        private SimpleCommand _openFolderCommand;
        

        public SimpleCommand OpenFolderCommand
        {
            get
            {
                return _openFolderCommand ?? (_openFolderCommand = new SimpleCommand(OnOpenFolder));
            }
        }
        

        public bool CanOpenFile
        {
            // Checks the disk on every read. Subclasses raise change notification for it on
            // completion so that bindings re-read it after the file is written.
            get { return File.Exists(DownloadedFileInfo.FilePath); }
        }

        public string TaskCreatedDateTimeStr
        {
            // Joins the culture's short date and short time patterns with a space, then formats
            // the task's creation time with Resource.Culture so the output matches the UI
            // language.
            get { return BackgroundTask.CreatedDateTime.ToString(Resource.Culture.DateTimeFormat.ShortDatePattern + " " + Resource.Culture.DateTimeFormat.ShortTimePattern, Resource.Culture); }
        }

        public bool HasExportedWarning
        {
            get { return _hasExportedWarning; }
            set { SetProperty(ref _hasExportedWarning, value, () => HasExportedWarning); }
        }

        public SimpleCommand ShowExportedWarningCommand
        {
            get { return _showExportedWarning ?? (_showExportedWarning = new SimpleCommand(OnShowExportedWarnings)); }
        }

        /// <summary>
        /// Assigned by each subclass constructor before its first UpdateMessageAndBindings call.
        /// </summary>
        protected IDownloadFileInfo DownloadedFileInfo { get; set; }
        /// <summary>
        /// These are get-only with no initializer, so both are null here. The assembly and job
        /// export view models override them to supply the format string and the text that
        /// HandleExportedWarnings uses.
        /// </summary>
        protected virtual string ExceededLimitOfToolAssembliesMessage { get; }
        protected virtual string ExportWarningMessage { get; }

        /// <summary>
        /// Leaves DownloadedFileInfo unset. Each subclass constructor assigns it and then builds
        /// the initial message.
        /// </summary>
        public TaskDownloadFileViewModel(TaskBase backgroundTask) : base(backgroundTask)
        {
            
        }

        protected override void BackgroundTaskPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The base call runs first so that the state flags already hold the new value when the
            // message is rebuilt.
            base.BackgroundTaskPropertyChanged(sender, e);
            UpdateMessageAndBindings();
        }

        /// <summary>
        /// Intentionally empty default. Subclasses set Message and raise CanOpenFile from here.
        /// </summary>
        protected virtual void UpdateMessageAndBindings()
        {            
        }

        /// <summary>
        /// Runs two independent checks. First, a TaskExportJob with non-empty WarningsAsText sets
        /// the warning flag. Second, when the task's ReturnData is IExportedJobData, a value in
        /// ExceededLimitOfToolAssemblies takes priority over warnings. In that case the view model
        /// is marked faulty and not completed, and the limit is formatted into the message, so a
        /// limit of 50 fills the first placeholder with 50. Without an exceeded limit, any export
        /// warnings replace the message with ExportWarningMessage and set the flag.
        /// </summary>
        protected void HandleExportedWarnings()
        {
            var taskJobExport = BackgroundTask as TaskExportJob;

            if (taskJobExport != null && !String.IsNullOrEmpty(taskJobExport.WarningsAsText))
            {
                HasExportedWarning = true;
            }         
            
            var taskExportBase = BackgroundTask as TaskExportBase<IExportedJobData>;
            if (taskExportBase?.ReturnData is IExportedJobData exportedJobData)
            {
                if (exportedJobData.ExceededLimitOfToolAssemblies.HasValue)
                {
                    // Only the view model's flags change here. The state on BackgroundTask is left
                    // as it is.
                    IsFaulty = true;
                    IsCompleted = false;
                    Message = string.Format(ExceededLimitOfToolAssembliesMessage,
                        exportedJobData.ExceededLimitOfToolAssemblies.Value);
                }
                else if (exportedJobData.ExportJobWarnings.AnyOpt())
                {
                    Message = ExportWarningMessage;
                    HasExportedWarning = true;
                }
            }
        }

        /// <summary>
        /// Prefers the text warnings of a TaskExportJob and falls back to the ExportJobWarnings of
        /// the export return data. Either source is shown in a TextboxDialogViewModel titled with
        /// Resource.Warning through IWindowPopupService. When neither source has warnings, nothing
        /// is shown.
        /// </summary>
        private void OnShowExportedWarnings(object obj)
        {
            var taskJobExport = BackgroundTask as TaskExportJob;

            if (taskJobExport != null && !String.IsNullOrEmpty(taskJobExport.WarningsAsText))
            {
                var windowPopupService = ApplicationObjectsProvider.Instance.Get<IWindowPopupService>();
                var textboxViewmodel = new TextboxDialogViewModel(taskJobExport.WarningsAsText, Resource.Warning);

                windowPopupService.ShowDialog(textboxViewmodel);
            }
            else
            {
                var taskExportBase = BackgroundTask as TaskExportBase<IExportedJobData>;
                if (taskExportBase?.ReturnData is IExportedJobData exportedJobData && exportedJobData.ExportJobWarnings.AnyOpt
                        ())
                {
                    var windowPopupService = ApplicationObjectsProvider.Instance.Get<IWindowPopupService>();
                    var textboxViewmodel = new TextboxDialogViewModel((exportedJobData).ExportJobWarnings, Resource.Warning);

                    windowPopupService.ShowDialog(textboxViewmodel);
                }
            }
        }
    }
}
