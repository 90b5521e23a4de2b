using System;
using System.Threading.Tasks;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Interface;

namespace MiviNor.Client.Services.Tasks
{
    /// <summary>
    /// An export task whose background work produces a T: it is kept in ReturnData and handed to
    /// the background-complete handler before the completed handler runs.
    /// </summary>
    public abstract class TaskExportBase<T> : TaskToolSelection
    {
        private readonly Action<T> _onBackgroundTaskCompleteHandler;

        public T ReturnData { get; protected set; }

        protected TaskExportBase(IApplicationObjectsProvider applicationObjectsProvider,
            IApplicationSettings applicationSettings,
            Action<T> onBackgroundTaskCompleteHandler,
            Action completedHandler,
            Action<Exception> exceptionHandler,
            T returnData,
            IDownloadFileInfo downloadedFileInfo)
            : base(applicationObjectsProvider, completedHandler, exceptionHandler, applicationSettings)
        {
            _onBackgroundTaskCompleteHandler = onBackgroundTaskCompleteHandler;
            ReturnData = returnData;
            DownloadedFileInfo = downloadedFileInfo;
        }

        protected Task Execute(Func<T> work)
        {
            return Execute(() =>
            {
                ReturnData = work();
                _onBackgroundTaskCompleteHandler?.Invoke(ReturnData);
            });
        }
    }
}
