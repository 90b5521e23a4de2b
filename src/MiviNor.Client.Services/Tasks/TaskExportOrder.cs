/*
 * Writes the chosen orders to a file as a background task. Run takes the target path from the
 * download info and lets the e-commerce user do the export. The base Execute keeps the Stream that
 * comes back in ReturnData and passes it to the background-complete handler. The second
 * constructor chains to the first with no handlers and no return data, and then marks the task as
 * restored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;

namespace MiviNor.Client.Services.Tasks
{
    /// <summary>
    /// Exports the given orders (carts) into the file named by the download info.
    /// </summary>
    public class TaskExportOrder : TaskExportBase<Stream>
    {
        public TaskExportOrder(IApplicationObjectsProvider applicationObjectsProvider,
            IApplicationSettings applicationSettings,
            Action<Stream> onBackgroundTaskCompleteHandler,
            Action completedHandler,
            Action<Exception> exceptionHandler,
            Stream returnData,
            IDownloadFileInfo downloadedFileInfo)
            : base(applicationObjectsProvider, applicationSettings, onBackgroundTaskCompleteHandler, completedHandler, exceptionHandler, returnData, downloadedFileInfo)
        {
        }

        /// <summary>
        /// A finished export restored from the saved task records.
        /// </summary>
        public TaskExportOrder(IDownloadFileInfo downloadedFileInfo, IApplicationObjectsProvider applicationObjectsProvider, IApplicationSettings applicationSettings)
            : this(applicationObjectsProvider, applicationSettings, null, null, null, null, downloadedFileInfo)
        {
            SetRestored(downloadedFileInfo);
        }

        public Task Run(IUserECommerce userECommerce, List<long> orderIds)
        {
            // The path is read here, on the calling thread, before Execute starts, so a missing
            // DownloadedFileInfo fails at once rather than inside the background work.
            var filePath = DownloadedFileInfo.FilePath;
            return Execute(() => userECommerce.ExportOrder(orderIds, filePath));
        }
    }
}
