/*
 * Backs a 3D viewer panel for a tool assembly. Initialize attaches to an assembly and listens to
 * its property changes, and ShowModel or a change of ModelComplexity starts LoadModelPathAsync;
 * the view binds to LoadedModelPath, IsModelAvailable and the busy and error flags. A load runs as
 * a task on TaskScheduler: it asks the assembly's data provider to fetch the model at one
 * complexity and then reads the assembly's loaded path. A continuation stores that path unless the
 * complexity changed in the meantime. The _computingModel, _lastLoadedPath and
 * _lastLoadedComplexity fields are shared between the bound properties and those background tasks.
 * Leave and properties such as ModelDownloadFailedMessage dereference the assembly without a null
 * check, so they need a prior Initialize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Workbench
{
    public class GraphicsViewModel : NotifyObject, ISupportsHeader, ISupportsDataUpdate, ISupportsAsynchronousOperations
    {
        /// <summary>
        /// Run when a problem is reported; OnReportProblem and RaiseOnReportProblemHandler both
        /// skip it when it is null.
        /// </summary>
        public Action OnReportProblemHandler;

        /// <summary>
        /// Serialises the completion continuations of overlapping loads, so each one's check of the
        /// current complexity and its writes of the loaded path and complexity happen as one step.
        /// </summary>
        private readonly object _renderLock = new object();

        /// <summary>
        /// Hands the invocation to TaskHelper2.StartNew rather than calling it inline as
        /// OnReportProblem does; the null check runs inside that delegate when it executes.
        /// </summary>
        public virtual void RaiseOnReportProblemHandler()
        {
            TaskHelper2.StartNew(() =>
            {
                if (OnReportProblemHandler != null)
                {
                    OnReportProblemHandler.Invoke();
                }
            });
        }

        /// <summary>
        /// Set while a load is in progress; IsModelAvailable reports false whenever it is set.
        /// </summary>
        private bool _computingModel;
        /// <summary>
        /// Last load task started for each complexity; LoadModelPathAsync uses it to avoid starting
        /// a second load of a complexity whose task is still running.
        /// </summary>
        private readonly Dictionary<ModelComplexity, Task> _complexityToTask = new Dictionary<ModelComplexity, Task>();

        public bool IsFilterIconVisible
        {
            get { return false; }
        }

        public string Caption
        {
            get { return Resource.Viewer3D; }
        }

        public GraphicsViewModel(IContext context, IActivity activity, Action<bool> onBusyChangeAction = null)
        {
            _onBusyChangeAction = onBusyChangeAction;
            _activity = activity;
            _dispatcherContext = context.Get<IDispatcherContext>();
            FileSaveAsDialogService = context.GetExportedService<IFileSaveAsDialogService>();
        }

        private MiviNor.Client.Infrastructure.Commands.SimpleCommand _reportProblemCommand;
        private MiviNor.Client.Infrastructure.Commands.SimpleCommand _isometricViewCommand;
        private SimpleCommand _topViewCommand;
        private SimpleCommand _bottomViewCommand;
        private SimpleCommand _leftViewCommand;
        private SimpleCommand _rightViewCommand;
        private SimpleCommand _backViewCommand;
        private SimpleCommand _frontViewCommand;
        private MiviNor.Client.Infrastructure.Commands.SimpleCommand _captureImageCommand;

        private bool _cameraFitRequested;
        private string _lastLoadedPath;
        private ModelComplexity? _lastLoadedComplexity;
        private IToolAssembly _toolAssembly;
        private bool _isBusy;
        private ModelComplexity _modelComplexity;
        private bool _showModel;
        private TaskScheduler _taskScheduler;
        private bool _hasLightWeightModel;
        private bool _checkLightWeightModelSupport;
        private bool _isErrorOccured;
        private Action<bool> _onBusyChangeAction;

        private readonly IActivity _activity;
        private readonly IDispatcherContext _dispatcherContext;

        /// <summary>
        /// Switches to a new assembly. It clears the cached load result so the next ShowModel
        /// reloads, re-arms the one-time light-weight model check and detaches the handlers from
        /// the previous assembly. It then forces High complexity on both sides and raises
        /// notifications so bindings re-read the file name and camera values; loading is left to
        /// ShowModel.
        /// </summary>
        public void Initialize(IToolAssembly assembly)
        {
            _lastLoadedPath = null;
            _lastLoadedComplexity = null;
            _checkLightWeightModelSupport = true;
            _showModel = false;

            if (_toolAssembly != null)
            {
                RemoveWeakEventListener(_toolAssembly, LoadedModelPathPropertyChanged);
                RemoveWeakEventListener(_toolAssembly, ModelFilenamePropertyChanged);
            }

            _toolAssembly = assembly;

            // The field is set directly rather than through the ModelComplexity setter, because
            // that setter would also start a load.
            _toolAssembly.ModelComplexity = ModelComplexity.High;
            _toolAssembly.SupportsSelectedItemsView = ClientBranding.Instance.SelectedBrand.SupportsSelectedItemsView;

            _modelComplexity = ModelComplexity.High;
            RaisePropertyChanged("ModelComplexity");

            AddWeakEventListener(assembly, LoadedModelPathPropertyChanged);
            AddWeakEventListener(assembly, ModelFilenamePropertyChanged);

            RaisePropertyChanged("ModelFilename");

            RaisePropertyChanged("CameraUpDirection");
            RaisePropertyChanged("CameraFieldOfView");
            RaisePropertyChanged("CameraPosition");
            RaisePropertyChanged("CameraLookDirection");

            if (_showModel)
            {
                LoadModelPathAsync();
            }
        }

        /// <summary>
        /// Detaches both handlers from the current assembly; _toolAssembly is dereferenced without
        /// a check, so Initialize must have run first.
        /// </summary>
        public void Leave()
        {
            _toolAssembly.PropertyChanged -= LoadedModelPathPropertyChanged;
            _toolAssembly.PropertyChanged -= ModelFilenamePropertyChanged;
        }

        /// <summary>
        /// Subscribes with an ordinary +=, so the assembly holds a strong reference to this view
        /// model until RemoveWeakEventListener or Leave detaches it.
        /// </summary>
        private void AddWeakEventListener(INotifyPropertyChanged obj, PropertyChangedEventHandler propertyChangedEventHandler)
        {
            obj.PropertyChanged += propertyChangedEventHandler;
        }

        private void RemoveWeakEventListener(INotifyPropertyChanged obj, PropertyChangedEventHandler propertyChangedEventHandler)
        {
            obj.PropertyChanged -= propertyChangedEventHandler;
        }

        public string WaitMessage
        {
            get { return Resource.WaitMessageFor3DViewer; }
            set {  }
        }

        /// <summary>
        /// Nothing is refreshed here: it always succeeds and returns no message view model. Loading
        /// is driven by ShowModel instead.
        /// </summary>
        public bool UpdateData(out object messageViewModel, CancellationTokenSource cancellationTokenSource = null)
        {
            messageViewModel = null;

            return true;
        }

        public bool SupportsOwnBusyIndicator
        {
            get { return false; }
        }

        public bool IsModelAvailable
        {
            get
            {
                if (_toolAssembly == null)
                {
                    return false;
                }

                // A finished load that produced an empty path does not count as available while no
                // computation runs.
                if (_lastLoadedComplexity != null && string.IsNullOrEmpty(_lastLoadedPath) && !_computingModel)
                {
                    return false;
                }

                // Otherwise availability follows the assembly, but it stays false while a load
                // runs. Right after LoadModelPathAsync starts, for example, _computingModel is
                // true and this returns false even if the assembly already had a model.
                return _toolAssembly.IsModelAvailable && !_computingModel;
            }
        }

        public bool IsModelComponentMissing
        {
            // True only when the assembly reports a missing component and nothing else explains
            // the empty view: no load in progress, no model available and no error flagged.
            get { return _toolAssembly != null && _toolAssembly.IsModelComponentMissing && !IsBusy && !IsModelAvailable && !IsErrorOccured; }
        }

        public string ModelDownloadFailedMessage
        {
            // Chooses the timeout text when the assembly reports a timeout failure, otherwise the
            // generic unavailable text.
            get { return _toolAssembly.FailedDueToTimeout ? Resource.GraphicsViewAssemblyModelTimeout : Resource.ToolAssemblyUnavailable; }
        }

        public bool IsReportAssemblyProblemSupported
        {
            // Reporting is offered only when the selected brand allows it and the failure was not
            // a timeout.
            get { return ClientBranding.Instance.SelectedBrand.CanReportAssemblyProblem && !_toolAssembly.FailedDueToTimeout; }
        }

        public string ReportProblemHyperlinkString
        {
            get
            {
                // All returns true on an empty list, so an assembly with no brands also gets the
                // special text. A list that mixes both brands gets the generic text.
                return _toolAssembly.Info.Brands.All(b => b == Brand.Ixrivik) || _toolAssembly.Info.Brands.All(b => b == Brand.Dalnovel)
                    ? Resource.Report3dModelProblemKmtWid
                    : Resource.ReportProblem;
            }
        }

        public string ModelFilename { get { return _toolAssembly?.ModelFilename; } }
        public SimpleCommand ReportProblemCommand
        {
            // Created lazily on first read and reused afterwards.
            get { return _reportProblemCommand ?? (_reportProblemCommand = new SimpleCommand(OnReportProblem)); }
        }

        public object DefaultModelPath { get { return null; } }

        public string LoadedModelPath { get { return _lastLoadedPath; } }

        public ModelComplexity ModelComplexity
        {
            get { return _modelComplexity; }
            // A new value is pushed to the assembly and triggers a reload only when an assembly is
            // attached. Before Initialize only the field changes, and the next Initialize
            // overwrites it with High.
            set
            {
                if (_modelComplexity != value)
                {
                    _modelComplexity = value;

                    if (_toolAssembly != null)
                    {
                        _toolAssembly.ModelComplexity = value;
                        LoadModelPathAsync();
                    }

                    RaisePropertyChanged("ModelComplexity");
                }
            }
        }

        public bool UsePerspectiveCamera { get; set; }

        public bool IsAnyModelAvailable { get { return _toolAssembly.IsAnyModelAvailable; } }

        public TaskScheduler TaskScheduler
        {
            // Falls back to TaskScheduler.Default on first read when nothing was assigned. It only
            // governs where the load task starts; its completion continuation always uses
            // TaskScheduler.Default.
            get { return _taskScheduler ?? (_taskScheduler = TaskScheduler.Default); }
            set { _taskScheduler = value; }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            // There is no equality check, so every assignment calls the busy callback and raises
            // both notifications, even when the value is unchanged. IsModelComponentMissing
            // depends on this flag.
            set
            {
                _isBusy = value;

                if (_onBusyChangeAction != null)
                {
                    _onBusyChangeAction.Invoke(_isBusy);
                }

                RaisePropertyChanged("IsBusy");
                RaisePropertyChanged("IsModelComponentMissing");
            }
        }

        public bool DisableDynamicViewChanges { get; set; }

        private IFileSaveAsDialogService FileSaveAsDialogService { get; }

        public bool IsErrorOccured
        {
            get { return _isErrorOccured; }
            // Unlike IsBusy, only an actual change raises notifications.
            set
            {
                if (_isErrorOccured == value)
                {
                    return;
                }

                _isErrorOccured = value;
                RaisePropertyChanged("IsErrorOccured");
                RaisePropertyChanged("IsModelComponentMissing");
            }
        }

        public bool CanShow
        {
            get { return true; }
        }

        /// <summary>
        /// Marks the model as wanted and reloads unless refresh is false and the last load still
        /// matches, meaning a non-empty path loaded at the assembly's current complexity. In that
        /// case only IsAnyModelAvailable is re-raised.
        /// </summary>
        public void ShowModel(bool refresh = false)
        {
            _showModel = true;

            // Raise event for reporting problem to load the right command (due to branding changes)
            RaisePropertyChanged("ReportProblemHyperlinkString");

            if (!refresh && IsModelStillTheSame())
            {
                RaisePropertyChanged("IsAnyModelAvailable");
                return;
            }

            LoadModelPathAsync();
        }

        public void HideModel()
        {
            // Only clears the flag. A queued load reads it when its body runs and returns null
            // instead of fetching, but a fetch already under way continues.
            _showModel = false;
        }

        public bool CameraFitRequested
        {
            get { return _cameraFitRequested; }
            set
            {
                _cameraFitRequested = value;
                RaisePropertyChanged("CameraFitRequested");
            }
        }

        private void ModelFilenamePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwards the assembly's file-name change as changes of every property here that
            // depends on it.
            if (e.PropertyName != "ModelFilename")
            {
                return;
            }

            RaisePropertyChanged("ModelFilename");
            RaisePropertyChanged("LoadedModelPath");
            RaisePropertyChanged("IsModelComponentMissing");
            RaisePropertyChanged("IsAnyModelAvailable");
        }

        private void OnReportProblem(object obj)
        {
            if (OnReportProblemHandler != null)
            {
                OnReportProblemHandler.Invoke();
            }
        }

        private void LoadedModelPathPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "LoadedModelPath")
            {
                return;
            }

            RaisePropertyChanged("LoadedModelPath");
        }

        private bool IsModelStillTheSame()
        {
            // Compares with the assembly's complexity, not with this view model's field;
            // Initialize and the ModelComplexity setter keep the two equal.
            return !string.IsNullOrEmpty(_lastLoadedPath) && _lastLoadedComplexity == _toolAssembly.ModelComplexity;
        }

        private void LoadModelPathAsync()
        {
            // The load is marked as in progress and the cached path is cleared before the
            // running-task check. Even a call that is skipped therefore leaves IsModelAvailable
            // false until the running task's continuation stores a path.
            _computingModel = true;
            _lastLoadedPath = string.Empty;

            IsBusy = true;

            var localComplexity = _modelComplexity;
            var task = _complexityToTask.GetValueOrDefault(localComplexity, null);

            // Only the Running status counts; a task still waiting for its scheduler is replaced
            // by a new one in the dictionary.
            if (task != null && task.Status == TaskStatus.Running)
            {
                return;
            }

            //Raise IsModelAvailable after setting _lastLoadedPath = string.Empty to ensure that the
            //ModelSelect commands receive a false value immediately and don't get invoked due to the
            //IsModelStillTheSame() check in ShowModel()...
            RaisePropertyChanged("IsModelAvailable");

            RaisePropertyChanged("LoadedModelPath");

            // Checks for a Low complexity model off the calling thread, then sets
            // HasLightWeightModel through the dispatcher so its notification is raised on the
            // dispatcher's thread.
            Task.Run(() => IsLightWeightModelAvailable()
            ).
                ContinueWith(
                    task1 => _dispatcherContext.Invoke(new Action(() => { HasLightWeightModel = task1.Result; })));

            // The body reads _showModel and the cached result when it runs, not when it is
            // created, so a HideModel in between makes it return null.
            var localTask = new Task<string>(() =>
            {
                if (_toolAssembly == null)
                {
                    return null;
                }

                if (!_showModel)
                {
                    // Don't load the model if it is not needed, too heavy. If needed, we load the model in the other Project States if the view is shown again!
                    return null;
                }

                if (IsModelStillTheSame())
                {
                    return _lastLoadedPath;
                }

                // The model file of this complexity, downloaded into the model cache.
                var lastLoadedPath = _toolAssembly.GetModelFileName(localComplexity)?.Filename;
                // The result is read afterwards from the assembly's LoadedModelPath, not taken
                // from the file name computed above.
                _toolAssembly.Info.JobOwner.Info.Owner.DataProvider.ToolsTreeDataProvider.GetAssemblyModel(_toolAssembly, lastLoadedPath, localComplexity, _toolAssembly.SupportsSelectedItemsView);

                var result = _toolAssembly.LoadedModelPath;

                return result;
            });

            // This callback resets the computing and busy flags without touching the stored path
            // or complexity. The continuation below runs only when the task ran to completion.
            localTask.LogExceptions(() =>
            {
                _computingModel = false;

                IsBusy = false;

                RaisePropertyChanged("IsModelAvailable");
                RaisePropertyChanged("ModelComplexity");
            });

            // Discards stale results. If the user switches from High to Low while High is loading,
            // the High result arrives with localComplexity High but ModelComplexity Low, so it
            // returns here and leaves the state to the Low load.
            localTask.ContinueWith(x =>
                {
                    lock (_renderLock)
                    {
                        if (localComplexity != ModelComplexity)
                        {
                            return;
                        }

                        // Records the assembly's complexity, which IsModelStillTheSame later
                        // compares against.
                        _lastLoadedComplexity = _toolAssembly.ModelComplexity;
                        _lastLoadedPath = x.Result;

                        _computingModel = false;

                        RaisePropertyChanged("LoadedModelPath");
                        RaisePropertyChanged("IsModelAvailable");
                        RaisePropertyChanged("ModelDownloadFailedMessage");
                        RaisePropertyChanged("IsReportAssemblyProblemSupported");

                        IsBusy = false;
                    }
                }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion,
                TaskScheduler.Default);

            // Registered before Start, so a call made while this task runs finds it in the
            // dictionary.
            _complexityToTask[localComplexity] = localTask;

            localTask.Start(TaskScheduler);
        }

        private bool IsLightWeightModelAvailable()
        {
            // The Low model file is looked up only on the first call after Initialize; the answer
            // is cached in _hasLightWeightModel and returned on later calls.
            if (_checkLightWeightModelSupport)
            {
                var modelInfo = _toolAssembly.GetModelFileName(ModelComplexity.Low);
                var modelFilename = modelInfo != null ? modelInfo.Filename : string.Empty;
                _hasLightWeightModel = !string.IsNullOrWhiteSpace(modelFilename);
                _checkLightWeightModelSupport = false;
            }

            return _hasLightWeightModel;
        }

        public bool HasLightWeightModel
        {
            get { return _hasLightWeightModel; }
            set
            {
                _hasLightWeightModel = value;
                RaisePropertyChanged(nameof(HasLightWeightModel));
            }
        }
    }
}
