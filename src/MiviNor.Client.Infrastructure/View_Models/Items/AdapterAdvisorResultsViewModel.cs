/*
 * Shows adapter advisor results for the current tool assembly and lets the user add a chosen
 * result to that assembly. UpdateData turns off brand switching and asks the features tree
 * provider for results based on the assembly's pointer. Each returned pre-assembly is wrapped in a
 * numbered view model, and the list is published on the dispatcher thread. When nothing comes back
 * or the call fails, a no-results message is returned instead. The add command works on the
 * selected pre-assembly: it copies its tool item IDs into the current assembly in a background
 * task and then refreshes the assembly tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.Machining;
using MiviNor.Client.Infrastructure.View_Models.Message;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.ApplicationData;
using Enum = MiviNor.Enumerations.Enum;
using Factory = MiviNor.Client.Infrastructure.Factories.DataToViewModelFactory;

namespace MiviNor.Client.Infrastructure.View_Models.Items
{
    public class AdapterAdvisorResultsViewModel : ActivityViewModel, ISupportsDataUpdate
    {
        #region private members

        /// <summary>
        /// Backing field for AddToToolAssemblyCommand, which creates the command on first access
        /// and reuses it afterwards.
        /// </summary>
        private SimpleCommand _addToNewJobCommand;

        private PreAssembliesDataViewModel _assembliesDataViewModel;

        /// <summary>
        /// A new source is created each time the add command runs, and its token is passed to
        /// ExecuteAsync.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        #endregion private members

        #region public API

        public bool SupportsOwnBusyIndicator => false;

        #endregion public API

        #region data

        /// <summary>
        /// SetProperty raises the change notification. ConvertResultsToViewModel assigns this on
        /// the dispatcher thread, and the add command's can-execute check reads its selection.
        /// </summary>
        public PreAssembliesDataViewModel AssembliesDataViewModel
        {
            get => _assembliesDataViewModel;
            set => SetProperty(ref _assembliesDataViewModel, value, () => AssembliesDataViewModel);
        }

        #endregion data

        #region Commands

        /// <summary>
        ///     Command to add item to Tool Assembly
        /// </summary>
        public SimpleCommand AddToToolAssemblyCommand => _addToNewJobCommand ??
                                                         (_addToNewJobCommand =
                                                             new SimpleCommand(OnAddToToolAssembly,
                                                                 CanAddToToolAssembly));

        #endregion Commands

        #region ctor

        public AdapterAdvisorResultsViewModel(IApplicationContext context) : base(context)
        {
        }

        #endregion ctor

        #region Implementation of ISupportsDataUpdate

        /// <summary>
        /// Returns true when there is nothing to report, and false with messageViewModel set to the
        /// no-results message. A missing session also returns true, with no results loaded.
        /// </summary>
        public bool UpdateData(out object messageViewModel, CancellationTokenSource cancellationTokenSource = null)
        {
            var activity = Get<IActivity>();
            // Brand switching is disabled before fetching, and nothing in this method turns it
            // back on.
            activity.ApplicationActions.CanSwitchBrand = false;
            messageViewModel = null;
            var result = FetchRankedItems(cancellationTokenSource);
            if (result != null)
            {
                messageViewModel = result;
            }

            return result == null;
        }

        #endregion Implementation of ISupportsDataUpdate

        /// <summary>
        /// The add command is enabled only after results are loaded and a pre-assembly is selected
        /// in them.
        /// </summary>
        private bool CanAddToToolAssembly(object obj)
        {
            return _assembliesDataViewModel?.SelectedPreAssembly != null;
        }

        /// <summary>
        /// Does nothing when there is no current assembly, so no token source is created and no
        /// task is started.
        /// </summary>
        private void OnAddToToolAssembly(object obj)
        {
            var toolAssembly = GetCurrentAssembly();
            if (toolAssembly == null)
            {
                return;
            }

            _cancellationTokenSource = new CancellationTokenSource();

            ExecuteAsync(_cancellationTokenSource.Token, () =>
            {
                var toolItems =
                    _assembliesDataViewModel.SelectedPreAssembly.ResultToolItems.Select(p => p.DataObject.ObjectId)
                        .ToList();

                // The list is reversed so that the last result item is added first. For example,
                // IDs [A, B, C] are added as C, B, A, each through AddToolItemCore(item, true).
                toolItems.Reverse();
                toolItems.ForEach(p =>
                {
                    var item = new ToolItemInfo(p);
                    toolAssembly.AddToolItemCore(item, true);
                });

                return true;
            }, (tok, result) =>
            {
                // The completion callback queues the work on the dispatcher with BeginInvoke and
                // does not wait for it. The tree is reloaded before editing starts.
                var context = GetDispatcherContext();
                context.BeginInvoke(() => { toolAssembly.ReloadAssemblyToolTree(); toolAssembly.StartEditingAssembly(); });
            }, Common.ClientLocalizableResources.Resource.AddingItemToAssembly);
        }

        #region private methods

        /// <summary>
        /// Returns null without querying anything when there is no session; otherwise it delegates
        /// with the current assembly.
        /// </summary>
        private object FetchRankedItems(CancellationTokenSource cancellationTokenSource)
        {
            var session = GetSession();
            if (session == null)
            {
                return null;
            }

            var currentAssembly = GetCurrentAssembly();
            return FetchAdapterAdvisorResult(cancellationTokenSource, currentAssembly);
        }

        /// <summary>
        ///     Fetches the ranked items list
        /// </summary>
        /// <param name="cancellationTokenSource"></param>
        /// <param name="assembly"></param>
        /// <returns>null if there is no issue in the fetching, or view model of the message</returns>
        private object FetchAdapterAdvisorResult(CancellationTokenSource cancellationTokenSource,
            IToolAssembly assembly)
        {
            try
            {
                // Only an assembly whose Pointer is an adapter advisor ranked items source is
                // queried. Any other pointer returns null, so no results are loaded and no message
                // is shown.
                var dataSource = assembly.Pointer as IAdapterAdvisorRankedItemsSourceInfo;
                if (dataSource != null)
                {
                    // The request uses the user's base unit, the source tool item's object ID, an
                    // empty list, null, the source's feature and ranking property values, and the
                    // currently selected brand.
                    var evaluateResult = GetProvider<IFeaturesTreeDataProvider>()
                        .GetAdapterAdvisorResults(GetUser().Preferences.BaseUnit,
                            dataSource.MsToolItem.Info.ObjectId, new List<long>(), null,
                            dataSource.FeaturePropertiesValues,
                            dataSource.RankingPropertiesValues,
                            ClientBranding.Instance.SelectedBrand.Brand);

                    // A null or empty PreToolAssemblies list produces the no-results message
                    // instead of view models.
                    if (evaluateResult.PreToolAssemblies != null && evaluateResult.PreToolAssemblies.Any())
                    {
                        ConvertResultsToViewModel(cancellationTokenSource, evaluateResult, dataSource);
                    }
                    else
                    {
                        return Factory.CreateNoResultsNotificationMessageViewModel();
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                // Any exception, including one raised when the assembly is null, is recorded and
                // reported to the caller as no results.
                ExceptionsCollector.Add(ex);
                return Factory.CreateNoResultsNotificationMessageViewModel();
            }
        }

        private void ConvertResultsToViewModel(CancellationTokenSource cancellationTokenSource,
            IStandardRuleEvaluationResultInfo resultInfo, IToolsSourceInfo sourceInfo)
        {
            // Indices start at 1, so three returned pre-assemblies get indices 1, 2 and 3 in the
            // order the result lists them.
            var assemblyIndex = 1;
            var assemblies = new List<PreAssemblyViewModel>();
            foreach (var resultAssembly in resultInfo.PreToolAssemblies)
            {
                assemblies.Add(new PreAssemblyViewModel(resultAssembly, null, assemblyIndex));
                assemblyIndex++;
            }

            var dispatcherContext = Get<IDispatcherContext>();
            // The property is set on the dispatcher thread. Nothing is assigned if there is no
            // dispatcher or if cancellation was requested. When no token source was passed, the
            // results are always assigned.
            dispatcherContext?.Invoke(() =>
            {
                if (cancellationTokenSource?.IsCancellationRequested != true)
                {
                    AssembliesDataViewModel = new PreAssembliesDataViewModel(assemblies);
                }
            });
        }
        #endregion private methods
    }
}
