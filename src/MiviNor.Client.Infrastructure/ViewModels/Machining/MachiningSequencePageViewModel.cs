using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Waf.Applications;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Interfaces.Machining;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.DataViewModels;
using MiviNor.Client.Infrastructure.View_Models.Machining;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;
using MiviNor.Common.DrateDex.Exceptions;
using MiviNor.Data;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.RuleEngine;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Mcd;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Interface.NcMachine;
using MiviNor.Interface.Provider;
using MiviNor.Client.Infrastructure.Factories;
using MiviNor.Client.ImageResources;
using MiviNor.Client.Infrastructure.View_Interfaces;
using MiviNor.Client.Infrastructure.Services;

namespace MiviNor.Client.Infrastructure.ViewModels.Machining
{
    /// <summary>
    /// View model for the screen which displays a Machining Sequence.
    /// </summary>
    public class MachiningSequencePageViewModel : ActivityViewModel, IMultiBrandEnabledViewModel
    {
        /// <summary>
        /// Machining Feature Sequence wrapper.
        /// </summary>
        private IMachiningFeatureSequence _featureSequence;

        /// <summary>
        /// Machining Sequence wrapper and related information.
        /// </summary>
        private IMachiningFeatureSequenceInfo _sequenceInfo = null;

        /// <summary>
        /// List of Machining Operations in current sequence.
        /// </summary>
        private BindingList<MachiningOperationViewModel> _operations = null;

        /// <summary>
        /// List of Machining Operation views in current sequence.
        /// </summary>
        private ObservableCollection<object> _operationViews = null;

        /// <summary>
        /// Object that represents the selected machining operation view.
        /// </summary>
        private object _selectedOperationView = null;

        /// <summary>
        /// Command to to return to the feature list.
        /// </summary>
        private SimpleCommand _returnToFeatureCommand = null;

        /// <summary>
        /// None constant.
        /// </summary>
        private const string NONE = "NONE";

        /// <summary>
        /// The selected machining operation.
        /// </summary>
        private MachiningOperationViewModel _selectedOperation = null;

        /// <summary>
        /// Evaluation results.
        /// </summary>
        private readonly IList<object> _evaluationResults = new List<object>();

        /// <summary>
        /// Add to current job command.
        /// </summary>
        private SimpleCommand _addToCurrentJobCommand = null;

        /// <summary>
        /// Add to new job command.
        /// </summary>
        private SimpleCommand _addToNewJobCommand = null;

        /// <summary>
        /// Add to any job command.
        /// </summary>
        private SimpleCommand _addToJobCommand = null;

        /// <summary>
        /// Add to other jobs command.
        /// </summary>
        private SimpleCommand _addToOtherJobsCommand = null;

        /// <summary>
        /// The header.
        /// </summary>
        private string _header = string.Empty;

        /// <summary>
        /// Tool name subsitution for precondition.
        /// </summary>
        private readonly Dictionary<string, string> _preconditionToolNames = new Dictionary<string, string>();

        /// <summary>
        /// Provides the cancellation token per operation.
        /// </summary>
        private readonly Dictionary<MachiningOperationViewModel, CancellationTokenSource> _operationTokenMap = new Dictionary<MachiningOperationViewModel, CancellationTokenSource>();

        /// <summary>
        /// A value indicating whether to to autoselect a tab with the first results.
        /// </summary>
        private bool _autoselectTabWithFirstResults = true;

        /// <summary>
        /// Used to control concurrency when asynchronously accessing the results dictionary.
        /// </summary>
        private readonly object _executionLock = new object();

        /// <summary>
        /// The lock object to change the property bag.
        /// </summary>
        private readonly object _lockObject = new object();

        private Dictionary<RuleRankingParameters, string> _rankingParameters = null;

        private List<MenuItemViewModel> _menuItems = null;

        /// <summary>
        /// Gets the underlying feature sequence.
        /// </summary>
        public IMachiningFeatureSequence Sequence
        {
            get { return _featureSequence; }
        }

        /// <summary>
        /// Performs cleanup.
        /// </summary>
        public void Dispose()
        {
            _preconditionToolNames.Clear();
            _operationTokenMap.Clear();
            foreach (var op in _operations)
            {
                // Unsubscribing drops each operation's reference back to this view model.
                op.RecalculationRequired -= NewOpRecalculationRequired;
            }
            _operations.Clear();
            _operationViews.Clear();
            _evaluationResults.Clear();
        }
        /// <summary>
        /// Gets the sequence description.
        /// </summary>
        public string Description
        {
            get
            {
                return _sequenceInfo?.Sequence?.Info.SequenceDescription;
            }
        }

        /// <summary>
        /// Gets the header.
        /// </summary>
        public string Header
        {
            get { return _header; }
        }

        /// <summary>
        /// Gets the add to current job command.
        /// </summary>
        public SimpleCommand AddToCurrentJobCommand
        {
            get { return _addToCurrentJobCommand ?? (_addToCurrentJobCommand = new SimpleCommand(OnAddToCurrentJobCommand, CanAddToolToJob)); }
        }

        /// <summary>
        /// Gets the add to new job command.
        /// </summary>
        public SimpleCommand AddToNewJobCommand
        {
            get { return _addToNewJobCommand ?? (_addToNewJobCommand = new SimpleCommand(OnAddToNewJobCommand, CanAddToolToJob)); }
        }

        /// <summary>
        /// Gets the add to other jobs command.
        /// </summary>
        public SimpleCommand AddToOtherJobsCommand
        {
            get { return _addToOtherJobsCommand ?? (_addToOtherJobsCommand = new SimpleCommand(OnAddToOtherJobsCommand, CanAddToolToJob)); }
        }

        /// <summary>
        /// Gets the add tools to a job command.
        /// </summary>
        public SimpleCommand AddToolToJobCommand
        {
            // This command adds nothing itself. It builds the job menu, whose items carry the
            // actual add commands.
            get { return _addToJobCommand ?? (_addToJobCommand = new SimpleCommand(InitAddToolToJobMenuItems, CanAddToolToJob)); }
        }

        /// <summary>
        /// Gets the collection of machining operations.
        /// </summary>
        public BindingList<MachiningOperationViewModel> Operations
        {
            get { return _operations; }
        }

        /// <summary>
        /// Gets the collection of machining operation views.
        /// </summary>
        public ObservableCollection<object> OperationViews
        {
            get { return _operationViews; }
        }

        /// <summary>
        /// Gets the evaluation results for the SELECTED operation only.
        /// </summary>
        public IList<object> EvaluationResults
        {
            get { return _evaluationResults; }
        }

        /// <summary>
        /// Gets or sets the selected machining operation.
        /// </summary>
        /// <value>
        /// The data for the operation.
        /// </value>
        public MachiningOperationViewModel SelectedOperation
        {
            get { return _selectedOperation; }
            set
            {
                if (_selectedOperation != value)
                {
                    _selectedOperation = value;
                    RaisePropertyChanged(() => SelectedOperation);
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected machining operation view.
        /// </summary>
        /// <value>
        /// The view for the operation.
        /// </value>
        public object SelectedOperationView
        {
            get { return _selectedOperationView; }
            set
            {
                if (_selectedOperationView != value)
                {
                    _selectedOperationView = value;
                    if (_selectedOperationView != null)
                    {
                        // Only a view implementing IView whose DataContext is a
                        // MachiningOperationViewModel is invalidated on selection.
                        var operationView = _selectedOperationView as IView;
                        if (operationView != null)
                        {
                            var mopVm = operationView.DataContext as MachiningOperationViewModel;
                            if (mopVm != null)
                            {
                                mopVm.Invalidate();
                            }
                        }
                    }
                    RaisePropertyChanged(() => SelectedOperationView);
                }
            }
        }

        /// <summary>
        /// Gets the return to feature list command.
        /// </summary>
        public SimpleCommand ReturnToFeatureListCommand
        {
            get { return _returnToFeatureCommand ?? (_returnToFeatureCommand = new SimpleCommand(OnReturnToFeatureList, CanReturnToFeatureList)); }
        }

        /// <summary>
        /// Gets a value indicating whether the return to feature list command is avaialable.
        /// </summary>
        public bool ReturnToFeatureListCommandIsAvailable
        {
            get { return CanReturnToFeatureList(null); }
        }

        public List<MenuItemViewModel> MenuItems
        {
            get { return _menuItems; }
        }

        #region Constructors and Finalizers

        /// <summary>
        /// Initializes a new instance of the <see cref="MachiningSequencePageViewModel"/> class.
        /// </summary>
        /// <param name="context">The data context.</param>
        public MachiningSequencePageViewModel(IContext context)
            : base(context)
        {
            // Keys are precondition labels as returned by the evaluation. Matching uses the
            // default comparer, so it is case-sensitive.
            _preconditionToolNames.Add("CORE", Resource.PreDrill);
            _preconditionToolNames.Add("NORMAL FACE", Resource.SpotFace);
            _preconditionToolNames.Add("PRE_CENTER", Resource.SpotDrill);
            _preconditionToolNames.Add("PILOT", Resource.PilotDrill);
        }

        /// <summary>
        /// Runs the evaluation.
        /// </summary>
        /// <param name="featureSequence">The Machining Feature Sequence.</param>
        public void Initialize(IMachiningFeatureSequence featureSequence)
        {
            if (featureSequence == null)
            {
                throw new ArgumentNullException("featureSequence");
            }
            _featureSequence = featureSequence;

            AppAnalyticsSession.Instance.AnalyticsManager
                .TrackPageView(AnalyticsActivityName.MachiningSequencePage, _featureSequence.Sequence.Info.SequenceName);

            _sequenceInfo = new MachiningFeatureSequenceInfo(featureSequence);

            // Per-sequence state is reset so the instance can be initialized again. The
            // notifications are raised together below.
            _selectedOperation = null;
            _operations = null;
            _header = _sequenceInfo.Sequence.Info.SequenceName;
            _autoselectTabWithFirstResults = true;

            if (_sequenceInfo.Sequence.Operations != null)
            {
                var container = this.GetExportedService<CompositionContainer>();

                _operations = new
                    BindingList<MachiningOperationViewModel>(_sequenceInfo.Sequence.Operations.Select(p =>
                     {
                         var op =
                            new MachiningOperationViewModel(
                                container.GetExportedValue<IMachiningOperationView>(), p,
                                _sequenceInfo.Sequence.Feature.FeatureClass, _featureSequence.FeatureId,
                                _featureSequence.FeatureParameters);
                         op.RecalculationRequired += NewOpRecalculationRequired;
                         return op;
                     }).ToList());

                // Views are kept in the same order as Operations.
                _operationViews = new ObservableCollection<object>(_operations.Select(p => p.View).ToList());

                if (_operations.Any())
                {
                    // The first operation is shown until FetchOperationResults switches to the
                    // first one that returns results.
                    SelectedOperation = _operations.First();
                    SelectedOperationView = _operationViews.First();
                }
            }

            RaisePropertyChanged(() => Header);
            RaisePropertyChanged(() => Description);
            RaisePropertyChanged(() => Operations);
            RaisePropertyChanged(() => SelectedOperation);
            RaisePropertyChanged(() => OperationViews);
            RaisePropertyChanged(() => SelectedOperationView);

            // Nothing here cancels this source; a recalculation through
            // NewOpRecalculationRequired cancels only its operation's linked source.
            FetchOperationResults(new CancellationTokenSource()); //empty token...

        }

        #endregion

        private Task AddAsync(IJob job, CancellationToken cancellationToken)
        {
            // AddToJobCore runs on the view model's TaskScheduler, and the task is kept in
            // ExecuteAsyncTask.
            return ExecuteAsyncTask = new TaskFactory(TaskScheduler).StartNew(() => AddToJobCore(job), cancellationToken);
        }
        /// <summary>
        /// Inits the add tool to job menu items.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void InitAddToolToJobMenuItems(object obj)
        {
            GetMenuItems();
            RaisePropertyChanged(() => MenuItems);
        }

        #region Operation Result Table Related Methods
        /// <summary>
        /// Evaluates the sequence (the result of an evaluation are set in each machining operation).
        /// </summary>
        /// <param name="tokenSource">The cancellation token source.</param>
        private void FetchOperationResults(CancellationTokenSource tokenSource)
        {

            // Material is required for ranking. A missing or blank value throws after Initialize
            // has already built the operations and raised its notifications.
            var material = string.Empty;
            if (_featureSequence.FeatureParameters.ContainsKey("Material"))
            {
                material = _featureSequence.FeatureParameters["Material"];
            }
            if (string.IsNullOrWhiteSpace(material))
            {
                throw new InvalidOperationException("No material information provided");
            }

            // Ranking uses only the material. The field keeps it for later recalculations.
            _rankingParameters = new Dictionary<RuleRankingParameters, string> { { RuleRankingParameters.Material, material } };

            var scheduler = TaskScheduler.Default;

            //Cache because we are iterating over it, and further down the code dynamic changes might occur over
            // the list.
            var operations = _operations.ToList();

            foreach (var o in operations)
            {
                var op = o; //save instance for closure
                var opTokenSource = CancellationTokenSource.CreateLinkedTokenSource(tokenSource.Token);

                // Each top-level operation gets its own source linked to the one passed in. Add
                // throws if an operation is already registered.
                lock (_lockObject)
                {
                    _operationTokenMap.Add(op, opTokenSource);
                }

                // The task is created unstarted so that exception logging and the continuation are
                // attached before it can run. It is started on the view model's TaskScheduler at
                // the end of the loop.
                var defaultOperationTask = new Task<IStandardRuleEvaluationResultInfo>(
                    () => ComputeDefaultOperationResults(op, _rankingParameters, _featureSequence.Unit, opTokenSource.Token));

                defaultOperationTask.LogExceptions();

                // The continuation is tied to the same token, so a cancel before the evaluation
                // finishes skips it entirely. The check inside covers a cancel that arrives after
                // it was scheduled. It runs on the default scheduler, off the UI thread, so
                // selection changes go through the dispatcher.
                defaultOperationTask.ContinueWith(task =>
                {
                    if (opTokenSource.IsCancellationRequested)
                    {
                        return;
                    }

                    // A copy of the operation's parameters is passed into the chain, so changes
                    // made there do not reach the operation's data.
                    RegisterExecutionResults(op, task.Result.PreToolAssemblies, false, _rankingParameters, new Dictionary<string, string>(op.OperationData.FeatureParameters), opTokenSource, false, task.Result.EvaluationErrorGroups);
                    // Continuations of different operations can run at the same time. The lock
                    // lets only the first operation with results take the auto-selection, once per
                    // Initialize.
                    lock (_executionLock)
                    {
                        if (_autoselectTabWithFirstResults && op.ResultCount > 0)
                        {
                            _autoselectTabWithFirstResults = false;

                            GetDispatcherContext().Invoke(() =>
                            {
                                SelectedOperation = op;
                                SelectedOperationView = op.View;
                            });
                        }
                    }
                }, opTokenSource.Token, TaskContinuationOptions.OnlyOnRanToCompletion, scheduler);

                defaultOperationTask.Start(TaskScheduler);
            }
        }

        /// <summary>
        /// Executes the selected Operation with the default parameters.
        /// </summary>
        /// <param name="op">The Operation to execute.</param>
        /// <param name="rankingParams">Ranking parameters to use after execution.</param>
        /// <param name="unit">The measurement unit to use.</param>
        /// <param name="token">Cancellation token.</param>
        /// <returns>The rule evaluation result info.</returns>
        private IStandardRuleEvaluationResultInfo ComputeDefaultOperationResults(
            MachiningOperationViewModel op,
            Dictionary<RuleRankingParameters, string> rankingParams,
            Units unit,
            CancellationToken token)
        {
            try
            {
                // Cancellation is only checked before the request; an evaluation already sent is
                // not interrupted.
                if (token.IsCancellationRequested)
                {
                    return null;
                }

                return this.GetProvider<IFeaturesTreeDataProvider>().EvaluateOperation(
                    op.OperationData.FeatureId,
                    op.OperationData.Operation.ObjectId,
                    op.OperationData.FeatureParameters,
                    rankingParams,
                    unit,
                    ClientBranding.Instance.SelectedBrand.Brand);
            }
            catch (ClientWebServiceException)
            {
                // Errors show in the operation's own pane, and the method then returns null.
                NotifyOperationContent(op, new ExceptionMessageViewModel());
            }
            catch (Exception)
            {
                NotifyOperationContent(op, new ExceptionMessageViewModel());
            }

            return null;
        }

        /// <summary>
        /// Executes a potential Precondition stated in an Operation's ToolItem.
        /// </summary>
        /// <param name="result">The result from the parent Operation to deduce the Precondition.</param>
        /// <param name="rankingParams">The ranking parameters to use when evaluating the Precondition.</param>
        /// <param name="sourceIsPrecondition">if set to <c>true</c> [source is precondition].</param>
        /// <param name="parentOp">The parent op.</param>
        /// <param name="featureParameters">The feature parameters.</param>
        /// <param name="cancellationTokenSource">The cancellation token source.</param>
        private void ComputePreconditionOperationResults(
            IRuleEvaluationResultToolItem result,
            Dictionary<RuleRankingParameters, string> rankingParams,
            bool sourceIsPrecondition,
            MachiningOperationViewModel parentOp,
            Dictionary<string, string> featureParameters,
            CancellationTokenSource cancellationTokenSource)
        {
            if (cancellationTokenSource.IsCancellationRequested)
            {
                return;
            }

            var prop = result.ObjectPropertyValues.FirstOrDefault(p => (int)p.PropertyId == 2611); //Precondition label
            // A follow-up operation is created only when the label is non-blank and not exactly
            // "NONE".
            if (prop != null
                    && !string.IsNullOrWhiteSpace(prop.StringValue)
                                && !prop.StringValue.Equals(NONE))
            {
                // The operation and its tab are added before evaluation starts, so it is visible
                // while the result is pending.
                var newOp = AutoGenerateNewOperation(prop.StringValue, parentOp);

                lock (_lockObject)
                {
                    _operationTokenMap.Add(newOp, cancellationTokenSource);
                }

                // The try only covers building and starting the task. A failure inside
                // EvaluatePreconditionRule faults the task instead and goes to the LogExceptions
                // callback.
                try
                {
                    var scheduler = TaskScheduler.Default;
                    var preconditionTask = new Task<IPreconditionRuleEvaluationInfo>(
                    () => this.GetProvider<IFeaturesTreeDataProvider>().EvaluatePreconditionRule(
                        prop.StringValue,
                        prop.ObjectId,
                        parentOp.OperationData.FeatureName,
                        sourceIsPrecondition,
                        featureParameters,
                        _featureSequence.FeatureParameters,
                        rankingParams,
                        _featureSequence.Unit));

                    // The callback clears the content with showEmptyResults false, which removes
                    // the spawned operation, its view and its token entry.
                    preconditionTask.LogExceptions(() => UpdateOperationContent(newOp, null, false, null));
                    preconditionTask.ContinueWith(task =>
                        {
                            //Not removing any ops here
                            if (cancellationTokenSource.IsCancellationRequested)
                            {
                                return;
                            }

                            UpdateOperationInformation(newOp, task.Result);
                            // The calculated parameters are copied so the next link of the chain
                            // gets its own dictionary.
                            RegisterExecutionResults(newOp, task.Result.PreToolAssemblies, true, new Dictionary<RuleRankingParameters, string>(rankingParams), new Dictionary<string, string>(task.Result.CalculatedFeatureParameters), cancellationTokenSource, task.Result.AbortFromStopClause, task.Result.EvaluationErrorGroups);
                        }, cancellationTokenSource.Token, TaskContinuationOptions.OnlyOnRanToCompletion, scheduler);

                    preconditionTask.Start(TaskScheduler);
                }
                catch (ClientWebServiceException)
                {
                    NotifyOperationContent(newOp, new ExceptionMessageViewModel());
                }
                catch (Exception)
                {
                    NotifyOperationContent(newOp, new ExceptionMessageViewModel());
                }
            }
        }

        /// <summary>
        /// The operation's feature id and parameters are replaced with those of the evaluated
        /// precondition rule.
        /// </summary>
        private void UpdateOperationInformation(MachiningOperationViewModel op, IPreconditionRuleEvaluationInfo resultInfo)
        {
            //Feature Id (Rule Id), Feature Parameters
            op.ResetOperationInformation(resultInfo.PreconditionRule.RuleFeatureId, resultInfo.CalculatedFeatureParameters);
        }

        #endregion

        #region Auxiliary Functions

        private void RegisterExecutionResults(MachiningOperationViewModel operationViewModel,
            IList<IRuleEvaluationResultToolAssemblyExt> results,
            bool sourceIsPrecondition,
            Dictionary<RuleRankingParameters, string> rankingParams,
            Dictionary<string, string> featureParams,
            CancellationTokenSource cancellationTokenSource, bool abortFromStopClause,
            List<IRuleEvaluationErrorGroup> errors)
        {
            if (cancellationTokenSource.IsCancellationRequested)
            {
                return;
            }

            if (results.Any())
            {
                // Ranks are 1-based: three assemblies get indexes 1, 2 and 3. The selected index
                // is reported to analytics when adding to a job.
                var itemIndex = 1;

                var preassemblyViewModels = new List<PreAssemblyViewModel>();
                foreach (var preassembly in results)
                {
                    preassemblyViewModels.Add(new PreAssemblyViewModel(preassembly, operationViewModel, itemIndex));
                    itemIndex++;
                }

                UpdateOperationContent(operationViewModel, new PreAssembliesDataViewModel(preassemblyViewModels), false, errors);
                // Only the first ranked assembly's first tool item drives the next precondition.
                // The chain continues until a result has no precondition, comes back empty, or is
                // cancelled.
                ComputePreconditionOperationResults(results.First().Assembly.ResultToolItems.First(), rankingParams, sourceIsPrecondition, operationViewModel, featureParams, cancellationTokenSource);
            }
            else
            {
                if (sourceIsPrecondition)
                {
                    //We remove it quietly...
                    //Unless it is the pilot on a suggested TapPilotDrill operation, we have to keep it because it
                    // provides information
                    // about the corresponding TapPilotDrill
                    var hideOnEmpty = !abortFromStopClause;
                    // Its negation goes into showEmptyResults. An empty precondition operation is
                    // removed by UpdateOperationContent with its view and token entry unless its
                    // evaluation ended on a stop clause; in that case it stays visible.
                    UpdateOperationContent(operationViewModel, DataToViewModelFactory.CreateNoResultsRuleEvaluationNotificationMessageViewModel(errors), !hideOnEmpty, errors);
                }
                else
                {
                    //We keep the empty content...
                    UpdateOperationContent(operationViewModel, DataToViewModelFactory.CreateNoResultsRuleEvaluationNotificationMessageViewModel(errors), true, errors);
                }
            }
        }

        private MachiningOperationViewModel AutoGenerateNewOperation(string precondition, MachiningOperationViewModel parentOp)
        {
            var container = ApplicationObjectsProvider.Instance.Get<CompositionContainer>();
            var machiningOpView = container.GetExportedValue<IMachiningOperationView>();

            // Known labels become localized names; any other label is used unchanged as the
            // operation name.
            var operationName = _preconditionToolNames.ContainsKey(precondition) ? _preconditionToolNames[precondition] : precondition;

            var operation = new MachiningOperationViewModel(machiningOpView, new ToolSelectorOperationExt(operationName, ""), precondition);

            operation.RecalculationRequired += NewOpRecalculationRequired;

            // Each parent links to at most one spawned operation, and a later spawn replaces the
            // link. RetrieveProcessedOperations and GetChainedOperations follow these links.
            parentOp.SpawnedOperation = operation;

            // Operations and OperationViews are changed together under this lock so the two
            // collections stay in step.
            lock (_lockObject)
            {
                Operations.Add(operation);
                OperationViews.Add(operation.View);
            }

            return operation;
        }

        private void NewOpRecalculationRequired(MachiningOperationViewModel operation, PreAssemblyViewModel sourceAssembly)
        {
            // Each top-level operation has its own source linked to the one created in Initialize,
            // and spawned operations share their parent's. Cancelling here therefore stops only
            // pending work of this operation's chain.
            var tokenSource = _operationTokenMap.GetValueOrDefault(operation);
            tokenSource?.Cancel();

            //All chained Operations also must be purged or more intelligently cancelled
            var chainedOperations = GetChainedOperations(operation);
            // Every downstream operation and its view are removed before re-evaluating. The
            // handler is unsubscribed so removed operations raise no further recalculations.
            chainedOperations.ForEach(op =>
            {
                op.RecalculationRequired -= NewOpRecalculationRequired;
                lock (_lockObject)
                {
                    OperationViews.Remove(op.View);
                    Operations.Remove(op);
                    _operationTokenMap.Remove(op);
                }
            });

            var newTokenSource = new CancellationTokenSource();
            // The indexer stores the new source whether or not an entry exists; Add would throw
            // here.
            lock (_lockObject)
            {
                _operationTokenMap[operation] = newTokenSource;
            }

            // The chain restarts from the first tool item of the assembly the user picked. That
            // item is treated as a precondition source even for a top-level operation. It uses the
            // ranking parameters saved by FetchOperationResults.
            ComputePreconditionOperationResults(sourceAssembly.ResultToolItems.First().DataObject.ToolItem,
                                                _rankingParameters,
                                                true, operation,
                                                new Dictionary<string, string>(operation.OperationData.FeatureParameters), newTokenSource);
        }

        /// <summary>
        /// Returns a value indicating whether the given evaluationn result had errors.
        /// </summary>
        /// <param name="errors">List of evaluation error groups.</param>
        /// <returns>True when any error group contains evaluation errors; otherwise false.</returns>
        private bool EvaluationHasErrors(IEnumerable<IRuleEvaluationErrorGroup> errors)
        {
            if (errors != null)
            {
                return errors.Any(p => p.EvaluationErrors != null && p.EvaluationErrors.Any());
            }
            return false;
        }


        /// <summary>
        /// Given the input rule query, populate the operation table.
        /// </summary>
        /// <param name="operation">The operation to populate.</param>
        /// <param name="data">The data to show in the operation data pane.</param>
        /// <param name="showEmptyResults">A value indicating whether empty results should be displayed in the UI.</param>
        /// <param name="errors">List of evaluation errors.</param>
        private void UpdateOperationContent(MachiningOperationViewModel operation, object data, bool showEmptyResults, IList<IRuleEvaluationErrorGroup> errors)
        {
            operation.Content = data;
            var pre = operation.Content as PreAssembliesDataViewModel;
            if (pre != null && pre.PreAssemblies != null && pre.PreAssemblies.Any())
            {
                operation.ResultCount = pre.PreAssemblies.Count;
                // The first ranked assembly is preselected, so every operation with results has a
                // selection when adding to a job.
                pre.PreAssemblies.First().IsSelected = true;
            }
            else
            {
                operation.ResultCount = 0;
                if (!showEmptyResults)
                {
                    //It is a precondition operation with no results, remove it
                    lock (_lockObject)
                    {
                        OperationViews.Remove(operation.View);
                        Operations.Remove(operation);
                        _operationTokenMap.Remove(operation);
                    }
                }
            }

            // CanAddToolToJob depends on Content and ResultCount, which were just changed.
            AddToCurrentJobCommand.RaiseCanExecuteChanged();
            AddToolToJobCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Notify to the operation that a given content is available.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <param name="data">The data.</param>
        private void NotifyOperationContent(MachiningOperationViewModel operation, object data)
        {
            // This is called from worker tasks, so the content is set on the UI thread.
            GetDispatcherContext().Invoke(() =>
            {
                operation.Content = data;
                if (data is ExceptionMessageViewModel)
                {
                    operation.ResultMessage = "(" + Resource.Error + ")";
                }
            });
        }

        /// <summary>
        /// Returns a list of processed operations.
        /// </summary>
        /// <returns>A list of operations that have been processed (including spawned operations).</returns>
        private List<MachiningOperationViewModel> RetrieveProcessedOperations()
        {
            var operations = new List<MachiningOperationViewModel>();

            foreach (var op in Operations)
            {
                if (!operations.Contains(op))
                {
                    var spawn = op.SpawnedOperation;
                    if (spawn != null)
                    {
                        var opList = new List<MachiningOperationViewModel> { op };
                        while (spawn != null)
                        {
                            opList.Add(spawn);
                            spawn = spawn.SpawnedOperation;
                        }
                        // Reversing puts the deepest precondition first, so tools are added in the
                        // order they are used. Example: Operations A, B, A1 where A spawned A1
                        // gives A1, A, B. When the loop reaches A1 it is skipped because Contains
                        // finds it.
                        opList.Reverse();
                        operations.AddRange(opList);

                    }
                    else
                    {
                        operations.Add(op);
                    }

                }
            }
            return operations;
        }

        /// <summary>
        /// Determines whether this instance can add tools to current Job.
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <returns>
        ///   <c>true</c> if this instance can add tools to current part; otherwise, <c>false</c>.
        /// </returns>
        private bool CanAddToolToJob(object param)
        {
            // The commands are disabled while any operation still shows a WaitViewModel, and when
            // no operation has results, including when there are no operations.
            return Operations.All(op => !(op.Content is WaitViewModel)) && Operations.Any(op => op.ResultCount > 0);
        }

        private bool AskUserToSignInIfNeeded()
        {
            var activity = Get<IActivity>();
            // The guest check repeats after the sign-in prompt; a user who stays a guest cancels
            // the command.
            if (GetUser().IsGuest)
            {
                activity.UserAccountActions.SignIn();
                if (GetUser().IsGuest)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Called whenever the "Add to current job" command is executed.
        /// </summary>
        /// <param name="param">The parameter.</param>
        private void OnAddToCurrentJobCommand(object param)
        {
            //1b) Ask the user to sign in if they are not a member (user experience only)
            if (!AskUserToSignInIfNeeded())
            {
                return;
            }

            var activity = Get<IActivity>();
            activity.ApplicationActions.ShowWait();

            //2) Get current job and add to it
            var job = GetCurrentJob();

            // The default token never cancels.
            AddAsync(job, new CancellationToken())
                .LogExceptions(() => activity.ApplicationActions.HideWait());
        }

        /// <summary>
        /// Called whenever the "Add to new job" command is executed.
        /// </summary>
        /// <param name="param">The parameter.</param>
        private void OnAddToNewJobCommand(object param)
        {
            //1b) Ask the user to sign in if they are not a member (user experience only)
            if (!AskUserToSignInIfNeeded())
            {
                return;
            }

            var activity = Get<IActivity>();
            activity.ApplicationActions.ShowWait();

            //2) Create a new job and add to it
            var job = GetUser().AddJob(new JobInfo());
            // The new job is made current before the add so that later steps using GetCurrentJob
            // act on it.
            GetUser().CurrentJob = job;

            AddAsync(job, new CancellationToken()).LogExceptions(() => activity.ApplicationActions.HideWait());
        }

        /// <summary>
        /// Called whenever the "Add to other Job(s)" command is executed.
        /// </summary>
        /// <param name="param">The parameter.</param>
        private void OnAddToOtherJobsCommand(object param)
        {
            //1b) Ask the user to sign in if they are not a member (user experience only)
            if (!AskUserToSignInIfNeeded())
            {
                return;
            }

            //1) Show dialog window with list of Jobs and a New option
            var addJobWindowsDlgViewModel = new AddFeatureToJobViewModel(this, Get<IActivity>())
            {
                AddFeatureToJob = AddFeatureToJob
            };

            var popup = Get<IWindowPopupService>();
            popup?.ShowDialog(addJobWindowsDlgViewModel);
        }

        /// <summary>
        /// Adds toolassemblies to the given job.
        /// </summary>
        /// <param name="job">Library to which the tools are to be added.</param>
        private bool AddFeatureToJob(IJob job)
        {
            //1.5) If the Job is being edited, unLock the job before adding the features
            var currentJob = GetCurrentJob();
            // IsShared is compared to true, so null counts as not shared. The previous current job
            // is unlocked before switching.
            if (currentJob != null && currentJob.Info.IsShared == true)
            {
                GetProvider<IWorkgroupDataProvider>().UnLockJob(currentJob.Info.Id);
            }
            //2) Set the current Job to that one
            GetUser().CurrentJob = job;

            // AddToJobCore reaches the job through GetCurrentJob in the abort cleanup and in
            // machine linking, so the job must be made current first.
            AddToJobCore(job);

            return true;
        }

        /// <summary>
        /// Adds the tools to the Job.
        /// </summary>
        /// <param name="job">The job.</param>
        private void AddToJobCore(IJob job)
        {

            // A null job stops the add with an exception. For the asynchronous commands this
            // surfaces through the returned task.
            if (job == null)
            {
                throw new InvalidOperationException("Unable to create a job");
            }

            //Just add only the first operation, no precondition anyway
            var processedOperations = RetrieveProcessedOperations();

            #region Analytics
            string selectedRowIndex = null;
            // This expects at least one processed operation; the add commands are only enabled
            // when some operation has results. The analytics index is the rank selected in the
            // first processed operation, which after reordering is the deepest precondition of the
            // first chain. It stays null when that operation has no assemblies.
            var firstOp = processedOperations.FirstOrDefault();
            var pavm = firstOp.Content as PreAssembliesDataViewModel;
            if (pavm != null)
            {
                var selectedPavm = pavm.PreAssemblies.FirstOrDefault(p => p.IsSelected);
                if (selectedPavm != null)
                {
                    selectedRowIndex = selectedPavm.ItemIndex.ToString();
                }
            }

            AppAnalyticsSession.Instance.AnalyticsManager
                .TrackEvent(AnalyticsActivityName.AddSequenceToJobButton,
                    AnalyticsActivityName.MachiningSequencePage,
                    _featureSequence.Sequence.Info.SequenceName,
                    new Dictionary<AnalyticsActivityCustomDimension, string>
                    {
                        { AnalyticsActivityCustomDimension.Sef, selectedRowIndex }
                    });
            #endregion

            var assemblyIds = new List<long>();
            // Brand.None is used when no brand is selected; AddToolAssemblyToJob then adds no
            // brand.
            var defaultBrand = (ClientBranding.Instance.SelectedBrand != null ? ClientBranding.Instance.SelectedBrand.Brand : Brand.None);
            Dictionary<string, string> additionaParameters;
            // This runs before the current feature is deleted below, so assembly titles still use
            // that feature's name.
            var assemblyIdOperationIdMap = AddOperationsToJob(job, processedOperations, defaultBrand, assemblyIds, out additionaParameters);

            //2.5) If the selected assembly has open side port -> show the incomplete assembly dialog
            var invalidParams = new List<string>();
            // There is one provider call per assembly. Each id must be in job.JobAssemblies, since
            // First throws otherwise.
            foreach (var assemblyId in assemblyIds)
            {
                var hasOpenWorkpieceSidePorts = GetProvider<IToolsTreeDataProvider>().AssemblyHasOpenWorkpieceSidePorts(assemblyId);
                if (hasOpenWorkpieceSidePorts)
                {
                    var invalidToolAssembly = job.JobAssemblies.First(p => p.Info.Id == assemblyId);
                    var invalidParam = invalidToolAssembly.Info.Title;
                    invalidParams.Add(invalidParam);
                }
            }

            var abort = false;
            if (invalidParams.Any())
            {
                // The dialog is awaited inside the dispatcher call, so the add continues only
                // after it closes, and only when the user confirmed it.
                GetDispatcherContext().Invoke(false, () =>
                {
                    var incompleteAssemblyDlg = GetExportedService<IIncompleteAssemblyView>();
                    abort = incompleteAssemblyDlg.ShowDialog().Result != true;
                });
            }

            //4) If abort is true, remove the sefas from the Job and return
            if (abort)
            {
                foreach (var assemblyId in assemblyIds)
                {
                    var assembly = job.JobAssemblies.FirstOrDefault(p => p.Info.Id == assemblyId);
                    if (assembly != null)
                    {
                        GetCurrentJob().DeleteToolAssembly(assembly.Info);
                    }
                }

                var activity = Get<IActivity>();
                activity.ApplicationActions.HideWait();
                return;
            }

            //> Add the feature at the end of the last feature...
            var featureName = _sequenceInfo.Sequence.Feature.FeatureClass;
            var sequence = 0;
            // If the job is editing a feature, the new feature takes over its name and sequence
            // position, and the old one is deleted first. Example: replacing a feature at sequence
            // 3 adds the new one at 3. With no current feature, the feature class and 0 are used.
            if (job.CurrentFeature != null)
            {
                featureName = job.CurrentFeature.Info.FeatureName;
                sequence = job.CurrentFeature.Info.Sequence; //re-use the feature's sequence
                job.DeleteFeature(job.CurrentFeature, true);
            }

            if (additionaParameters != null && additionaParameters.Any())
            {
                foreach (var key in additionaParameters.Keys)
                {
                    // Dictionary.Add throws on a key already present; each key carries a newly
                    // created assembly id. These entries are stored with the feature through
                    // FeatureParameters.
                    _featureSequence.FeatureParameters.Add(key, additionaParameters[key]);
                }
            }

            var featureInfo = new JobFeatureInfoExt(
                    (int)_featureSequence.FeatureId,
                    (short)FeatureType.NonCuttingFeature,
                    (short)FeatureSubtype.Other,
                    (short)TagSource.Undefined,
                    (int)_sequenceInfo.Sequence.Info.ObjectId,
                    featureName,
                    GetUser().Preferences.BaseUnit,
                    _featureSequence.FeatureParameters,
                    sequence);

            var feature = job.AddFeature(featureInfo);

            // Keys and Values of one Dictionary enumerate in matching order, so the i-th assembly
            // id is linked to the i-th operation id.
            feature.LinkToolAssemblies(new List<long>(assemblyIdOperationIdMap.Keys), new List<long>(assemblyIdOperationIdMap.Values));

            LinkMachineInformationToAssemblies(assemblyIdOperationIdMap.Keys);

            job.StartEditingFeatures(true);
        }

        /// <summary>
        /// Returns the first selected pre assembly vm for Sefas.
        /// <para>(if it is not null, we should use it when adding the last added tool items to the other assemblies)</para>
        /// </summary>
        /// <param name="processedOperations">The processed operations.</param>
        /// <returns></returns>
        private PreAssemblyViewModel GetSefasToolAssemblyIfAvailable(List<MachiningOperationViewModel> processedOperations)
        {
            //Return the selected pavm if it is
            var sefasPavmVm = processedOperations.Select(p => p.Content)
                                          .OfType<PreAssembliesDataViewModel>()
                                          .FirstOrDefault(p => p != null && p.PreAssemblies.AnyOpt(r => r.IsSelected && r.ProductSubGroups.AnyOpt(s => s == ProductSubGroup.Sefas)));

            // This picks the first operation, in processed order, whose selected assembly is in
            // the Sefas subgroup. Null means the add runs in normal mode.
            if (sefasPavmVm == null)
            {
                return null;
            }

            return sefasPavmVm.PreAssemblies.FirstOrDefault(p => p.IsSelected);
        }

        private long AddToolAssemblyToJob(IJob job, string operationName, Brand defaultBrand)
        {
            //Create a new tool assembly in the current job
            var fName = job.CurrentFeature?.Info.FeatureName;
            // Example: feature "Hole 1" and operation "Drilling" give "Hole 1 - Drilling". Without
            // a current feature name the title is just the operation name.
            var assemblyTitle = fName.IsNullOrEmptyOrWhiteSpace() ? operationName : fName + " - " + operationName;

            // The new assembly becomes the job's current one. AddItemsToAssembly writes through
            // GetCurrentAssembly, so items land in the assembly created last. In Sefas mode only
            // one assembly is created, so every other selected item joins it.
            job.CurrentToolAssembly = job.AddToolAssembly(new ToolAssemblyInfoExtended(assemblyTitle));
            var brands = GetCurrentAssembly().Info.Brands;
            if (brands != null)
            {
                // The selected brand is added once and never as Brand.None. A null Brands list is
                // left alone.
                if (defaultBrand != Brand.None && !brands.Contains(defaultBrand))
                {
                    GetCurrentAssembly().Info.Brands.Add(defaultBrand); //Initialize the tool assembly with the brand type != none
                }
            }
            return GetCurrentAssembly().Info.Id;
        }

        /// <summary>
        /// Adds the tool items to the assembly.
        /// </summary>
        /// <param name="preAssembly">The selected pre assembly view model.</param>
        /// <param name="workpieceSideOveride">if set to <c>true</c> [workpiece side override].</param>
        private void AddItemsToAssembly(PreAssemblyViewModel preAssembly, bool workpieceSideOveride = false)
        {
            var resultItems = preAssembly.ResultToolItems.ToArray(); //Add the first item

            List<IRuleEvaluationResultMiscItem> miscItems = null;
            var rtoolAssembly = preAssembly.DataObject as IRuleEvaluationResultToolAssemblyExt;
            if (rtoolAssembly != null)
            {
                miscItems = rtoolAssembly.MiscItems;
            }

            // The first item goes on the tool side, or on the workpiece side when merging into a
            // Sefas assembly; all further items go on the workpiece side. Example: three items in
            // normal mode give Tool, Workpiece, Workpiece. An empty ResultToolItems throws here.
            var toolItemInfo = new ToolItemInfo(resultItems[0].DataObject.ObjectId, 0L,
                                                workpieceSideOveride ? AssemblyToolItemSide.Workpiece : AssemblyToolItemSide.Tool, string.Empty,
                                                resultItems[0].ToolName);

            GetCurrentAssembly().AddToolItemCore(toolItemInfo);

            //Add misc items to the assembly
            if (miscItems.AnyOpt())
            {
                //Warn a shim has been added
                GetDispatcherContext().BeginInvoke(false, () =>
                {
                    MessageHelper.ShowWarning(Resource.ShimAddedWarning, Resource.Information);
                });

                miscItems.ForEach(p =>
                {
                    var currentAssembly = GetCurrentAssembly();
                    // Brands[0] needs at least one brand on the assembly. First throws when a misc
                    // item lacks property 1732.
                    currentAssembly.AddMiscItem(new FreeFormToolItemInfo
                    {
                        MaterialNumber = p.ObjectPropertyValues.First(q => (int)q.PropertyId == 1732).StringValue,
                        Brand = currentAssembly.Info.Brands[0],
                        OtherBrandText = ""
                    });
                });
            }

            //Add the rest of the tool items to the assembly if there are more than one
            if (resultItems.Length <= 1)
            {
                return;
            }

            for (var ii = 1; ii < resultItems.Length; ii++)
            {
                toolItemInfo = new ToolItemInfo(resultItems[ii].DataObject.ObjectId, 0L,
                                                AssemblyToolItemSide.Workpiece, string.Empty,
                                                resultItems[ii].ToolName);

                GetCurrentAssembly().AddToolItemCore(toolItemInfo);
            }
        }

        /// <summary>
        /// Adds the processed operations to the job.
        /// </summary>
        /// <param name="job">The job.</param>
        /// <param name="processedOperations">The processed operations.</param>
        /// <param name="defaultBrand">The default brand.</param>
        /// <param name="assemblyIds">The list of assembly ids.</param>
        /// <param name="additionaParameters">List of additional parameters to add.</param>
        /// <returns>Dictionary Key = AssemblyId, Value = OperationId</returns>
        private Dictionary<long, long> AddOperationsToJob(IJob job, List<MachiningOperationViewModel> processedOperations, Brand defaultBrand, IList<long> assemblyIds, out Dictionary<string, string> additionaParameters)
        {
            additionaParameters = new Dictionary<string, string>();

            var assemblyIdOperationIdMap = new Dictionary<long, long>();

            //>if there is a Sefas tool, add only the one that is currently selected
            // the rest will be added to that assemblyId as tool items
            var sefasPavm = GetSefasToolAssemblyIfAvailable(processedOperations.ToList());

            // Zero stands for no Sefas assembly; it is only read when sefasPavm is set.
            var sefasAssemblyId = 0L;
            if (sefasPavm != null)
            {
                sefasAssemblyId = AddToolAssemblyToJob(job, sefasPavm.ToolName, defaultBrand);
                // The Sefas assembly is created first so every later selection can be merged into
                // its id.
                AddItemsToAssembly(sefasPavm);
            }

            foreach (var processed in processedOperations)
            {
                var preAssembliesDataVm = processed.Content as PreAssembliesDataViewModel;
                var selectedPreasmbly = preAssembliesDataVm?.PreAssemblies.FirstOrDefault(p => p.IsSelected);
                //We support only non-iterable data objects ...
                if (selectedPreasmbly != null)
                {
                    long assemblyId;
                    if (sefasPavm != null)
                    {
                        if (selectedPreasmbly != sefasPavm)
                        {
                            // The Sefas assembly's own items were added when it was created. Other
                            // selections are merged into it on the workpiece side.
                            AddItemsToAssembly(selectedPreasmbly, true);
                        }
                        assemblyId = sefasAssemblyId;
                    }
                    else
                    {
                        assemblyId = AddToolAssemblyToJob(job, processed.OperationName, defaultBrand);
                        AddItemsToAssembly(selectedPreasmbly);
                    }

                    // In Sefas mode only the operation owning the Sefas selection gets an entry,
                    // so the shared assembly id is added once. Otherwise each operation maps its
                    // own new assembly. assemblyIds and the map always hold the same ids.
                    if (sefasPavm == null || selectedPreasmbly == sefasPavm)
                    {
                        assemblyIdOperationIdMap.Add(assemblyId, processed.OperationData.Operation.ObjectId);
                        assemblyIds.Add(assemblyId);
                        // There are two parameters per assembly, keyed by name and id. Example:
                        // assembly 42 yields "ApplicationType_42" and
                        // "CuttingConditionForSpeed_42", with the values written as invariant
                        // integers.
                        additionaParameters.Add(string.Format("{0}_{1}", "ApplicationType", assemblyId),
                                            ((int)selectedPreasmbly.ApplicationType).ToString(CultureInfo.InvariantCulture));
                        additionaParameters.Add(string.Format("{0}_{1}", "CuttingConditionForSpeed", assemblyId),
                                            ((int)selectedPreasmbly.CuttingConditionForSpeed).ToString(CultureInfo.InvariantCulture));
                    }
                }
            }

            return assemblyIdOperationIdMap;
        }

        private void GetMenuItems()
        {
            // The list is rebuilt each time the menu command runs, so it reflects the current job
            // at that moment.
            _menuItems = new List<MenuItemViewModel>();

            var currentJob = GetCurrentJob();
            // The current-job entry appears only for an active job that is neither a TempJob nor a
            // MyToolJob; IsActive null counts as inactive. The new-job and other-jobs entries are
            // always offered.
            if (currentJob != null && !(currentJob is TempJob) && !(currentJob is MyToolJob))
            {
                if (currentJob.Info.IsActive == true)
                {
                    _menuItems.Add(new MenuItemViewModel
                    {
                        UniqueId = "CurrentJobId",
                        Name = Resource.CurrentJobCaption,
                        Image = StaticImageResource.Briefcase,
                        IsEnabled = true,
                        Visible = true,
                        SelectedCommand = AddToCurrentJobCommand
                    });
                }
            }

            _menuItems.Add(new MenuItemViewModel
            {
                UniqueId = "NewJobId",
                Name = Resource.NewJob,
                Image = StaticImageResource.BriefcaseAdd,
                IsEnabled = true,
                Visible = true,
                SelectedCommand = AddToNewJobCommand
            });

            _menuItems.Add(new MenuItemViewModel
            {
                UniqueId = "OtherJobsId",
                Name = Resource.OtherJobsCaption,
                Image = StaticImageResource.PlusIcon,
                IsEnabled = true,
                Visible = true,
                SelectedCommand = AddToOtherJobsCommand
            });
        }

        private void LinkMachineInformationToAssemblies(IEnumerable<long> assemblyIds)
        {
            // Machine data is linked only when both ids are positive. Efficiency stays at 0.75
            // unless the user's machines include MachineId.
            if (_featureSequence.MachineId > 0 && _featureSequence.MachineComponentId > 0)
            {
                //Use the efficiency from the machine or the default
                var efficiency = new decimal(.75);
                var machines = GetUser().GetMachines();
                if (machines != null && machines.Any())
                {
                    var machine = machines.FirstOrDefault(p => p.Id == _featureSequence.MachineId);
                    if (machine != null)
                    {
                        efficiency = machine.MachineInfo.Efficiency;
                    }
                }

                // This links through GetCurrentJob; every caller of AddToJobCore makes the target
                // job current first.
                GetCurrentJob().LinkMachineInfoToAssemblies(assemblyIds.ToList(), GetCurrentJob().Info.Id,
                                                            _featureSequence.MachineId,
                                                            _featureSequence.MachineComponentId,
                                                            (int)_featureSequence.FeatureId,
                                                            efficiency);
            }
        }

        /// <summary>
        /// Command to go back to the feature list.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void OnReturnToFeatureList(object parameter)
        {
            if (GetCurrentJob() == null)
            {
                return;
            }

            // Passing false ends feature editing, the counterpart of StartEditingFeatures(true)
            // after an add.
            GetCurrentJob().StartEditingFeatures(false);
        }

        /// <summary>
        /// Determines whether this instance [can return to feature list] the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can return to feature list] the specified parameter; otherwise, <c>false</c>.
        /// </returns>
        private bool CanReturnToFeatureList(object parameter)
        {
            return GetCurrentJob() != null && GetCurrentJob().CurrentFeature != null;
        }

        /// <summary>
        /// Called when [leave].
        /// </summary>
        public override void Leave()
        {
            base.Leave();
            if (_operationTokenMap != null)
            {
                // The entries are cleared without cancelling their sources, so evaluations already
                // started still finish and run their continuations.
                _operationTokenMap.Clear();
            }
        }

        /// <summary>
        /// Returns all the chained operations of the given Operation.
        /// </summary>
        /// <param name="operation">The Operation for which to get the Chained Operations.</param>
        private List<MachiningOperationViewModel> GetChainedOperations(MachiningOperationViewModel operation)
        {
            // The spawn chain is returned nearest first, excluding the operation itself: A
            // spawning B spawning C gives B, C.
            var ops = new List<MachiningOperationViewModel>();

            var spawn = operation.SpawnedOperation;
            if (spawn != null)
            {
                var opList = new List<MachiningOperationViewModel>();
                while (spawn != null)
                {
                    opList.Add(spawn);
                    spawn = spawn.SpawnedOperation;
                }
                ops.AddRange(opList);
            }

            return ops;
        }
        #endregion
    }
}
