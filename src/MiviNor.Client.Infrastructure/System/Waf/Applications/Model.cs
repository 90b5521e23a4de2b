using System.ComponentModel;

using System.Windows;

using MiviNor._Stubs;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Common.Core;

namespace System.Waf.Applications
{
    /// <summary>Builds the base model that provides a PropertyChanged event.</summary>
    public abstract class Model : INotifyPropertyChanged
    {
        /// <summary>
        /// Resolved once, when Model is first used, so the provider must already hold an
        /// IDispatcherContext. A failure here surfaces as a TypeInitializationException for every
        /// model.
        /// </summary>
        protected static IDispatcherContext _dispatcher = ApplicationObjectsProvider.Instance.Get<IDispatcherContext>();

        /// <summary>Occurs when a property value changes.</summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                propertyChanged += value;
            }

            remove
            {
                propertyChanged -= value;
            }
        }

        private PropertyChangedEventHandler propertyChanged;

        /// <summary>Raises the PropertyChanged event through the dispatcher.</summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        public void RaisePropertyChanged(string propertyName)
        {
            // Posted through the dispatcher, so handlers run later on the dispatcher's thread
            // rather than before this method returns. The name is not checked.
            _dispatcher.BeginInvoke(() => OnPropertyChanged(new PropertyChangedEventArgs(propertyName)));
        }

        /// <summary>Raises the PropertyChanged event.</summary>
        /// <param name="e">The PropertyChangedEventArgs instance containing the event data.</param>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (propertyChanged != null) propertyChanged(this, e);
        }

        [System.Diagnostics.Conditional("DEBUG")] // Attribute to ignore the following code in Release configuration.
        private void CheckPropertyName(string propertyName)
        {
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
                throw new InvalidOperationException(string.Format(null, "The property with the propertyName '{0}' doesn't exist.", propertyName));
        }
    }

    /// <summary>Builds the base view model class.</summary>
    public abstract class ViewModel : Model
    {
        private readonly IView view;

        /// <summary>Gets the view.</summary>
        public object View
        {
            get { return view; }
        }

        /// <summary>Initializes a new instance of the ViewModel class.</summary>
        /// <param name="view">The view.</param>
        protected ViewModel(IView view)
            : this(view, false)
        {
        }

        /// <summary>Initializes a new instance of the ViewModel class.</summary>
        /// <param name="view">The view.</param>
        /// <param name="isChild">true for a child view model; false otherwise.</param>
        protected ViewModel(IView view, bool isChild)
        {
            if (view == null) throw new ArgumentNullException("view");

            this.view = view;

            // Binds the view to this view model. A second view model built on the same view
            // replaces its DataContext.
            view.DataContext = this;
        }
    }

    public abstract class ViewModel<TView> : ViewModel, IViewModelBase where TView : IView
    {
        /// <summary>
        /// The same view the base holds, kept with its concrete type for ViewCore.
        /// </summary>
        private readonly TView view;
        private System.Threading.Tasks.Task _loadingTask;

        /// <summary>Gets the view.</summary>
        protected TView ViewCore
        {
            get { return view; }
        }

        /// <summary>Initializes a new instance of the ViewModelBase class.</summary>
        /// <param name="view">The view.</param>
        protected ViewModel(TView view)
            : this(view, false)
        {
        }

        /// <summary>
        /// A completion source completes only once, so a new one must replace it before the next
        /// popup can be awaited. Awaiters of the old task are unaffected.
        /// </summary>
        public System.Threading.Tasks.TaskCompletionSource<bool> ClosePopupWindowTaskCompletionSource { get; private set; } = new System.Threading.Tasks.TaskCompletionSource<bool>();

        /// <summary>Initializes a new instance of the ViewModelBase class.</summary>
        /// <param name="view">The view.</param>
        /// <param name="isChild">true for a child view model; false otherwise.</param>
        protected ViewModel(TView view, bool isChild)
            : base(view, isChild)
        {
            this.view = view; 
        }

        public Threading.Tasks.Task LoadingTask
        {
            get => _loadingTask;
            set
            {
                _loadingTask = value;
                // Raises a change on every assignment, even when the same task is set again.
                RaisePropertyChanged(nameof(LoadingTask));
            }
        }

        public void ResetClosePopupWindowTaskCompletionSource()
        {
            ClosePopupWindowTaskCompletionSource = new System.Threading.Tasks.TaskCompletionSource<bool>();
        }
    }
}
