/*
 * Shows the tool items produced by a ranking request and lets the user add one to the current tool
 * assembly. UpdateData runs FetchRankedItems, which reads the ranking source info from the
 * assembly's pointer and asks the features tree provider for ranked pre-assemblies. It then builds
 * the column captions, visibility flags and one row per pre-assembly, looks up customer part
 * numbers, and publishes the rows on the dispatcher. Selecting a row runs HandleSelection in the
 * background, which adds the item to the assembly and links the assembly to the ranking data.
 * ReturnToTiles and the Tile view type seek navigation back to the page the ranking started from.
 */
#region References

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Factories;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Interfaces;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.Machining;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Mcd;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.ApplicationData;
using MiviNor.Interface.ProductTree;
using Microsoft.Practices.ObjectBuilder2;

#endregion

namespace MiviNor.Client.Infrastructure.View_Models.Items
{
    public class ToolItemsByRankViewModel : ActivityViewModel, ISupportsDataUpdate, IRankingViewModel
    {
        /// <summary>
        /// Starts with a no-op handler, so raising it needs no null check.
        /// </summary>
        public RankedToolItemViewModelEventHandler
            RankedToolItemSelectedEvent = (a, b) => { };

        /// <summary>
        /// Rows built by CreateRankedToolItemsViewModels, in pre-assembly order; RankedToolItems
        /// receives a copy of this list.
        /// </summary>
        private readonly List<RankedToolItemViewModel> _rankedToolItems;
        /// <summary>
        /// Property key to column caption; the first caption seen for a key is kept.
        /// </summary>
        private readonly Dictionary<string, string> _propertyNames = new Dictionary<string, string>();

        /// <summary>
        /// Property key to whether any occurrence of that property is visible.
        /// </summary>
        private readonly Dictionary<string, bool>
            _visibilityProperties = new Dictionary<string, bool>();

        private ObservableCollection<RankedToolItemViewModel> _rankedToolItemsResult;
        private RankedToolItemViewModel _selectedRankedToolItem;
        /// <summary>
        /// Set by FetchRankedItems; HandleSelection searches its tool source infos for the selected
        /// item, so selection depends on a completed fetch.
        /// </summary>
        private IToolsSourceInfoAndGroupedFilters _toolsSourceInfoAndGroupedFilters;
        private FindView _viewType;
        private IRankedItemsSourceInfo _rankedItemsSourceInfo;
        /// <summary>
        /// Replaced with a new source on every selection.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private ICommand _returnToTilesCommand;
        public FindView ViewType
        {
            get { return _viewType; }
            // Choosing Tile also navigates back to the source page; other values only raise the
            // change.
            set
            {
                if (SetProperty(ref _viewType, value, () => ViewType))
                {
                    if (value == FindView.Tile)
                    {
                        ReturnToTiles(null);
                    }
                }
            }
        }

        public RankedToolItemViewModel SelectedItem
        {
            get { return _selectedRankedToolItem; }
            set
            {
                // HandleSelection runs only when the value actually changes and is not null, so
                // picking the same row again does not add it twice.
                if (SetProperty(ref _selectedRankedToolItem, value, () => SelectedItem))
                {
                    if (_selectedRankedToolItem != null)
                    {
                        HandleSelection(_selectedRankedToolItem);
                    }
                }
            }
        }

        public ICommand ReturnToTilesCommand
        {
            // Created on first access and reused afterwards.
            get { return _returnToTilesCommand ?? (_returnToTilesCommand = new SimpleCommand(ReturnToTiles)); }
        }

        public IToolsSourceInfoAndGroupedFilters ToolsSourceInfoAndGroupedFilters
        {
            get { return _toolsSourceInfoAndGroupedFilters; }
        }

        public ObservableCollection<RankedToolItemViewModel> RankedToolItems
        {
            get { return _rankedToolItemsResult; }
            set { SetProperty(ref _rankedToolItemsResult, value, () => RankedToolItems); }
        }

        public ClientBrandingItem ClientBrandingInfo { get; set; }

        public Dictionary<string, string> PropertyNames
        {
            get { return _propertyNames; }
        }

        public Dictionary<string, bool> VisibilityProperties
        {
            get { return _visibilityProperties; }
        }

        public bool SupportsOwnBusyIndicator
        {
            get { return false; }
        }

        public ToolItemsByRankViewModel(IApplicationContext context)
            : base(context)
        {
            _rankedToolItems = new List<RankedToolItemViewModel>();
            _viewType = FindView.List;
            // The ranking info comes from the current job's current tool assembly pointer; its
            // NameEnglish is passed to every ranked row.
            _rankedItemsSourceInfo =
                (IRankedItemsSourceInfo)
                ((IDataPointer)GetSession().Info.User.CurrentJob.CurrentToolAssembly).Pointer;
        }

        /// <summary>
        /// Returns true when the fetch produced no message (success, or nothing to rank); otherwise
        /// it returns false and messageViewModel holds the no-results or exception message.
        /// </summary>
        public bool UpdateData(out object messageViewModel, CancellationTokenSource cancellationTokenSource = null)
        {
            var activity = Get<IActivity>();
            // Brand switching is turned off while ranked results are shown.
            activity.ApplicationActions.CanSwitchBrand = false;
            messageViewModel = null;
            var messageViewModelResult = FetchRankedItems(cancellationTokenSource);
            if (messageViewModelResult != null)
            {
                messageViewModel = messageViewModelResult;
            }
            return messageViewModelResult == null;
        }

        public override void Enter(object obj)
        {
            WaitMessage = Resource.WaitMessageWhileRankingTheSelection;
            AppAnalyticsSession.Instance.AnalyticsManager.TrackPageView(
                AnalyticsActivityName.FindToolItemsByRank);
        }

        /// <summary>
        /// Seeks only when the assembly pointer is ranking info, going to the SourceInfo page the
        /// ranking was made from; otherwise it does nothing.
        /// </summary>
        private void ReturnToTiles(object obj)
        {
            var toolAssembly = GetCurrentAssembly();
            var pointer = toolAssembly.Pointer as IRankedItemsSourceInfo;
            if (pointer != null)
            {
                toolAssembly.CurrentNavigationHistory.SeekToPage(pointer.SourceInfo);
            }
        }

        /// <summary>
        /// Called once for insert properties and then once for cutter properties, so an insert
        /// caption wins when both share a key. Keys already in a dictionary are skipped.
        /// </summary>
        private void GenerateDisplayProperties(
            IEnumerable<KeyValuePair<string, IResultItemProperty>>
                properties)
        {
            var grouping = properties.GroupBy(p => p.Key);
            var keys = grouping.Select(group => group.Key).ToList();
            foreach (var key in keys)
            {
                var currentKey = key;
                if (!_propertyNames.ContainsKey(key))
                {
                    var firstProp = properties.First(p => p.Key == currentKey).Value;
                    // For example, Caption "Diameter" with UnitProperty "mm" gives "Diameter
                    // (mm)"; a blank unit gives just "Diameter".
                    var unit = !String.IsNullOrWhiteSpace(firstProp.UnitProperty)
                        ? $" ({firstProp.UnitProperty})"
                        : String.Empty;
                    var title = firstProp.Caption + unit;
                    _propertyNames.Add(currentKey, title);
                }
                if (!_visibilityProperties.ContainsKey(key))
                {
                    var props = properties.Where(p => p.Key == currentKey).Select(q => q.Value).ToList();
                    // The column is visible if at least one item marks the property visible, even
                    // when the others hide it.
                    _visibilityProperties.Add(key, props.Any(p => p.IsVisible));
                }
            }
        }

        /// <summary>
        /// Each pre-assembly must hold exactly two result items, and index 1 is taken as the
        /// insert. Any other count throws, and FetchRankedItems turns that into an exception
        /// message.
        /// </summary>
        private void CreateRankedToolItemsViewModels(List<PreAssemblyViewModel> preAssemblies)
        {
            foreach (var preAssembly in preAssemblies)
            {
                if (preAssembly.ResultToolItems.Count != 2)
                {
                    throw new InvalidOperationException("Assembly must have two items - One cutter and one Insert");
                }
                var resultItemViewModels = preAssembly.ResultToolItems;
                var insertResultItem = resultItemViewModels[1];
                // The row keeps the pre-assembly's ItemIndex, the 1-based rank assigned in
                // FetchRankedItems.
                var rankedToolItem = new RankedToolItemViewModel(insertResultItem.Parent,
                    insertResultItem.DataObject, null, preAssembly.ItemIndex, _rankedItemsSourceInfo.NameEnglish);
                _rankedToolItems.Add(rankedToolItem);
            }
            // Part numbers are looked up right here, on the same thread as the fetch, before the
            // rows are published.
            FetchCustomerPartNumberAsync();
        }

        private void HandleSelection(RankedToolItemViewModel selectedRankedToolItem)
        {
            // The token of this source is what ExecuteAsync receives for this selection.
            _cancellationTokenSource = new CancellationTokenSource();
            // The 1-based rank of the chosen row is sent as the tool selection sequence dimension.
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.RankingToolItemSelected,
                AnalyticsActivityName.FindToolItemsByRank,
                customDimensionsToValues:
                new Dictionary<AnalyticsActivityCustomDimension, string>
                {
                    {
                        AnalyticsActivityCustomDimension.ToolSelectionSequence,
                        selectedRankedToolItem.ItemIndex.ToString()
                    }
                });
            // Runs in the background with the AddingItemToAssembly wait message. It returns true
            // even when no matching source is found, in which case nothing is added.
            this.ExecuteAsync(_cancellationTokenSource.Token, () =>
             {
                 if (selectedRankedToolItem == null)
                 {
                     return false;
                 }
                 // Takes the first tool source info whose item list contains the selected
                 // ObjectId. If that source is not a tree leaf, the cast gives null and the
                 // selection is ignored.
                 var toolItemsLeafSourceInfo = _toolsSourceInfoAndGroupedFilters.ToolsSourceInfos.Where(toolSourceInfo =>
                     toolSourceInfo.ToolItemsList.FirstOrDefault(
                         t => t.ObjectId == selectedRankedToolItem.DataObject.ObjectId) !=
                     null).Select(toolSourceInfo => toolSourceInfo as ITreeItemsLeafSourceInfo).FirstOrDefault();
                 if (toolItemsLeafSourceInfo != null)
                 {
                     var toolItemInfo = new ToolItemInfo(selectedRankedToolItem.DataObject.ObjectId,
                         toolItemsLeafSourceInfo.NodeId, toolItemsLeafSourceInfo.ToolItemSide,
                         selectedRankedToolItem.ImageName,
                         toolItemsLeafSourceInfo.Name);
                     var toolAssembly = GetCurrentAssembly();
                     // Read before UpdateToolAssemblyItems, whose returned pointer is then passed
                     // to the link call together with this ranking info's values.
                     var rankedItemsSourceInfo = toolAssembly.Pointer as IRankedItemsSourceInfo;
                     var pointer = toolAssembly.UpdateToolAssemblyItems(toolItemInfo);
                     var client = Get<IToolSelectionClient>();
                     var settings = Get<IApplicationConfiguration>().CurrentSettings;
                     var machineParametersStr = new List<string>();
                     var machineParametersValuesStr = new List<string>();
                     // Keys and values are filled in the same pass, so the two comma-joined
                     // strings stay aligned by position.
                     if (rankedItemsSourceInfo.MachineParameters.AnyOpt())
                     {
                         rankedItemsSourceInfo.MachineParameters.ForEach(p =>
                         {
                             machineParametersStr.Add(p.Key);
                             machineParametersValuesStr.Add(p.Value);
                         });
                     }
                     // Records the ranking properties, machine parameters and the user's base unit
                     // against the assembly, so the ranking that chose the item is stored with it.
                     client.MiviNorClient.JobServiceClient.LinkToolAssemblyToRankingData(settings,
                         toolAssembly.Info.Id, pointer,
                         rankedItemsSourceInfo.RankingPropertiesValues, machineParametersStr.ToCsv(","),
                         machineParametersValuesStr.ToCsv(","), true,
                         GetUser().Preferences.BaseUnit);
                 }
                 return true;
             }, null, Resource.AddingItemToAssembly);
        }

        private void FetchCustomerPartNumberAsync()
        {
            // A set, so rows sharing the same insert ObjectId request it only once.
            var objectIds = new HashSet<long>();
            foreach (var rankedToolItemViewModel in _rankedToolItems)
            {
                //Since this is a insert - we are interested in it.
                objectIds.Add(rankedToolItemViewModel.DataObject.ObjectId);
            }
            GetCustomerPartNumbers(objectIds);
        }

        private void GetCustomerPartNumbers(IEnumerable<long> objectIds)
        {
            // Reuses the sequence if it is already a list; otherwise it is copied once so Any and
            // the later copy do not enumerate it twice.
            var objectIdList = (objectIds is IList<long>) ? (IList<long>)objectIds : objectIds.ToList();
            // With no ids, no service call is made.
            if (objectIdList.Any())
            {
                var inventoryService = InventoryService.Create(ApplicationObjectsProvider.Instance.Get<ISession>());
                // Part numbers are requested for the currently selected client brand only.
                var brandObjectIds = new Dictionary<Brand, List<long>>
                {
                    { ClientBranding.Instance.SelectedBrand.Brand, new List<long>(objectIdList.ToList()) }
                };
                var results = inventoryService.GetCustomerPartNumbers(brandObjectIds);
                // A null result becomes an empty map. The map is keyed by ObjectId, so duplicate
                // ObjectIds in the results would make ToDictionary throw.
                var customerPartNumberInfos = results != null
                    ? results.ToDictionary(p => p.ObjectId, p => p)
                    : new Dictionary<long, ICustomerPartNumberInfo>();
                if (customerPartNumberInfos.Any())
                {
                    foreach (var rankedToolItemViewModel in _rankedToolItems)
                    {
                        var objectId = rankedToolItemViewModel.DataObject.ObjectId;
                        // Rows without a returned part number keep their current
                        // CustomerPartNumber.
                        if (customerPartNumberInfos.ContainsKey(objectId))
                        {
                            rankedToolItemViewModel.CustomerPartNumber = customerPartNumberInfos[objectId].PartNumber;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null on success or when there is nothing to rank (no session, or the pointer is
        /// not ranking info). It returns a no-results message when the provider gives no
        /// pre-assemblies, and an exception message when anything throws.
        /// </summary>
        private object FetchRankedItems(CancellationTokenSource cancellationTokenSource)
        {
            try
            {
                var session = GetSession();
                if (session == null)
                {
                    return null;
                }
                var toolAssembly = GetCurrentAssembly();
                var rankedItemsSourceInfo = toolAssembly.Pointer as IRankedItemsSourceInfo;
                if (rankedItemsSourceInfo != null)
                {
                    // Kept for HandleSelection, which resolves the selected item's tree leaf from
                    // it.
                    _toolsSourceInfoAndGroupedFilters = rankedItemsSourceInfo.AllToolSourceInfo;
                    // ClientBrandingInfo is null when no configured brand matches the ranking
                    // brand.
                    ClientBrandingInfo = ClientBranding.Instance.Brands.FirstOrDefault(
                        p => p.Brand == rankedItemsSourceInfo.Brand);
                    var machineParametersStr = new List<string>();
                    var machineParametersValuesStr = new List<string>();
                    if (rankedItemsSourceInfo.MachineParameters.AnyOpt())
                    {
                        rankedItemsSourceInfo.MachineParameters.ForEach(p =>
                        {
                            machineParametersStr.Add(p.Key);
                            machineParametersValuesStr.Add(p.Value);
                        });
                    }
                    // Filters, node, insert ids, machine parameters and ranking property values
                    // all come from the stored ranking source info; the result is in the base unit
                    // of the user's preferences.
                    var ruleEvaluationResultInfo =
                        GetProvider<IFeaturesTreeDataProvider>()
                            .GetToolItemsByRank(
                                new GroupedFilters(rankedItemsSourceInfo.SourceInfo.FilterList, true, Units.Default),
                                GetUser().Preferences.BaseUnit, rankedItemsSourceInfo.SourceInfo.NodeId,
                                rankedItemsSourceInfo.SourceInfo.InsertObjectIds, rankedItemsSourceInfo.MachineParameters,
                                true, rankedItemsSourceInfo.RankingPropertiesValues);
                    if (ruleEvaluationResultInfo.PreToolAssemblies != null &&
                        ruleEvaluationResultInfo.PreToolAssemblies.Any())
                    {
                        // Ranks start at 1, so the first pre-assembly returned gets ItemIndex 1,
                        // the next 2, and so on.
                        var counter = 1;
                        var preAssemblies = new List<PreAssemblyViewModel>();
                        foreach (var preToolAssemblyInfo in ruleEvaluationResultInfo.PreToolAssemblies)
                        {
                            preAssemblies.Add(new PreAssemblyViewModel(preToolAssemblyInfo, null, counter));
                            counter++;
                        }
                        // Insert properties come from each pre-assembly's result items, and cutter
                        // properties from the pre-assembly itself.
                        var insertPropertiesList =
                            preAssemblies.SelectMany(p => p.ResultToolItems).SelectMany(q => q.Properties).ToList();
                        var cutterPropertiesList = preAssemblies.SelectMany(p => p.Properties).ToList();
                        GenerateDisplayProperties(insertPropertiesList);
                        GenerateDisplayProperties(cutterPropertiesList);
                        CreateRankedToolItemsViewModels(preAssemblies);
                        var dispatcherContext = Get<IDispatcherContext>();
                        // The collection is replaced on the dispatcher, and only when a token
                        // source was supplied and has not been cancelled; otherwise the built rows
                        // are not shown.
                        dispatcherContext?.Invoke(() =>
                        {
                            if (cancellationTokenSource != null)
                            {
                                if (!cancellationTokenSource.IsCancellationRequested)
                                {
                                    RankedToolItems = new ObservableCollection<RankedToolItemViewModel>(
                                        _rankedToolItems);
                                }
                            }
                        });
                    }
                    else
                    {
                        return DataToViewModelFactory.CreateNoResultsNotificationMessageViewModel();
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                // The exception is recorded and becomes a message view model, so UpdateData
                // returns false instead of throwing.
                ExceptionsCollector.Add(ex);
                return new ExceptionMessageViewModel();
            }
        }
    }
}
