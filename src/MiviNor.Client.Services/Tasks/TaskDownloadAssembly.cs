/*
 * Downloads tool assembly models in the background. Each Download method wraps one tool assembly
 * client call, made with the AppSettings held by TaskBase, in a lambda handed to Execute, and
 * returns the resulting Task. Both public constructors funnel into the protected one, which
 * forwards everything to TaskExportBase. The restoring constructor passes null handlers and then
 * calls SetRestored, which records the file info and marks the task deserialized and completed
 * without running any download.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;

namespace MiviNor.Client.Services.Tasks
{
    /// <summary>
    /// Downloads a tool assembly model (STEP, STL, DWG family or SVG profile) in the background;
    /// the stream goes to the background-complete handler.
    /// </summary>
    public class TaskDownloadAssembly : TaskExportBase<Stream>
    {
        /// <summary>
        /// Starts a fresh download, so there is no file info yet and null goes in its place.
        /// </summary>
        public TaskDownloadAssembly(IApplicationObjectsProvider applicationObjectsProvider,
            Action<Stream> onBackgroundTaskCompleteHandler,
            Action completedHandler = null,
            Action<Exception> exceptionHandler = null,
            IApplicationSettings applicationSettings = null)
            : this(null, applicationObjectsProvider, onBackgroundTaskCompleteHandler, completedHandler, exceptionHandler, applicationSettings)
        {
        }

        /// <summary>
        /// A finished download restored from the saved task records.
        /// </summary>
        public TaskDownloadAssembly(IDownloadFileInfo downloadedFileInfo, IApplicationObjectsProvider applicationObjectsProvider, IApplicationSettings applicationSettings)
            : this(downloadedFileInfo, applicationObjectsProvider, null, null, null, applicationSettings)
        {
            // Nothing will run for a restored task, hence the null handlers. SetRestored only sets
            // the file info, IsDeserialized and IsCompleted.
            SetRestored(downloadedFileInfo);
        }

        /// <summary>
        /// Protected so that TaskDownloadFile can pass its own file info and handlers through to
        /// the base.
        /// </summary>
        protected TaskDownloadAssembly(IDownloadFileInfo downloadedFileInfo,
            IApplicationObjectsProvider applicationObjectsProvider,
            Action<Stream> onBackgroundTaskCompleteHandler,
            Action completedHandler,
            Action<Exception> exceptionHandler,
            IApplicationSettings applicationSettings)
            : base(applicationObjectsProvider, applicationSettings, onBackgroundTaskCompleteHandler, completedHandler, exceptionHandler, null, downloadedFileInfo)
        {
        }

        /// <summary>
        /// Evaluated on each access, so a download uses whichever tool assembly client ToolClient
        /// holds when the lambda runs.
        /// </summary>
        private IToolAssemblyClient AssemblyClient => ToolClient.MiviNorClient.ToolAssemblyClient;

        public Task DownloadAsStep(IToolAssembly assembly, bool zipped, bool forUserSave, bool ignoreCache = false, ModelComplexity? complexity = null)
        {
            // STEP and SVG profile downloads send only the assembly's id and brands, while the STL
            // and DWG calls pass the whole assembly.
            return Execute(() => AssemblyClient.DownloadAssemblyAsStep(AppSettings, assembly.Info.Id, assembly.Info.Brands, zipped, forUserSave, ignoreCache, complexity));
        }

        public Task DownloadAsStl(IToolAssembly assembly, bool zipped, double triangulationCoeff, bool forUserSave, ModelComplexity? complexity = null)
        {
            // Unlike the other downloads, this one has no ignoreCache parameter and passes a fixed
            // false to the client.
            return Execute(() => AssemblyClient.DownloadAssemblyAsStl(AppSettings, assembly, zipped, triangulationCoeff, forUserSave, false, complexity));
        }

        /// <summary>
        /// fileType picks the format within the DWG family. drawingType defaults to
        /// default(TwoDDrawingType), the enum's zero value.
        /// </summary>
        public Task DownloadAsDwg(IToolAssembly assembly, FileType fileType, bool zipped, bool forUserSave, bool ignoreCache = false,
            ModelComplexity? complexity = null, TwoDDrawingType drawingType = default(TwoDDrawingType))
        {
            return Execute(() => AssemblyClient.DownloadAssemblyAsDwg(AppSettings, assembly, fileType, zipped, forUserSave, ignoreCache, complexity, drawingType));
        }

        public Task DownloadAsSvgProfile(IToolAssembly assembly, bool zipped, bool forUserSave, bool ignoreCache = false)
        {
            return Execute(() => AssemblyClient.DownloadAssemblyAsSvgProfile(AppSettings, assembly.Info.Id, assembly.Info.Brands, zipped, forUserSave, ignoreCache));
        }

        /// <summary>
        /// Works on one tool item by object id and a single brand rather than on an assembly.
        /// </summary>
        public Task DownloadToolItemObjectAsSvgProfile(long objectId, Brand brand, bool zipped, bool forUserSave, bool ignoreCache = false)
        {
            return Execute(() => AssemblyClient.DownloadToolItemObjectAsSvgProfile(AppSettings, objectId, brand, zipped, forUserSave, ignoreCache));
        }
    }
}
