using System;
using System.ComponentModel;
using System.Threading.Tasks;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Helpers;

namespace MiviNor.MobilePresenters.Models.UiModelsBase
{
    /// <summary>
    /// Base of the screen models: loading state shown by the views, the error to show, and the
    /// weak subscription to the data layer view model that Close releases.
    /// </summary>
    public class ModelBase : NotifyPropertyChangedBase, IClosingAwareModel, IExceptionContainer
    {
        private string _loadingMessage;
        private Task _loadingTask;
        private object _exceptionMessage;
        private bool _isBusy;
        private TextResourceIndexer _textResource;

        /// <summary>
        /// Detaches every handler added on the data layer model; run by Close.
        /// </summary>
        protected Action _unsubscribePropertyChanged = () => { };

        /// <summary>
        /// Detaches handlers that others added for this model; run by Close.
        /// </summary>
        public Action UnsubscribeAction = () => { };

        public virtual string LoadingMessage
        {
            get { return _loadingMessage; }
            set { _loadingMessage = value; OnPropertyChanged(nameof(LoadingMessage)); }
        }

        public virtual Task LoadingTask
        {
            get { return _loadingTask; }
            set { _loadingTask = value; OnPropertyChanged(nameof(LoadingTask)); }
        }

        public Task NonUiLoadingTask { get; set; }

        public object ExceptionMessage
        {
            get { return _exceptionMessage; }
            set { _exceptionMessage = value; OnPropertyChanged(nameof(ExceptionMessage)); }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; OnPropertyChanged(nameof(IsBusy)); }
        }

        public bool WasClosed { get; set; }

        public TextResourceIndexer TextResource => _textResource ?? (_textResource = new TextResourceIndexer());

        /// <summary>
        /// Returns the action that detaches this one subscription; Close detaches it as well.
        /// </summary>
        protected Action SubscribeToDalModelPropertyChanged(INotifyPropertyChanged dalModel)
        {
            Action unsubscribe = this.SetPropertyChangedHandler(
                e => dalModel.PropertyChanged += e,
                e => dalModel.PropertyChanged -= e,
                (host, sender, args) => host.DalPropertyChanged(sender, args));
            _unsubscribePropertyChanged += unsubscribe;
            return unsubscribe;
        }

        /// <summary>
        /// When set, IsBusy follows the busy state of the data layer model this model subscribed to.
        /// </summary>
        protected bool HandleIsBusyFromDal { get; set; }

        protected virtual void DalPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (HandleIsBusyFromDal && args.PropertyName == nameof(IsBusy) && sender is MiviNor._Stubs.IAsyncEnabledViewModel dalViewModel)
            {
                IsBusy = dalViewModel.IsBusy;
            }
        }

        protected static void CompleteIsBusyTask(TaskCompletionSource<bool> isBusyTaskCompletionSource)
        {
            isBusyTaskCompletionSource?.TrySetResult(true);
        }

        public virtual Task Close()
        {
            _unsubscribePropertyChanged?.Invoke();
            _unsubscribePropertyChanged = () => { };
            UnsubscribeAction?.Invoke();
            UnsubscribeAction = () => { };
            return TaskHelper.CompletedTask;
        }

        /// <summary>
        /// Lets views look texts up by resource name.
        /// </summary>
        public class TextResourceIndexer
        {
            public string this[string key] => Resource.ResourceManager.GetString(key, Resource.Culture);
        }
    }
}
