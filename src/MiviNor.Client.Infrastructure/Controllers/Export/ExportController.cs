/*
 * Drives the export dialogs for either the current job or a set of tool assemblies. Each concrete
 * controller builds an ExportShellViewModel. It hands that shell the shared settings dictionary,
 * its own OnExport and the base LoadSettings as callbacks. It then wraps the shell in a container
 * view model, which OnExport closes once the export is registered. A job export queues a
 * server-side job with the task manager. An assembly export first asks for a file path, then
 * registers a download task whose callback writes the returned stream to that file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.AppSettings;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.ViewModels.Export;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.Services.Tasks;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.ViewModels.Assemblies.Export;
using MiviNor.Common.Core.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.ExportJob;
using MiviNor.Data;
using MiviNor.Data.Export;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Mcd;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Interface.Provider;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface.Export;
using ExportJobModel = MiviNor.Data.Export.ExportJobModel;

namespace MiviNor.Client.Infrastructure.Controllers.Export
{
    public abstract class ExportController : ControllerBase
    {
        private const bool IsExportToPartnerToolEnabled = false;

        protected readonly IContext _context;

        /// <summary>
        /// Exportable settings for current user
        /// </summary>
        protected readonly Dictionary<long, IExportJobSettings> _exportSettingsCache = new Dictionary<long, IExportJobSettings>();
        /// <summary>
        /// Assigned by each derived constructor; ShellViewModel and the derived ExportSettings read
        /// it, so it must be set before either is used.
        /// </summary>
        protected ExportShellViewModel  _exportShellViewModel;
        protected readonly IActivity _activity;

        public ExportShellViewModel ShellViewModel => _exportShellViewModel;

        /// <summary>
        /// Each derived constructor passes its override to the shell view model as the export
        /// callback, alongside LoadSettings.
        /// </summary>
        protected abstract void OnExport();

        protected ExportController(IContext context)
        {
            _context = context;
            _activity = context.Get<IActivity>();
        }

        public override void Initialize(Action<Exception> exceptionHandler)
        {
        }

        /// <summary>
        /// Reloads the settings cache keyed by SettingsId. The dictionary is cleared and refilled
        /// in place, so it stays the same instance that was handed to the shell view model. Two
        /// settings with the same SettingsId make Add throw an ArgumentException.
        /// </summary>
        protected void LoadSettings()
        {
            _activity.ApplicationActions.ShowWait();

            var settingsSource = _context.GetProvider<IExportJobDataProvider>(MiviNor.Enumerations.Enum.Brand.McBrand).GetExportJobSettings();
            // Reuses the result when it already is a list; otherwise it materializes it once, so
            // the source is enumerated a single time.
            var settingsList = settingsSource as IList<IExportJobSettings> ?? settingsSource.ToList();

            _exportSettingsCache.Clear();
            foreach (var setting in settingsList)
            {
                _exportSettingsCache.Add(setting.SettingsId, setting);
            }

            _activity.ApplicationActions.HideWait();
        }

        /// <summary>
        /// Request the saving file path 
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="exportSettingName">Name of the export settings</param>
        /// <param name="title">Job title</param>
        /// <param name="folderToOpen">File name</param>
        protected bool RequestFilePath(out string filePath, string exportSettingName, string title, string folderToOpen)
        {
            // The extension taken from this file info filters both the in-progress path lookup and
            // the save dialog.
            var fileInfo = new ExportJobFileInfo(title, exportSettingName);
            // Paths of tasks still in progress in this folder for this title and extension are fed
            // to the incremental naming, so the suggested name does not repeat one an unfinished
            // export is using.
            var inProgressPaths = _activity.TaskManagerActions.GetMatchedInProgressTaskPath(folderToOpen, title, new List<string> { fileInfo.Extension });
            var name = CommonUtil.IncrementalFileName(folderToOpen, title, fileInfo.Extension, inProgressPaths);
            filePath = FileSaveAsDialogService.GetFilePath(name, new List<string> { fileInfo.Extension }, folderToOpen);
            // False when the dialog yields a null or empty path, which callers treat as the signal
            // to abort the export.
            return !string.IsNullOrEmpty(filePath);
        }

        /// <summary>
        /// Resolved from the application's MEF CompositionContainer on every access rather than
        /// cached.
        /// </summary>
        protected IFileSaveAsDialogService FileSaveAsDialogService => CompositionContainer.GetExportedValue<IFileSaveAsDialogService>();

        protected void ExportJobToPartnerTool(IExportOptions options, string filePath)
        {
            if (IsExportToPartnerToolEnabled && options.ExportJobSettings is IExportJobSettingsExt exportJobSettingsExt)
            {
                exportJobSettingsExt.ExportJobToPartnerTool(filePath);
            }
        }

        #region Properties

        private CompositionContainer CompositionContainer => MiviNor.Common.Core.ApplicationObjectsProvider.Instance.Get<CompositionContainer>();

        #endregion
    }

    public class ExportJobController : ExportController
    {
        #region Properties

        public ExportToolAssembliesContainerViewModel ContainerViewModel { get; protected set; }

        #endregion

        #region Constructors

        public ExportJobController(IContext context)
            : base(context)
        {
            // The shell gets the current job, the shared settings cache and the OnExport and
            // LoadSettings callbacks. ShellViewModel returns this field, so the next statement
            // depends on this assignment coming first.
            _exportShellViewModel = ExportShellViewModel.CreateJobShellViewModel(context, context.GetCurrentJob(), _exportSettingsCache, OnExport, LoadSettings);

            // Creating Container
            ContainerViewModel = new ExportToolAssembliesContainerViewModel(ShellViewModel, context.GetCurrentJob().Info.Title);
        }
        #endregion

        protected override void OnExport()
        {
            // Direct cast: the shell's current settings must be an ExportJobModel here, otherwise
            // an InvalidCastException is thrown.
            var exportJobModel = (ExportJobModel)ShellViewModel.CurrentExportSettings;
            // Without a selected job nothing is queued and the container stays open.
            if (exportJobModel.SelectedJob == null)
            {
                return;
            }

            var toolSelectionClient = _context.Get<IToolSelectionClient>();

            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.ExportJob, AnalyticsActivityName.ExportJob);

            // Get job information
            var task = toolSelectionClient.MiviNorClient.ExportJobServiceClient.QueueExportJob(
                exportJobModel.SelectedJob.Info.Id,
                exportJobModel.Options,
                toolSelectionClient.ApplicationSettings);

            // The task returned by QueueExportJob is wrapped in a ServerTask and registered with
            // the task manager before the wait indicator is hidden and the container closes.
            var serverTask = new ServerTask(task);
            _activity.TaskManagerActions.AddTask(serverTask, true);

            _activity.ApplicationActions.HideWait();
            ContainerViewModel.Close();
        }
    }

    public class ExportToolAssembliesController : ExportController
    {
        private readonly ToolAssemblyActivityType _exportActivityType;

        #region Properties

        public ExportToolAssembliesContainerViewModel ContainerViewModel { get; private set; }

        /// <summary>
        /// Re-casts the shell's current settings on every access, so it always reflects what the
        /// shell holds now; any other settings type throws InvalidCastException.
        /// </summary>
        private ExportToolAssembliesModel ExportSettings => (ExportToolAssembliesModel)_exportShellViewModel.CurrentExportSettings;

        #endregion

        #region Constructors

        public ExportToolAssembliesController(IContext context,
                                              IList<IToolAssembly> toolAssemblies,
                                              ToolAssemblyActivityType exportActivityType)
            : base(context)
        {
            _exportActivityType = exportActivityType;
            _exportShellViewModel = ExportShellViewModel.CreateToolAssembliesShellViewModel(context, toolAssemblies, _exportSettingsCache, OnExport, LoadSettings);

            var dialogTitle = GetExportDialogTitle(toolAssemblies);

            ContainerViewModel = new ExportToolAssembliesContainerViewModel(_exportShellViewModel, dialogTitle);
        }
        #endregion

        protected override void OnExport()
        {
            // With nothing selected the method returns before any file prompt, leaving the
            // container open.
            if (ExportSettings.ToolAssemblies == null || !ExportSettings.ToolAssemblies.Any())
            {
                return;
            }

            var defaultFileName = GetDefaultFileName(ExportSettings.ToolAssemblies);
            string fileName;
            // The dialog opens in the folder remembered in local settings, and an empty export
            // setting name is passed to ExportJobFileInfo; a cancelled or empty path aborts
            // without creating a task.
            if (!RequestFilePath(out fileName, "", defaultFileName, AppLocalSettingsHandler.Default.GetExportAssemblyFilePath()))
            {
                return;
            }

            IExportJobService exportToolingService = new ExportJobService();
            var appSettings = ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>().CurrentSettings;

            // Stores the chosen directory so the next assembly export suggests the same folder.
            AppLocalSettingsHandler.Default.SetExportAssemblyFilePath(Path.GetDirectoryName(fileName));
            // ObjectIds lists every selected assembly, but the library type comes from the first
            // one only; three selected assemblies give three ids and a single library type.
            var downloadInfo = new DownloadMultipleFilesInfo
            {
                ObjectName = defaultFileName,
                FilePath = fileName,
                ExportActivityType = _exportActivityType,
                ToolLibraryType = ExportSettings.ToolAssemblies.First().Info.TargetLibraryType,
                ObjectIds = ExportSettings.ToolAssemblies.Select(x => x.Info.Id).ToList()
            };

            var task = exportToolingService.ExportToolAssemblies(downloadInfo, appSettings, data =>
            {
                // The file is written only when a stream came back and
                // ExceededLimitOfToolAssemblies has no value; in any other case the callback
                // writes nothing.
                if (data.ExportedJobStream != null)
                {
                    if (!data.ExceededLimitOfToolAssemblies.HasValue)
                    {
                        FileUtil.WriteStreamToFile(data.ExportedJobStream, fileName);
                        ExportJobToPartnerTool(ExportSettings.Options, fileName);
                    }
                }
            }, ExportSettings.Options);

            _activity.TaskManagerActions.AddTask(task, true);

            ContainerViewModel.Close();
        }

        #region Static Methods

        /// <summary>
        /// When CountOpt reports at most one, the single assembly's title is used, which needs a
        /// non-empty collection because First throws on an empty one; larger selections get a
        /// shared localized caption.
        /// </summary>
        private static string GetExportDialogTitle(ICollection<IToolAssembly> toolAssemblies)
        {
            if (toolAssemblies.CountOpt() <= 1)
            {
                return toolAssemblies.First().Info.Title;
            }

            return Resource.SelectedAssemblies;
        }

        /// <summary>
        /// Same count rule as the dialog title, but a larger selection falls back to the separate
        /// SelectedAssembliesWithoutSpace resource string.
        /// </summary>
        private static string GetDefaultFileName(ICollection<IToolAssembly> toolAssemblies)
        {
            if (toolAssemblies.CountOpt() <= 1)
            {
                return toolAssemblies.First().Info.Title;
            }

            return Resource.SelectedAssembliesWithoutSpace;
        }

        #endregion Static Methods
    }
}
