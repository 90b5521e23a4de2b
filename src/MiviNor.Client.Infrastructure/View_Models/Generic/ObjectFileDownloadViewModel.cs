using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.AppSettings;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Menu;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Services.Tasks;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Mcd;
using MiviNor.Enumerations.ReportMcud;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Generic
{
    using Managers;
    
    /// <summary>
    ///   Handles object file downloads in client applications.
    /// </summary>
    public class ObjectFileDownloadViewModel : ActivityViewModel
    {
        #region Fields

        private readonly IActivity _activity;

        #endregion

        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="ObjectFileDownloadViewModel" /> class.
        /// </summary>
        /// <param name="context"> The context. </param>
        /// <param name="activity"> The activity. </param>
        public ObjectFileDownloadViewModel(IContext context, IActivity activity) : base(context)
        {
            _activity = activity;
        }

        #endregion

        #region Methods

        /// <summary>
        ///   Downloads a file from assembly panel.
        /// </summary>
        /// <param name="assembly"> The assembly. </param>
        /// <param name="fileMenuItem"> The file menu item. </param>
        /// <param name="saveFileContinueAction"> The Save File Completed Action </param>
        /// <returns> The result of the operation </returns>
        public bool Download3DAssembly(IToolAssembly assembly, FileMenuItem fileMenuItem, Func<System.Threading.Tasks.Task<bool>> saveFileContinueAction = null)
        {
            // An empty result means the item offers no file types or the save dialog was
            // cancelled; nothing is queued and false is returned.
            var fileName = GetFilePath(assembly.Info.Title, fileMenuItem, fileMenuItem.SaveDialogFilter);
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            if (saveFileContinueAction != null)
            {
                // The download is queued only if this task yields true, and the check runs on a
                // background continuation, so the call returns true before that is known.
                var task = saveFileContinueAction();

                task.ContinueWith(t =>
                {
                    if (t.Result)
                    {
                        // The continuation does not run on the UI thread, so queueing is
                        // marshalled back through the dispatcher.
                        GetDispatcherContext().BeginInvoke(new Action(() => DownloadModel(assembly, fileMenuItem, fileName)));
                    }
                });
            }
            else
            {
                DownloadModel(assembly, fileMenuItem, fileName);
            }

            return true;
        }

        /// <summary>
        ///   Downloads file from a Tool Assembly view.
        /// </summary>
        /// <param name="assembly"> The assembly. </param>
        /// <param name="fileMenuItem"> The menu item being selected. </param>
        /// <param name="fileName"> The name of the file. </param>
        private void DownloadModel(IToolAssembly assembly, FileMenuItem fileMenuItem, string fileName)
        {
            // Only the first entry drives analytics, complexity and drawing type; an empty list
            // throws here.
            var downloadFileInfo = fileMenuItem.DownloadFileInfos.First();

            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.FileDownloadFromAssemblyView, AnalyticsActivityName.NotApplicable, null,
                new Dictionary<AnalyticsActivityCustomDimension, string>
                {
                    {AnalyticsActivityCustomDimension.ActivityParameters4, downloadFileInfo.FileType == FileType.SvgProfile ? FileType.SvgProfile.ToString() : downloadFileInfo.ModelComplexity.ToString()}
                });

            // Marks the menu item busy; every outcome callback below resets it, so each branch
            // must pass them on.
            fileMenuItem.IsFree = false;

            var fileType = downloadFileInfo.FileType;
            var parameter = downloadFileInfo.DrawingType;
            // The extension chosen in the dialog overrides the menu's file type, for example
            // "part.stl" gives "stl". TryParse ignores case, so the extension matches an enum
            // name regardless of its casing.
            var fileTypeString = Path.GetExtension(fileName)?.Replace(".", "");
            Enum.TryParse(fileTypeString, true, out FileType fileTypeFromFileName);

            // A failed parse leaves the default enum value, which is treated as Unknown, and the
            // menu's file type is kept. "stp" parses to STP, which is downloaded as Step.
            if (fileTypeFromFileName != FileType.Unknown)
            {
                fileType = fileTypeFromFileName == FileType.STP ? FileType.Step : fileTypeFromFileName;
            }
            
            var fileDownloadService = new FileDownloadService();
            Action<string, bool> onSuccessAction = (path, emptyStream) => { fileMenuItem.IsFree = true; };
            Action<Exception> onFailureAction = exception =>
            {
                fileMenuItem.IsFree = true;
                Logger.WriteException(exception, Logger.DebugEnum.Always);
            };

            Action onFreeAction = () => { fileMenuItem.IsFree = true; };

            var settings = GetApplicationConfiguration().CurrentSettings;

            TaskBase task = null;

            var dti = new DownloadFileInfo
            {
                ObjectName = assembly.Info.Title,
                FilePath = fileName,
                ObjectId = assembly.Info.Id,
                AdditionalText = fileMenuItem.ParentMenu?.Header
            };

            // For types other than Step, Stl and SvgProfile, only high-resolution complexity
            // produces a DWG task; otherwise no task is created.
            if (fileType == FileType.Step)
            {
                task = fileDownloadService.DownloadAssemblyAsStep(dti, assembly, true, onSuccessAction, onFailureAction,
                    settings, downloadFileInfo.ModelComplexity, onFreeAction);
            }
            else if (fileType == FileType.Stl)
            {
                var applicationConfiguration = GetApplicationConfiguration();
                task = fileDownloadService.DownloadAssemblyAsStl(dti, assembly, true, applicationConfiguration.ViewerTriangulationCoeff, onSuccessAction, onFailureAction, settings,
                    downloadFileInfo.ModelComplexity, onFreeAction);
            }
            else if (fileType == FileType.SvgProfile)
            {
                task = fileDownloadService.DownloadAssemblyAsSvgProfile(dti, assembly, true, onSuccessAction, onFailureAction, settings, onFreeAction);
            }
            else if (downloadFileInfo.ModelComplexity == ModelComplexity.HighResolution)
            {
                task = fileDownloadService.DownloadAssemblyAsDwg(dti, assembly, true,
                    onSuccessAction, onFailureAction, settings, downloadFileInfo.ModelComplexity, parameter, onFreeAction);
            }

            // When no branch matched, nothing is queued and IsFree stays false.
            if (task != null)
            {
                _activity.TaskManagerActions.AddTask(task);
            }
        }

        /// <summary>
        ///   Downloads an item file.
        /// </summary>
        /// <param name="selectedItemName"> Name of the selected item. </param>
        /// <param name="fileId"> The file identifier. </param>
        /// <param name="requester"> The requester. </param>
        /// <param name="brand"> The brand. </param>
        /// <param name="fileType"> The file type. </param>
        /// <returns> The result of the operation </returns>
        public bool DownloadItemFile(string selectedItemName, int fileId, DocumentRequester requester, Brand brand, FileType fileType = FileType.Step)
        {
            var downloadFileInfo = new ObjectFileInformation
            {
                FileId = fileId,
                FileType = fileType
            };

            var menuItem = new FileMenuItem(Resource.CurrentAssembly, Commands.Commands.DownloadObjectFile, null, new List<IObjectFileInformationExt>
            {
                downloadFileInfo
            },
                "FileMenuItemDownloadItemFile", null, new List<FileType>() {fileType});

            return DownloadItemFile(selectedItemName, menuItem, requester, brand);
        }

        /// <summary>
        ///   Downloads an item file.
        /// </summary>
        /// <param name="selectedItemName"> Name of the selected item. </param>
        /// <param name="fileMenuItem"> The file menu item. </param>
        /// <param name="requester"> The requester. </param>
        /// <param name="brand"> The brand. </param>
        /// <param name="selectedItemObjectId"> The selected item object identifier. </param>
        /// <returns> The result of the operation </returns>
        public bool DownloadItemFile(string selectedItemName, FileMenuItem fileMenuItem, DocumentRequester requester, Brand brand, long selectedItemObjectId = 0)
        {
            var downloadFileInfo = fileMenuItem.DownloadFileInfos.First();

            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.FileDownloadFromDocumentsActivityView, AnalyticsActivityName.NotApplicable, null,
                new Dictionary<AnalyticsActivityCustomDimension, string>
                {
                    {AnalyticsActivityCustomDimension.ActivityParameters4, downloadFileInfo.FileType == FileType.SvgProfile ? FileType.SvgProfile.ToString() : downloadFileInfo.ModelComplexity.ToString()}
                });

            var fileTypes = fileMenuItem.DownloadFileInfos.Select(dfi => dfi.FileType).ToList();

            // First throws if the brand has no branding entry.
            var usePublisherFileNameForDownloads = ClientBranding.Instance.Brands.First(p => p.Brand == brand).UsePublisherFileNameForDownloads;
            // With publisher naming, the stored file name is used without its extension as the
            // suggested name.
            var fileName = usePublisherFileNameForDownloads ? Path.GetFileNameWithoutExtension(fileMenuItem.DownloadFileInfos.First().FileName) : selectedItemName;

            
            // Builds one filter segment per file type and joins them with '|'; the trailing
            // separator is trimmed, since a dangling '|' would leave an empty filter entry.
            var filter = fileMenuItem.SaveDialogFilter ?? fileTypes.Aggregate(string.Empty, (cf, ft) => cf + string.Format(Resource.ObjectFileSaveDialogFilter, ft) + "|").TrimEnd('|');
            var fileNameOnDisk = GetFilePath(fileName, fileMenuItem, filter);
            if (string.IsNullOrEmpty(fileNameOnDisk))
            {
                return false;
            }

            var fileDownloadService = new FileDownloadService();

            // IsFree is cleared only after the dialog succeeds, so a cancelled dialog leaves the
            // item usable.
            fileMenuItem.IsFree = false;
            Action<string, bool> onSuccessAction = (path, emptyStream) => { fileMenuItem.IsFree = true; };
            var applicationSettings = GetApplicationSettings();
            Action<Exception> onFailureAction = exception =>
            {
                fileMenuItem.IsFree = true;
                Logger.WriteException(exception, Logger.DebugEnum.Always);
            };

            Action onFreeAction = () => { fileMenuItem.IsFree = true; };

            var dti = new DownloadFileInfo
            {
                ObjectName = fileName,
                FilePath = fileNameOnDisk,
                AdditionalText = fileMenuItem.ParentMenu?.Header
            };

       

            TaskBase task;
            // The SVG profile route needs a real object id; with the default 0 it falls through to
            // the generic download.
            if (fileTypes.All(ft => ft == FileType.SvgProfile) && selectedItemObjectId > 0)
            {
                    dti.ObjectId = selectedItemObjectId;

                    task = fileDownloadService.DownloadToolItemObjectAsSvgProfile(dti, brand, true, onSuccessAction, onFailureAction, applicationSettings, onFreeAction);
            }
            else
            {
                var extension = Path.GetExtension(fileNameOnDisk).TrimStart('.');

                // Picks the file id whose type matches the extension the user chose, ignoring
                // case, and falls back to the first entry when none match.
                dti.ObjectId = fileMenuItem.DownloadFileInfos.FirstOrDefault(dfi =>
                    string.Equals(extension, dfi.FileType.ToString(),
                        StringComparison.InvariantCultureIgnoreCase))?.FileId ?? fileMenuItem.DownloadFileInfos.First().FileId;

                task = fileDownloadService.Download(dti, onSuccessAction, onFailureAction,
                    applicationSettings, brand, requester, onFreeAction);
            }

            _activity.TaskManagerActions.AddTask(task);

            return true;
        }

        /// <summary>
        /// Get the file path for a download operation.
        /// </summary>
        /// <param name="defaultName">Default name for the file being downloaded.</param>
        /// <param name="fileMenuItem">File Menu Item containing the file type information.</param>
        /// <param name="filter">File save filter.</param>
        /// <returns>Complete path or empty string when path is not valid.</returns>
        private string GetFilePath(string defaultName, FileMenuItem fileMenuItem,  string filter)
        {
            // Without file types there is no extension to suggest, so an empty path is returned as
            // a cancel.
            if (!fileMenuItem.FileTypes.AnyOpt())
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(defaultName))
            {
                defaultName = Resource.Unknown;
            }

            var fileSaveAsDialogService = GetExportedService<IFileSaveAsDialogService>();
            // Paths of downloads still in progress are passed in so the incremental name does not
            // collide with files not yet written.
            List<string> matchedInProgressTaskPath = _activity.TaskManagerActions.GetMatchedInProgressTaskPath(AppLocalSettingsHandler.Default
                .GetDownloadModelFilePath(), defaultName, fileMenuItem.FileTypes.SelectOpt(f => f.ToString()).ToList());
            var incrementalFileName = CommonUtil.IncrementalFileName(AppLocalSettingsHandler.Default
                .GetDownloadModelFilePath(), defaultName, fileMenuItem.FileTypes[0].ToString(), matchedInProgressTaskPath);
            var fileName = fileSaveAsDialogService.GetFilePath(incrementalFileName, filter, AppLocalSettingsHandler.Default.GetDownloadModelFilePath());
            if (!fileName.IsNullOrEmptyOrWhiteSpace())
            {
                // Remembers the chosen folder only when a path was actually picked, so a cancel
                // keeps the previous folder.
                AppLocalSettingsHandler.Default.SetDownloadModelFilePath(Path.GetDirectoryName(fileName));
            }

            return fileName;
        }

        #endregion
    }
}
