/*
 * Base view model that wraps one TaskBase for display. The constructor copies the task's busy,
 * cancelled, completed and faulty flags and then subscribes to the task's PropertyChanged, so each
 * later change is mirrored into the matching property and bindings are notified. The Cancel and
 * Remove commands do not act on the task themselves. They raise OnCancelEvent with the TaskBase
 * and OnRemoveEvent with this view model, so an owner such as TaskManagerViewModel decides what
 * cancelling and removing mean. Subclasses extend the mirroring by overriding
 * BackgroundTaskPropertyChanged.
 */
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Services.Tasks;
using System.ComponentModel;

namespace MiviNor.Client.Infrastructure.View_Models.Tasks
{
    public abstract class TaskBaseViewModel : NotifyObject
    {
        /// <summary>
        /// Created on first access of TextResource and reused afterwards.
        /// </summary>
        private AsyncEnabledViewModel.TextResourceIndexer _textResource;
        private string _message;
        private bool _isBusy;
        private bool _isCancelled;
        private bool _isCompleted;
        private SimpleCommand _cancelCommand;
        private SimpleCommand _removeCommand;
        private bool _isFaulty;

        public AsyncEnabledViewModel.TextResourceIndexer TextResource
        {
            get { return _textResource ?? (_textResource = new AsyncEnabledViewModel.TextResourceIndexer()); }
        }

        public event OnCancelDelegate OnCancelEvent;
        public event OnRemoveDelegate OnRemoveEvent;

        public TaskBase BackgroundTask { get; }

        public string Message
        {
            get { return _message; }
            set { SetProperty(ref _message, value, () => Message); }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                SetProperty(ref _isBusy, value, () => IsBusy);
            }
        }

        public bool IsCancelled
        {
            get { return _isCancelled; }
            set { SetProperty(ref _isCancelled, value, () => IsCancelled); }
        }

        public bool IsCompleted
        {
            get { return _isCompleted; }
            set { SetProperty(ref _isCompleted, value, () => IsCompleted); }
        }

        public bool IsFaulty
        {
            get { return _isFaulty; }
            set { SetProperty(ref _isFaulty, value, () => IsFaulty); }
        }       

        public SimpleCommand CancelCommand 
        {
            get
            {
                // Created once. The command can execute only while IsBusy is true, so a finished,
                // cancelled or faulty task cannot be cancelled through it.
                return _cancelCommand ?? (_cancelCommand = new SimpleCommand(OnCancel, CanCancel));
            }
        }

        public SimpleCommand RemoveCommand
        {
            // No CanExecute is passed, so removal is offered in every task state.
            get { return _removeCommand ?? (_removeCommand = new SimpleCommand(OnRemove)); }
        }

        protected TaskBaseViewModel(TaskBase backgroundTask)
        {           
            // The backing fields are assigned directly rather than through the setters, so
            // construction raises no PropertyChanged.
            BackgroundTask = backgroundTask;

            _isBusy = BackgroundTask.IsBusy;
            _isCancelled = BackgroundTask.IsCancelled;
            _isCompleted = BackgroundTask.IsCompleted;
            _isFaulty = BackgroundTask.IsFaulty;

            // The subscription is made after the initial copy, so later changes on the task update
            // the view model from a known starting state.
            BackgroundTask.PropertyChanged += BackgroundTaskPropertyChanged;            
        }

        /// <summary>
        /// Only the four state property names are handled, and any other property change on the
        /// task is ignored here. Each assignment goes through SetProperty, so bindings are notified
        /// of the new value.
        /// </summary>
        protected virtual void BackgroundTaskPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(TaskBase.IsBusy):
                    IsBusy = BackgroundTask.IsBusy;
                    break;
                case nameof(TaskBase.IsCancelled):
                    IsCancelled = BackgroundTask.IsCancelled;
                    break;
                case nameof(TaskBase.IsCompleted):
                    IsCompleted = BackgroundTask.IsCompleted;
                    break;
                case nameof(TaskBase.IsFaulty):
                    IsFaulty = BackgroundTask.IsFaulty;
                    break;
            }            
        }   
        
        private bool CanCancel(object obj)
        {
            return IsBusy;
        }

        private void OnCancel(object obj)
        {
            // The underlying task is passed rather than the view model, because the handler
            // cancels work in the task manager.
            OnCancelEvent?.Invoke(BackgroundTask);
        }

        private void OnRemove(object obj)
        {
            // The view model itself is passed so that the owner can both remove its task and drop
            // this item from its list.
            OnRemoveEvent?.Invoke(this);
        }
    }
}
