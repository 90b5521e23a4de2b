using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Interface;

namespace MiviNor.Client.Services.Tasks
{
    /// <summary>
    /// A unit of background work: Execute runs it off the calling thread and reports its state
    /// (busy, completed, faulty, cancelled) through PropertyChanged, then calls the completed or
    /// the exception handler.
    /// </summary>
    public abstract class TaskBase : INotifyPropertyChanged
    {
        private readonly Action<Exception> _exceptionHandler;
        private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();
        private bool _isBusy;
        private bool _isCompleted;
        private bool _isFaulty;
        private bool _isCancelled;
        private IDownloadFileInfo _downloadedFileInfo;

        public event PropertyChangedEventHandler PropertyChanged;

        protected IApplicationSettings AppSettings { get; }

        protected Action CompletedHandler { get; }

        protected TaskBase(IApplicationSettings appSettings, Action completedHandler, Action<Exception> exceptionHandler)
        {
            AppSettings = appSettings;
            CompletedHandler = completedHandler;
            _exceptionHandler = exceptionHandler;
            CreatedDateTime = DateTime.Now;
        }

        /// <summary>The id of the task on the server; 0 for a task that runs only here.</summary>
        public int TaskId { get; protected set; }

        public DateTime CreatedDateTime { get; set; }

        /// <summary>True for a task restored from the saved task records rather than run now.</summary>
        public bool IsDeserialized { get; protected set; }

        public IDownloadFileInfo DownloadedFileInfo
        {
            get { return _downloadedFileInfo; }
            protected set { _downloadedFileInfo = value; OnPropertyChanged(nameof(DownloadedFileInfo)); }
        }

        public bool IsBusy { get { return _isBusy; } protected set { _isBusy = value; OnPropertyChanged(nameof(IsBusy)); } }

        public bool IsCompleted { get { return _isCompleted; } protected set { _isCompleted = value; OnPropertyChanged(nameof(IsCompleted)); } }

        public bool IsFaulty { get { return _isFaulty; } protected set { _isFaulty = value; OnPropertyChanged(nameof(IsFaulty)); } }

        public bool IsCancelled { get { return _isCancelled; } protected set { _isCancelled = value; OnPropertyChanged(nameof(IsCancelled)); } }

        protected CancellationToken CancellationToken => _cancellation.Token;

        /// <summary>
        /// Marks the task cancelled; work already running finishes, but its handlers are not called.
        /// </summary>
        public virtual void Cancel()
        {
            _cancellation.Cancel();
            IsCancelled = true;
            IsBusy = false;
        }

        /// <summary>
        /// Runs the action on a background task. A failure goes to the exception handler (and
        /// marks the task faulty) instead of to the caller.
        /// </summary>
        protected Task Execute(Action action)
        {
            IsBusy = true;
            return Task.Run(() =>
            {
                try
                {
                    action();
                    if (IsCancelled)
                    {
                        return;
                    }
                    IsBusy = false;
                    IsCompleted = true;
                    CompletedHandler?.Invoke();
                }
                catch (Exception ex)
                {
                    if (IsCancelled)
                    {
                        return;
                    }
                    IsBusy = false;
                    IsFaulty = true;
                    _exceptionHandler?.Invoke(ex);
                }
            });
        }

        /// <summary>
        /// Makes this a finished task restored from its saved record.
        /// </summary>
        protected void SetRestored(IDownloadFileInfo downloadedFileInfo)
        {
            DownloadedFileInfo = downloadedFileInfo;
            IsDeserialized = true;
            IsCompleted = true;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
