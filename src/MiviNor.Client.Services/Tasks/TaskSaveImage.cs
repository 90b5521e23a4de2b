using System;
using System.Threading.Tasks;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Interface;

namespace MiviNor.Client.Services.Tasks
{
    /// <summary>
    /// Saves an image to the file named by the download info through the caller's save function.
    /// </summary>
    public class TaskSaveImage : TaskBase
    {
        public TaskSaveImage(IApplicationSettings applicationSettings, IDownloadFileInfo downloadedFileInfo,
            Action completedHandler, Action<Exception> exceptionHandler)
            : base(applicationSettings, completedHandler, exceptionHandler)
        {
            DownloadedFileInfo = downloadedFileInfo;
        }

        /// <summary>
        /// A saved image restored from the saved task records.
        /// </summary>
        public TaskSaveImage(IApplicationSettings applicationSettings, IDownloadFileInfo downloadedFileInfo)
            : base(applicationSettings, null, null)
        {
            SetRestored(downloadedFileInfo);
        }

        /// <summary>
        /// saveFunc is given the file path to save to; what it returns is not used.
        /// </summary>
        public Task Run(Func<string, object> saveFunc)
        {
            var filePath = DownloadedFileInfo.FilePath;
            return Execute(() => saveFunc(filePath));
        }
    }
}
