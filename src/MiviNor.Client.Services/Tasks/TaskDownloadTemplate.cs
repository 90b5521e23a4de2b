/*
 * Downloads the inventory import template in the background by handing the inventory service call
 * to Execute. The download info is only passed on to TaskExportBase.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Interface;

namespace MiviNor.Client.Services.Tasks
{
    /// <summary>
    /// Downloads the template for importing inventory items; the stream goes to the
    /// background-complete handler.
    /// </summary>
    public class TaskDownloadTemplate : TaskExportBase<Stream>
    {
        public TaskDownloadTemplate(IDownloadFileInfo downloadedFileInfo,
            IApplicationObjectsProvider applicationObjectsProvider,
            Action<Stream> onBackgroundTaskCompleteHandler,
            IApplicationSettings applicationSettings,
            Action completedHandler = null,
            Action<Exception> exceptionHandler = null)
            : base(applicationObjectsProvider, applicationSettings, onBackgroundTaskCompleteHandler, completedHandler, exceptionHandler, null, downloadedFileInfo)
        {
        }

        public Task DownloadImportInventoryItemsTemplate()
        {
            // The template call gets a single null argument and uses none of the task's settings.
            return Execute(() => ToolClient.MiviNorClient.InventoryServiceClient.GenerateImportItemsTemplate(null));
        }
    }
}
