using System;
using System.Threading;
using System.Threading.Tasks;
using MiviNor._Stubs;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.Client.Infrastructure.View_Models
{
    /// <summary>
    /// View model that runs its work in the background; IsBusy and WaitMessage show while it runs.
    /// </summary>
    public abstract class AsyncEnabledViewModel : NotifyObject, IAsyncEnabledViewModel
    {
        private bool _isBusy;
        private string _waitMessage;
        private TaskScheduler _taskScheduler;

        protected CancellationTokenSource _cancellationTokenSource;

        /// <summary>Raised after a background operation and its success callback have run.</summary>
        public event EventHandler OnOperationSuccessfullyCompleted;

        /// <summary>Completed when the popup closes; replaced before the popup is shown again.</summary>
        public TaskCompletionSource<bool> ClosePopupWindowTaskCompletionSource { get; private set; } = new TaskCompletionSource<bool>();

        public void ResetClosePopupWindowTaskCompletionSource()
        {
            ClosePopupWindowTaskCompletionSource = new TaskCompletionSource<bool>();
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value, nameof(IsBusy)); }
        }

        public string WaitMessage
        {
            get { return _waitMessage; }
            set { SetProperty(ref _waitMessage, value, nameof(WaitMessage)); }
        }

        /// <summary>Scheduler the view model starts its background work on; the default pool unless one is set.</summary>
        protected TaskScheduler TaskScheduler
        {
            get { return _taskScheduler ?? (_taskScheduler = TaskScheduler.Default); }
            set { _taskScheduler = value; }
        }

        /// <summary>The last background operation started.</summary>
        public Task ExecuteAsyncTask { get; set; }

        /// <summary>Hook the view calls once it is built.</summary>
        public virtual void PartialConstructor()
        {
        }

        /// <summary>Hook the view calls when it closes.</summary>
        public virtual void PartialClose()
        {
        }

        /// <summary>
        /// Runs action in the background, then onSuccess with the token and the result. A failure
        /// runs onFailure instead; IsBusy is cleared either way.
        /// </summary>
        protected Task ExecuteAsync<T>(CancellationToken token, Func<T> action, Action<CancellationToken, T> onSuccess, string waitMessage = null, Action onFailure = null)
        {
            WaitMessage = waitMessage;
            IsBusy = true;
            return ExecuteAsyncTask = Task.Run(() =>
            {
                try
                {
                    var result = action();
                    onSuccess?.Invoke(token, result);
                }
                catch (Exception ex)
                {
                    Logger.WriteException(ex, Logger.DebugEnum.Always);
                    onFailure?.Invoke();
                    return;
                }
                finally
                {
                    IsBusy = false;
                }

                OnOperationSuccessfullyCompleted?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>Runs action in the background, then onCompleted when it did not fail.</summary>
        protected Task ExecuteAsync(Action action, Action onCompleted = null)
        {
            return ExecuteAsync(CancellationToken.None, () =>
            {
                action();
                return true;
            }, (token, result) => onCompleted?.Invoke());
        }

        /// <summary>Lets views look texts up by resource name.</summary>
        public class TextResourceIndexer
        {
            public string this[string key] => Resource.ResourceManager.GetString(key, Resource.Culture);
        }
    }
}
