using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.ReportMcud;
using MiviNor.Interface;

namespace MiviNor.Client.Services.Tasks
{
    /// <summary>
    /// Downloads a document (by id, or a package of documents by path) or an assembly model into
    /// the file named by the download info; the cancel callback runs when the task is cancelled.
    /// </summary>
    public class TaskDownloadFile : TaskDownloadAssembly
    {
        private readonly Brand _brand;
        private readonly Action _cancelCallback;

        public TaskDownloadFile(IDownloadFileInfo downloadedFileInfo,
            IApplicationObjectsProvider applicationObjectsProvider,
            Action<Stream> onBackgroundTaskCompleteHandler,
            Action completedHandler,
            Action<Exception> exceptionHandler,
            IApplicationSettings applicationSettings,
            Brand brand,
            Action cancelCallback = null)
            : base(downloadedFileInfo, applicationObjectsProvider, onBackgroundTaskCompleteHandler, completedHandler, exceptionHandler, applicationSettings)
        {
            _brand = brand;
            _cancelCallback = cancelCallback;
        }

        /// <summary>
        /// A finished download restored from the saved task records.
        /// </summary>
        public TaskDownloadFile(IDownloadFileInfo downloadedFileInfo, IApplicationObjectsProvider applicationObjectsProvider, IApplicationSettings applicationSettings)
            : this(downloadedFileInfo, applicationObjectsProvider, null, null, null, applicationSettings, Brand.None)
        {
            SetRestored(downloadedFileInfo);
        }

        public override void Cancel()
        {
            base.Cancel();
            _cancelCallback?.Invoke();
        }

        public Task Run(int docId, DocumentRequester requester)
        {
            return Execute(() => ToolClient.MiviNorClient.FileServiceClient.FindFile(docId, AppSettings, out _, _brand, requester: requester));
        }

        /// <summary>
        /// Fetches, for each brand, the documents named by path or id as one package.
        /// </summary>
        public Task DownloadDocuments(Dictionary<Brand, IEnumerable<string>> brandVirtualPathNameOrIds)
        {
            return Execute(() => (Stream)ToolClient.MiviNorClient.FileServiceClient.GetDocuments(
                AppSettings.CurrentQueryContext.UseStagingDatabase, brandVirtualPathNameOrIds));
        }
    }
}
