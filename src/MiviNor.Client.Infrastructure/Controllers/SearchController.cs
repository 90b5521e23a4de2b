/*
 * Coordinates the client's search flows: catalog, tool advisor, quick search, industry solution
 * and custom tool. Each Start method records the flow in _currentSearchType and sets the branding
 * refresh flag. Unless an unsaved assembly blocks leaving, it gets a temporary tool assembly on
 * the current job and starts that flow on it. When the assembly's or the industry solution
 * handle's navigation pointer changes, a notification updates the breadcrumb, and
 * UpdateMainActivityArea picks the view to show from the pointer's runtime type and raises
 * ActiveViewModelChanged. Sub-controllers forward their own view changes through this controller's
 * events. A brand change restarts the last flow while a search list is showing.
 */
#region

using System;
using ToolItem = MiviNor.Data.ToolItem;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.IndustrySolution;
using MiviNor.Client.Infrastructure.View_Models.Items;
using MiviNor.Client.Infrastructure.View_Models.Machine;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Services.Proxy;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Data;
using MiviNor.Data.NcMachine;
using MiviNor.Data.ProductTree;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Mcd;
using MiviNor.Enumerations.Pub;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.ApplicationData;
using MiviNor.Interface.IndustrySolution;
using MiviNor.Interface.NcMachine;
using MiviNor.Interface.Provider;

using MiviNor.Interface.ProductTree;
using ResourceId = System.Int32;
using TimeStamp = System.Nullable<System.DateTime>;
using DataPackageId = System.Nullable<long>;

#endregion

namespace MiviNor.Client.Infrastructure.Controllers
{
    #region SearchController

    /// <summary>
    /// The MEF Export attribute makes this controller available for composition under its own type.
    /// </summary>
    [Export]
    public class SearchController : ControllerBase, IUiState, ISearchActions, IUISerializer,
        IAssemblyNotification, IDataChangeNotification, IIndustrySolutionNotification
    {
        #region Fields
        
        /// <summary>
        /// Records the flow most recently started, so OnBrandUpdated can restart the same one.
        /// ToolAdvisor has the same value as AdvisorSearch, so any code that tests AdvisorSearch
        /// also matches ToolAdvisor.
        /// </summary>
        public enum SearchType
        {
            None,
            CatalogSearch,
            AdvisorSearch,
            QuickSearch,
            IndustrySolutionSearch,
            CustomToolSearch,
            FixtureAndWorkholding,
            ToolAdvisor = AdvisorSearch
        }

        /// <summary>
        /// Taken from the context in the constructor, which registers this controller as its
        /// SearchActions and the assembly controller as its AssemblyActions. The Start paths query
        /// AssemblyActions before leaving the current page.
        /// </summary>
        private readonly IActivity _activity;
        private IApplicationConfiguration _applicationConfiguration;
        /// <summary>
        /// Stored by ShowSearchActivitiesView and passed to the sub-controllers created later.
        /// Initialize passes its own argument only to the filter view model.
        /// </summary>
        private Action<Exception> _exceptionHandler;
        private FilterSelectionViewModel _filterSelectionViewModel;
        /// <summary>
        /// Set only at the end of Initialize. The pointer-change handlers check it and run
        /// initialization first when it is still false.
        /// </summary>
        private bool _isInitialized;
        private ProductSearchController _productSearchController;
        /// <summary>
        /// A non-null value is what Initialize treats as "already initialized". The same instance
        /// is shown again for every tree-node and replacement-item pointer.
        /// </summary>
        public ToolItemNodeViewModel _toolItemNodeViewModel;
        public ToolAdvisorSearchController _toolAdvisorSearchController;
        private IndustrySolutionSearchController _industrySolutionSearchController;
        private readonly ToolAssemblyController _toolAssemblyController;
        private QuickSearchController _quickSearchController;
        private readonly CompositionContainer _compositionContainer;
        private IWorkpieceMaterialService _materialService;

        private IApplicationContext _context;

        /// <summary>
        /// Starts as CatalogSearch and is overwritten by each public Start method.
        /// FixtureAndWorkholding and None are never assigned here.
        /// </summary>
        public SearchType _currentSearchType = SearchType.CatalogSearch;

        /// <summary>
        /// Created on the first ranking-properties pointer and then reused, with fresh Initialize
        /// data each time, until ResetRankingPropertiesViewModel clears it.
        /// </summary>
        private RankingPropertiesViewModel _rankingPropertiesViewModel;
        public AdapterAdvisorViewModel _adapterAdvisorViewModel;

        /// <summary>
        /// Replaced with a new instance each time a leaf pointer is shown.
        /// SelectProductInArtworkView only uses it while it is the active view model.
        /// </summary>
        private ToolItemArtworkPageViewModel _toolItemArtworkPageViewModel;

        /// <summary>
        /// Replaced on every industry solution start. Its PropertyChanged handler is removed from
        /// the old handle before the new one is created.
        /// </summary>
        private IIndustrySolutionHandle _industrySolutionHandle;

        #endregion

        #region Private functions

        /// <summary>
        /// Convenient method to set the flag "UpdateActiveViewModel" in ClientBranding.Instance to true.
        /// This method should be called everytime a new brand is selected to enable the brand resources (i.e. css, header image etc) to be updated to that of the new brand.
        /// When navigating to different screens without selecting a new brand, the flag should be false.
        /// </summary>
        public void ResetUpdateActiveViewModelFlag_()
        {
            // Sets the same flag as the private ResetUpdateActiveViewModelFlag, which the Start
            // methods call. Nothing is set when ClientBranding.Instance is null.
            if (ClientBranding.Instance != null)
                ClientBranding.Instance.UpdateActiveViewModel = true;
        }

        /// <summary>
        /// False only while the current job is a TempJob. A null current job yields true, because a
        /// null value never matches an "is" test. CanCloseCurrentJob returns the same value.
        /// </summary>
        public bool CanReturnToJob {get {return !(_context.GetCurrentJob() is TempJob);}}

        public bool CanCloseCurrentJob { get { return CanReturnToJob; } }

        public bool CanUseFilters { get { return true; } }

        #endregion

        #region Constructors

        /// <summary>
        /// The tool assembly controller is created here, not lazily like the search
        /// sub-controllers. It is published as AssemblyActions, which every Start path queries
        /// before it does anything else.
        /// </summary>
        public SearchController(IApplicationContext context, CompositionContainer container)
        {
            _compositionContainer = container;
            _context = context;
            
            // The activity must be fetched before the two assignments below, because both write to
            // it.
            _activity = _context.GetControllerActivity();
            _activity.SearchActions = this;

            // assemblies
            _toolAssemblyController = new ToolAssemblyController(context, new FeedsAndSpeedsController(_compositionContainer));
            // Re-raises the assembly controller's view and side-panel changes as this controller's
            // own, so the host listens in one place.
            _toolAssemblyController.ActiveViewModelChanged += NotifyActiveViewModelChanged;
            _toolAssemblyController.ActiveSidePanelChanged += NotifyActiveSidePanelChanged;

            _activity.AssemblyActions = _toolAssemblyController;
        }

        #endregion

        #region Public Properties

        #region Delegates

        public Action<Exception> ExceptionHandler { get; set; }
        /// <summary>
        /// Both host delegates are optional and are invoked only when set.
        /// SetNavigationVisibility(true) is called whenever a search assembly or an industry
        /// solution search is prepared.
        /// </summary>
        public Action<bool> SetNavigationVisibility { get; set; }
        /// <summary>
        /// GetAssemblyForSearch calls this with true right after clearing the user's current job,
        /// so that a job exists before a temporary assembly is added to it.
        /// </summary>
        public Action<bool> CreateTempAndMakeCurrentJobIfNoJob { get; set; }

        #endregion

        #endregion

        #region IUiState Members

        /// <summary>
        /// Serializes the current filter selection. Returns null until Initialize has created the
        /// filter view model.
        /// </summary>
        public XElement GetXml()
        {
            if (_filterSelectionViewModel!=null)
                return _filterSelectionViewModel.GetXml();
            return null;            
        }

        #endregion

        #region ISearchActions Members

        /// <summary>
        /// The handler is stored before Initialize runs, so the sub-controllers created there
        /// receive it. A repeated call only replaces the stored handler, because Initialize returns
        /// early once initialized.
        /// </summary>
        public void ShowSearchActivitiesView(Action<Exception> exceptionHandler)
        {
            _exceptionHandler = exceptionHandler;
            Initialize(_exceptionHandler);
        }

        /// <summary>
        /// Reset search screen to un-filtered state.
        /// </summary>
        public void Reset()
        {
            // Does nothing before Initialize has created both view models. Filters are cleared
            // with a null argument.
            if (_toolItemNodeViewModel != null && _filterSelectionViewModel != null)
            {
                _filterSelectionViewModel.ClearFilters(null);
            }
        }

        public void ToggleView()
        {
        }

        public void NavigatingAwayFromView(object data)
        {
        }

        #endregion

        #region Initialize

        /// <summary>
        /// Runs once per controller. Configuration, the filter view model, the node view model and
        /// the material service are set up before the sub-controllers, because the sub-controllers
        /// take them as constructor arguments.
        /// </summary>
        public override void Initialize(Action<Exception> exceptionHandler)
        {
            Logger.LastMethodCalled();

            if (_toolItemNodeViewModel != null)
            {
                // Already initialized.  Since we don't cache off the controller, we
                // can't have multiple controllers across multiple activities.
                return;
            }

            _applicationConfiguration = _context.GetApplicationConfiguration();

            _filterSelectionViewModel = new FilterSelectionViewModel(_context, exceptionHandler);
            _filterSelectionViewModel.IsSelected = true;

            _toolItemNodeViewModel = new ToolItemNodeViewModel(_context);

            // Must be fetched before InitializeToolAdvisorController, which passes it to the tool
            // advisor controller's constructor.
            _materialService = _context.Get<IWorkpieceMaterialService>();

            InitializeProductSearchController();
            InitializeToolAdvisorController();
            InitializeQuickSearchController();

            // Assignment, not +=, so this replaces any BrandUpdated handler set earlier on the
            // shared branding instance.
            ClientBranding.Instance.BrandUpdated = OnBrandUpdated;

            _isInitialized = true;
        }

        #region Tool Advisor

        /// <summary>
        /// Creates the tool advisor controller only once. The configuration is reloaded only if it
        /// is still null, for example when this runs outside Initialize.
        /// </summary>
        private void InitializeToolAdvisorController()
        {
            if (_toolAdvisorSearchController == null)
            {
                if (_applicationConfiguration == null)
                {
                    _applicationConfiguration = _context.GetApplicationConfiguration();
                }
                _toolAdvisorSearchController = new ToolAdvisorSearchController(_context, _materialService);
                _toolAdvisorSearchController.ActiveViewModelChanged += NotifyActiveViewModelChanged;

                _toolAdvisorSearchController.Initialize(_exceptionHandler);
            }

        }


        #endregion

        #endregion

        #region Start & DisplayToolItemModelView

        /// <summary>
        /// Convenient method to set the flag "UpdateActiveViewModel" in ClientBranding.Instance to true.
        /// This method should be called everytime a new brand is selected to enable the brand resources (i.e. css, header image etc) to be updated to that of the new brand.
        /// When navigating to different screens without selecting a new brand, the flag should be false.
        /// </summary>
        private void ResetUpdateActiveViewModelFlag()
        {
            if (ClientBranding.Instance != null)
                ClientBranding.Instance.UpdateActiveViewModel = true;
        }

        /// <summary>
        /// The catalog flow: it always records CatalogSearch, even when called from OnBrandUpdated
        /// for another search type.
        /// </summary>
        public void Start()
        {
            _currentSearchType = SearchType.CatalogSearch;
            ResetUpdateActiveViewModelFlag();
            StartSearch();
        }

        /// <summary>
        /// If the selected brand lacks tool advisor access, the first brand that has it is selected
        /// instead. For example, with brands [A without access, B with access], B becomes selected.
        /// If no brand has access, the method returns after setting the branding flag but before
        /// changing _currentSearchType.
        /// </summary>
        public void StartToolAdvisor(IFeature feature = null)
        {
            ResetUpdateActiveViewModelFlag();

			if (ClientBranding.Instance.SelectedBrand != null && !ClientBranding.Instance.SelectedBrand.CanAccessToolAdvisor)
			{
				// for Foreign Language brand with no Tool Advisor support we switch to the default English brand that should support it
				if ((ClientBranding.Instance.Brands.Any(p => p.CanAccessToolAdvisor)))
				{
					ClientBranding.Instance.SelectedBrand = ClientBranding.Instance.Brands.First(p => p.CanAccessToolAdvisor);
				}
				else
				{
					return;
				}

			}

            _currentSearchType = SearchType.AdvisorSearch;
            StartToolAdvisorSearch(feature);
        }



        /// <summary>
        /// The quick search event is tracked before the pending-assembly check in
        /// StartQuickSearchByText, so it is recorded even when the search does not proceed.
        /// </summary>
        public void StartQuickSearch()
        {
            _currentSearchType = SearchType.QuickSearch;
            ResetUpdateActiveViewModelFlag();
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.PerformQuickSearch, AnalyticsActivityName.Search);
            StartQuickSearchByText();            
        }


        public void StartIndustrySolution()
        {
            _currentSearchType = SearchType.IndustrySolutionSearch;
            ResetUpdateActiveViewModelFlag();
            StartIndustrySolutionSearch();
        }

        public void StartCustomTool()
        {
            _currentSearchType = SearchType.CustomToolSearch;
            ResetUpdateActiveViewModelFlag();
            StartCustomToolSearch();
        }

        /// <summary>
        /// Returns false unless the artwork page created by UpdateMainActivityArea is the active
        /// view model. Popup artwork pages from DisplayArtworkDetailsWindow are never targeted.
        /// </summary>
        public bool SelectProductInArtworkView(long productObjectId)
        {
            if (_toolItemArtworkPageViewModel != null && Equals(PresentationController.ActiveViewModel, _toolItemArtworkPageViewModel))
            {
                return _toolItemArtworkPageViewModel.SelectProductInArtworkView(productObjectId);
            }
            return false;
        }

        public FilterSelectionViewModel GetFilterSelectionViewModel()
        {
            // Before Initialize, returns a new filter view model with no exception handler. That
            // instance is not stored, so each such call gets a different one.
            return _filterSelectionViewModel ?? new FilterSelectionViewModel(_context, null);
        }

        #region Industry Solution
        
        /// <summary>
        /// Order matters: the pending-assembly check can abandon the start before anything changes.
        /// The user's current job is then cleared, stale navigation history is removed, and the old
        /// handle is detached before the new one is created.
        /// </summary>
        private void StartIndustrySolutionSearch()
        {


            if (_activity.AssemblyActions.IsAssemblyPendingToAddToJob &&
                                          !_activity.AssemblyActions.CanUserLeaveAsssemblyPageWithoutAddingAssemblyToJob())
            {
                return;
            }

            //track the industry solution search.
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.IndustrySolution, AnalyticsActivityName.Search);

            InitializeIndustrySolutionSearchController();

            _context.GetUser().MakeCurrentJobNull();

            _industrySolutionSearchController.ClearLastNavigationHistory();

            _activity.UiState = this;
            var job = _context.GetCurrentJob();
            // Clears any tool assembly still attached to whatever job the context now reports, so
            // the industry solution view does not show it.
            if (job != null && job.CurrentToolAssembly != null)
            {
                job.CurrentToolAssembly = null;
            }

            if (SetNavigationVisibility != null)
            {
                SetNavigationVisibility(true);
            }

            if (_industrySolutionHandle != null)
            {
                // Detaches this controller from the previous handle, so pointer changes on that
                // handle no longer reach IndustrySolutionHandlePointerChangedNotification.
                _industrySolutionHandle.PropertyChanged -= IndustrySolutionHandlePropertyChanged;
                _industrySolutionHandle = null;
            }

            _industrySolutionHandle = new IndustrySolutionHandle(_context, ClientBranding.Instance.SelectedBrand.Brand);
            _industrySolutionHandle.PropertyChanged += IndustrySolutionHandlePropertyChanged;
            // The handler is attached before the search starts, so the handle's first pointer
            // change is received.
            _industrySolutionHandle.StartIndustrySolutionSearch();
        }

        // Start building a custom tool
        private void StartCustomToolSearch()
        {
            // If custom tool search is invoked from the "Create your own tool" link in the mini assembly card, 
            // for a custom branded portal the selected brand will be null. For such a case we need to 
            // select the first brand from the list of brands.
            if (ClientBranding.Instance.SelectedBrand == null)
                ClientBranding.Instance.SelectedBrand = ClientBranding.Instance.Brands.FirstOrDefault();

            // Tracked before the brand and pending-assembly checks, so the event is recorded even
            // if the start is abandoned.
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.StartCustomToolSearch, AnalyticsActivityName.Search);

            if (ClientBranding.Instance.SelectedBrand == null)
                throw new InvalidOperationException("No brand selected for search");

            if (_activity.AssemblyActions.IsAssemblyPendingToAddToJob &&
                !_activity.AssemblyActions.CanUserLeaveAsssemblyPageWithoutAddingAssemblyToJob())
                return;

            // Initialize
            var startBuildingNewAssembly = InitializeCustomToolSearch();
            // Null when there is no session or user. In that case the node view model and the
            // product search controller are left untouched.
            if (startBuildingNewAssembly == null)
                return;

            // In case the user has performed any regular tool search prior to this, 
            // the controllers will have a navigation history which must be removed to avoid 
            // the view from navigating to regular tool search results
            if (_toolItemNodeViewModel != null)
                _toolItemNodeViewModel.ClearLastNavigationHistory();

            // Initialize the product search view for search
            InitializeProductSearchController();
        }
        
        /// <summary>
        /// Makes sure the controller is initialized, then passes on only pointer property changes.
        /// Other property names are ignored.
        /// </summary>
        private void IndustrySolutionHandlePropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (!_isInitialized)
            {
                ShowSearchActivitiesView(_exceptionHandler);
            }

            var handle = sender as IIndustrySolutionHandle;
            if (handle != null)
            {
                if (e.PropertyName == NavigationPointer.PointerPropertyName)
                {
                    IndustrySolutionHandlePointerChangedNotification(handle);
                }
            }
        }
        #endregion

        /// <summary>
        /// Handle Assembly pointer change notifications.
        /// 
        /// Based on the pointer type, change the UI
        /// 
        /// </summary>
        /// <param name="assembly"></param>
        public void AssemblyPointerChangedNotification(IToolAssembly assembly)
        {
            // Runs initialization on demand, because this notification can arrive before the
            // search view was shown. A null assembly is ignored, but only after initialization.
            if (!_isInitialized)
            {
                ShowSearchActivitiesView(_exceptionHandler);
            }

            if (assembly == null)
                return;

            // Creates the 3D visualization lazily, once per assembly, using the configured
            // triangulation coefficient. It is skipped while the configuration is still null.
            if (assembly.ToolAssemblyVisualization == null && (_applicationConfiguration != null))
            {
                assembly.ToolAssemblyVisualization =
                    new global::MiviNor.Data.ModelViewer.ToolAssemblyVisualization(
                        _applicationConfiguration.ViewerTriangulationCoeff);
            }

            // The breadcrumb is updated before the main area and the side panel, so the views
            // built next see the current navigation history.
            _activity.ControllerView.UpdateNavigation(assembly.CurrentNavigationHistory);

            UpdateMainActivityArea(assembly);
            UpdateSidePanel(assembly);
        }

        /// <summary>
        /// A null handle is ignored. After the main area is updated, the side panel is cleared with
        /// null, because industry solution views have no side panel.
        /// </summary>
        public void IndustrySolutionHandlePointerChangedNotification(IIndustrySolutionHandle industrySolutionHandle)
        {
            if (industrySolutionHandle == null)
                return;

            _activity.ControllerView.UpdateNavigation(industrySolutionHandle.CurrentNavigationHistory);

            UpdateMainActivityArea(industrySolutionHandle);
            NotifyActiveSidePanelChanged(null);
        }


        /// <summary>
        /// Restarts the search only if a search list view is active. For example, if the last flow
        /// was AdvisorSearch and the new brand is neither MiviNorDiscovery nor LORDEFEN, Start runs
        /// the catalog search, which also sets _currentSearchType to CatalogSearch.
        /// </summary>
        public virtual void OnBrandUpdated(Brand brand)
        {
            if (!ClientBranding.Instance.SelectedBrand.IsCatalogTreeAvailable)
            {
                // Do not enter if the selected brand has an intitial view that is outside a search controller since 
                // if we enter we will cause an infinite loop of brand update
                return;
            }

            // Brand changes restart a search only while a search list view is showing.
            // CustomToolSearch, FixtureAndWorkholding and None fall through the switch and start nothing.
            if (PresentationController.ActiveViewModel is ISearchListViewModel)
            {
                switch (_currentSearchType)
                {
                    case SearchType.CatalogSearch:
                        Start();
                        break;
                    case SearchType.AdvisorSearch:
                        if (ClientBranding.Instance.SelectedBrand.Brand == Brand.MiviNorDiscovery
                            || ClientBranding.Instance.SelectedBrand.Brand == Brand.LORDEFEN)
                        {
                            StartToolAdvisor();
                        }
                        else
                            Start();
                        break;
                    case SearchType.QuickSearch:
                        StartQuickSearch();
                        break;
                    case SearchType.IndustrySolutionSearch:
                        // Falls back to the catalog search when the new brand cannot access
                        // industry solutions.
                        if (ClientBranding.Instance.SelectedBrand.CanAccessIndustrySolution)
                        {
                            StartIndustrySolution();
                        }
                        else
                        {
                            Start();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Asks the filter view model to refresh its data. The out value is not used. Does nothing
        /// before Initialize.
        /// </summary>
        public void UpdateFilters()
        {
            if (_filterSelectionViewModel != null)
            {
                object dataObj;
                _filterSelectionViewModel.UpdateData(out dataObj);
            }
        }


        /// <summary>
        /// Only pointers that support a 3D assembly get the assembly controller's side panel. Every
        /// other pointer clears the side panel with null.
        /// </summary>
        private void UpdateSidePanel(IToolAssembly assembly)
        {
            if (assembly.Pointer is ISupports3DAssembly)
            {
                _toolAssemblyController.UpdateSidePanel();
            }
            else
            {
                NotifyActiveSidePanelChanged(null);
            }
        }

        /// <summary>
        /// Tests the pointer's runtime type in a fixed order, and the first match wins. A pointer
        /// that implements several of these interfaces is handled by the earliest branch. A pointer
        /// that matches none leaves the view unchanged. Ranked-result view models are built fresh
        /// each time, while the ranking-properties and adapter-advisor ones are cached and
        /// re-initialized.
        /// </summary>
        private void UpdateMainActivityArea(IToolAssembly assembly)
        {

            if (assembly.Pointer is IRankedItemsSourceInfo)
            {
                var toolItemsByRankViewModel = new ToolItemsByRankViewModel(_context);
                NotifyActiveViewModelChanged(toolItemsByRankViewModel);
            }
            else if (assembly.Pointer is IAdapterAdvisorRankedItemsSourceInfo)
            {
                var adapterAdvisorResultsViewModel = new AdapterAdvisorResultsViewModel(_context);
                NotifyActiveViewModelChanged(adapterAdvisorResultsViewModel);
            }
            else if (assembly.Pointer is IRankingPropertiesSourceInfo)
            {
                if (_rankingPropertiesViewModel == null)
                {
                    _rankingPropertiesViewModel = new RankingPropertiesViewModel(_context);
                }
                _rankingPropertiesViewModel.Initialize(assembly, (IRankingPropertiesSourceInfo)assembly.Pointer);
                NotifyActiveViewModelChanged(_rankingPropertiesViewModel);
            }
            else if (assembly.Pointer is IAdapterAdvisorPropertiesSourceInfo)
            {
                if (_adapterAdvisorViewModel == null)
                {
                    _adapterAdvisorViewModel = new AdapterAdvisorViewModel(_context);
                }
                _adapterAdvisorViewModel.Initialize(assembly, (IAdapterAdvisorPropertiesSourceInfo)assembly.Pointer);
                NotifyActiveViewModelChanged(_adapterAdvisorViewModel);
            }
            else if (assembly.Pointer is ITreeItemsNodeSourceInfo)
            {
                _toolItemNodeViewModel.Initialize();
                NotifyActiveViewModelChanged(_toolItemNodeViewModel);
            }
            else if (assembly.Pointer is IReplacementItemSourceInfo)
            {
                _toolItemNodeViewModel.Initialize();
                NotifyActiveViewModelChanged(_toolItemNodeViewModel);
                // Showing replacement items clears the pending flag, so later Start calls do not
                // ask the user about leaving an unsaved assembly.
                _toolAssemblyController.IsAssemblyPendingToAddToJob = false;
            }
            else if (assembly.Pointer is ITreeItemsLeafSourceInfo)
            {
                _toolItemArtworkPageViewModel = new ToolItemArtworkPageViewModel(_context, _activity, _materialService);
                _toolItemArtworkPageViewModel.Initialize((ITreeItemsLeafSourceInfo)assembly.Pointer, null, assembly.SelectedSearchResultId, true);
                NotifyActiveViewModelChanged(_toolItemArtworkPageViewModel);
            }
            else if (assembly.Pointer is IToolAssembly)
            {
                _toolAssemblyController.ShowAssembly(assembly);
                // Marks the assembly as pending, so the next Start call first asks, through
                // CanUserLeaveAsssemblyPageWithoutAddingAssemblyToJob, whether the user may leave.
                _toolAssemblyController.IsAssemblyPendingToAddToJob = true;
            }
            else if (assembly.Pointer is IFeatureItemsNodeSourceInfo)
            {
                // The tool advisor and quick search controllers used in the branches below are
                // created during Initialize, which the notification guarantees has run.
                _toolAdvisorSearchController.UpdateToolAdvisorFeatureTree();
            }
            else if (assembly.Pointer is IFeatureItemsLeafSourceInfo)
            {
                _toolAdvisorSearchController.ShowMachiningFeature(assembly, assembly.Pointer as IFeatureItemsLeafSourceInfo, _materialService);
            }
            else if (assembly.Pointer is IMachiningFeatureStrategy)
            {
                _toolAdvisorSearchController.ShowMachiningFeatureStrategy(assembly.Pointer as IMachiningFeatureStrategy);
            }
            else if (assembly.Pointer is IMachiningSequenceGroup)
            {
                _toolAdvisorSearchController.ShowMachiningSequenceGroup(assembly.Pointer as IMachiningSequenceGroup);
            }
            else if (assembly.Pointer is IMachiningFeatureSequence)
            {
                _toolAdvisorSearchController.ShowMachiningSequence(assembly.Pointer as IMachiningFeatureSequence);
            }
            else if (assembly.Pointer is IQuickSearchSourceInfo)
            {
                _quickSearchController.ShowSearch(assembly, assembly.Pointer as IQuickSearchSourceInfo);
            }
            else if (assembly.Pointer is INcMachineExt)
            {
                
                // Takes the history entry just before the current one. For example, a Book of 3
                // entries gives index 1. With 1 entry the index is -1, and ElementAtOrDefault
                // returns null, so nothing is shown.
                var goingBackwardsToSourceInfo = assembly.CurrentNavigationHistory.Book.ElementAtOrDefault(assembly.CurrentNavigationHistory.Book.Count - 1 - 1);
                
                if (goingBackwardsToSourceInfo == null)
                    return;

                // The add-machine view depends on where the user came from: a feature leaf goes to
                // the tool advisor controller, and a ranking-properties page is handled locally.
                // Any other previous entry shows nothing.
                if (goingBackwardsToSourceInfo is IFeatureItemsLeafSourceInfo)
                {
                    _toolAdvisorSearchController?.ShowAddNewMachine(assembly.Pointer as INcMachineExt);
                }
                else if (goingBackwardsToSourceInfo is IRankingPropertiesSourceInfo)
                {
                    ShowAddNewMachineForRankingPropertiesView(assembly.Pointer as INcMachineExt);
                }
            }
        }


        /// <summary>
        /// Chooses the view from the handle's pointer. A pointer that is neither an industry
        /// solution node nor an IJob is ignored.
        /// </summary>
        private void UpdateMainActivityArea(IIndustrySolutionHandle industrySolutionHandle)
        {
            //IIndustrySolutionLeafNodeSourceInfo must be tested before IIndustrySolutionNodeSourceInfo
            //because of inheritance
            var industrySolutionTemplateSourceInfo = industrySolutionHandle.Pointer as IIndustrySolutionLeafNodeSourceInfo;
            if (industrySolutionTemplateSourceInfo != null)
            {
                //item is a leaf so, load IndustrySolutionTemplatesViewModel
                NotifyActiveViewModelChanged(new IndustrySolutionTemplatesViewModel(_context, industrySolutionTemplateSourceInfo));
            }
            else if (industrySolutionHandle.Pointer is IIndustrySolutionNodeSourceInfo)
            {
                _industrySolutionSearchController.UpdateIndustrySolutionTree();
            }
            else
            {
                var templateJob = industrySolutionHandle.Pointer as IJob;
                if (templateJob == null)
                    return;
                _industrySolutionSearchController.ShowTemplateJob(templateJob);
            }
        }
        
        /// <summary>
        /// Displays the tool item details, looking up the parent node through a quick search by the order id.
        /// </summary>
        /// <param name="childId"></param>
        /// <param name="childOrderId"></param>
        public void DisplayToolItemDetailsUsingOrderId(long childId, long childOrderId)
        {
            // The order id is formatted with the invariant culture, so 12345 becomes "12345"
            // whatever the UI culture. The provider is resolved for Brand.Default, while both node
            // ids below take the brand from the current application settings.
            var toolsProvider = _context.GetProvider<IToolsTreeDataProvider>(Brand.Default);
            var quickSearchInfo = toolsProvider.QuickSearch(childOrderId.ToString(CultureInfo.InvariantCulture));

            if (quickSearchInfo == null || quickSearchInfo.ProductList == null || !quickSearchInfo.ProductList.Any())
                return;

            // Uses the parent of the first product returned by the quick search. Results with no
            // products end the method before this point.
            var parentBrandedNodeId = new BrandedNodeId(quickSearchInfo.ProductList.First().ParentInfo.Id, _context.GetApplicationSettings().CurrentBrand);
            DisplayToolItemDetails(new BrandedNodeId(childId, _context.GetApplicationSettings().CurrentBrand), parentBrandedNodeId);
        }
        #endregion Start Tool Search

        public IIndustrySolutionHandle GetIndustrySolutionHandle()
        {
            return _industrySolutionHandle;
        }


        /// <summary>
        /// Clears the cached ranking properties view model.
        /// </summary>
        public void ResetRankingPropertiesViewModel()
        {
            _rankingPropertiesViewModel = null;
        }

        /// <summary>
        /// Displays the tool item details (tool item artwork page) for a particular tool item.
        /// </summary>
        /// <param name="childId">The ID of the child node of the tool item (e.g. the range to which the tool item belongs).</param>
        /// <param name="parentNodeId">The ID of the parent node of the tool item (e.g. the product line to which the range belongs)</param>
        /// <param name="isForCustomTool">Flags if this method is invoked by the custom tool search</param>
        /// <param name="msObjectId">The ID of the project associated to the tool item.</param>
        /// <param name="toolItem">(Optional) If no toolitem is provided then the first item on the range leaf node is displayed, 
        /// otherwise the specified toolitem is added to the artwork grid.</param>
        public void DisplayToolItemDetails(IBrandedNodeId childId, IBrandedNodeId parentNodeId, bool isForCustomTool = false, long? msObjectId = null, IToolItem toolItem = null)
        {
            //When no parent node is given, look it up from the child node.
            if (parentNodeId == null)
            {
                // If the child has no parent ids, parentNodeId stays null and is passed to the
                // provider calls below unchanged.
                var toolProvider = _context.GetProvider<IToolItemsProvider>(childId.Brand);

                //This will call the method defined in MiviNorServices\ToolItemsProvider.cs
                IList<long> parentNodeIdList = toolProvider.GetParentNodeIds(childId.Id, childId.Brand);
                if (parentNodeIdList != null && parentNodeIdList.Any())
                    parentNodeId = new BrandedNodeId(parentNodeIdList.First(), childId.Brand);
            }

            var toolsProv = _context.GetProvider<IToolItemsProvider>(childId.Brand);
            ITreeItemsLeafSourceInfo parentNode = null;

            // A custom tool reads the leaf node directly. Otherwise the navigation history for the
            // parent is rebuilt, and its last entry is used only if it is a leaf. Anything else
            // leaves parentNode null, and nothing is displayed.
            if (isForCustomTool)
            {
                parentNode = toolsProv.GetLeafNodeToolSourceInfo(parentNodeId, true);
            }
            else //Not for custom tool
            {
                var history = toolsProv.PopulateHistoryForToolItem(parentNodeId, null, false);
                if (history != null && history.Count > 0)
                {
                    parentNode = history.LastOrDefault() as ITreeItemsLeafSourceInfo;
                }
            }

           

            if (parentNode != null)
            {
                //If a side was identified and a specific toolitem was specified then the selection of replacing items should
                //be initiated here. This a performance improvement for scenario B below 
                //A) If no toolitem is passed in, then a replace list will need to be loaded in the popup. 
                //B) If a toolitem is passed in, then a normal artwork grid will need to be loaded with the correct item in it
                //   But, for performance reasons, the replacement list should be initialized before loading the artwork grid
                if (toolItem != null)
                {
                    //Convert the toolItem to replacing item. This is a requirement for 
                    //the replace item sequence
                    var replacingItem = new ToolItem(toolItem, toolItem.WorkpieceSideToolItemNeighbors);
                    replacingItem.ConvertToReplacingItem();


                    // Only an Item5 side pre-loads the replacing item into the leaf's related
                    // group. For any other side the leaf is shown unchanged apart from MsObjectId.
                    if (replacingItem.Info.Side == AssemblyToolItemSide.Item5)
                    {
                        //set the properties of replacingItem on the toolsource info
                        parentNode.FromToolItemId = replacingItem.Info.MsToolItemId;
                        parentNode.FromToolItemPort = replacingItem.Info.MsPortNumber;
                        parentNode.ToolItemSide = replacingItem.Info.Side;

                        var toolItemList = new List<IToolItemInfoExtended>{replacingItem.Info};

                        //Set parent node's RelatedItemsGroupInfo with the replacingItem (that represents the pre-selected tool to be added onto the artwork grid 
                        //for performance)
                        parentNode.RelatedItemsGroupInfo = new RelatedItemsGroup(replacingItem.Info.Id,
                                                                                   replacingItem.Info.MsToolItemId.GetValueOrDefault(),
                                                                                   null, null, null,
                                                                                   replacingItem.Info.Side,
                                                                                   replacingItem.Info.AssemblyItemGroup,
                                                                                   replacingItem.Info.MsPortNumber,
                                                                                   toolItemList);

                        //Update Parent node with its selected tool
                        parentNode.UpdateToolItemList(toolItemList);
                    }
                }
                //Set msObjectId. This is required in the tool item artwork popup to 
                //switch the highlighted item in the popup
                parentNode.MsObjectId = msObjectId;

                DisplayArtworkDetailsWindow(parentNode, childId.Id);
            }
        }

        /// <summary>
        /// Builds a fresh artwork view model that is not stored in _toolItemArtworkPageViewModel.
        /// It is wrapped for the popup and shown as a modal dialog through the window popup
        /// service.
        /// </summary>
        private void DisplayArtworkDetailsWindow(ITreeItemsLeafSourceInfo treeItemsLeafSourceInfo, long toolItemodelId)
        {
            var viewModel = new ToolItemArtworkPageViewModel(_context, _activity, _materialService);
            viewModel.Initialize(treeItemsLeafSourceInfo, toolItemodelId, null, false);
            var artworkDetaislViewModel = new ArtworkDetaislViewModel(viewModel);
            var popupService = _context.Get<IWindowPopupService>();
            popupService.ShowDialog(artworkDetaislViewModel);
        }

        /// <summary>
        /// Invoked when tree changed for example when user performs machine management.
        /// </summary>
        public void TreeChanged()
        {
            StartSearch();
        }


        #region Search

        /// <summary>
        /// If no brand is selected, the first brand is chosen. With an empty brand list this throws
        /// InvalidOperationException, after the catalog search event has already been tracked.
        /// </summary>
        private void StartSearch()
        {
            if (ClientBranding.Instance.SelectedBrand == null)
                ClientBranding.Instance.SelectedBrand = ClientBranding.Instance.Brands.FirstOrDefault();

            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.CatalogSearch, AnalyticsActivityName.Search);

            if (ClientBranding.Instance.SelectedBrand == null)
                throw new InvalidOperationException("No brand selected for search");

            if (_activity.AssemblyActions.IsAssemblyPendingToAddToJob &&
                !_activity.AssemblyActions.CanUserLeaveAsssemblyPageWithoutAddingAssemblyToJob())
                return;

            // True builds a new assembly from the brand's root node. Null means there is no
            // session or user, and the product search controller is then not replaced.
            var startBuildingNewAssembly = InitializeSearch(true);
            if (startBuildingNewAssembly == null)
                return;

            if (_toolItemNodeViewModel != null)
                _toolItemNodeViewModel.ClearLastNavigationHistory();

            InitializeProductSearchController();
        }

        /// <summary>
        /// If the feature carries assemblies, the first one is reused and no temporary assembly is
        /// created. Otherwise, including when the feature has an empty collection, a new one comes
        /// from InitializeSearch(false). The feature tree is refreshed only when no feature was
        /// given.
        /// </summary>
        private void StartToolAdvisorSearch(IFeature feature)
        {
            if (_activity.AssemblyActions.IsAssemblyPendingToAddToJob &&
                !_activity.AssemblyActions.CanUserLeaveAsssemblyPageWithoutAddingAssemblyToJob())
                return;


            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.ToolAdvisorSearch, AnalyticsActivityName.Search);

            InitializeToolAdvisorController();
            _context.GetUser().MakeCurrentJobNull();

            _toolAdvisorSearchController.ClearLastNavigationHistory();

            var startBuildingNewAssembly = feature != null
                && feature.AssemblyCollection != null && feature.AssemblyCollection.Any()
                ? feature.AssemblyCollection.First()
                : InitializeSearch(false);

            if (feature == null)
            {
                _toolAdvisorSearchController.UpdateToolAdvisorFeatureTree();
            }

            if (startBuildingNewAssembly == null)
                return;

            // The feature, which may be null, is passed to the assembly. Its pointer changes then
            // arrive through AssemblyPointerChangedNotification.
            startBuildingNewAssembly.StartToolAdvisorSearch(feature);
        }

        private void StartQuickSearchByText()
        {
            if (_activity.AssemblyActions.IsAssemblyPendingToAddToJob &&
               !_activity.AssemblyActions.CanUserLeaveAsssemblyPageWithoutAddingAssemblyToJob())
                return;

            InitializeQuickSearchController();

            // The assembly is not started from the root here. Quick search starts it itself.
            var searchSession = InitializeSearch(false);

            if (searchSession == null)
                return;

            searchSession.StartQuickSearch();
        }

        /// <summary>
        /// Starts the custom tool flow with the brand from the current application settings, not
        /// ClientBranding's selected brand. Returns null, showing no wait, when there is no session
        /// or user.
        /// </summary>
        private IToolAssembly InitializeCustomToolSearch()
        {
            var assembly = GetAssemblyForSearch();
            if (assembly == null)
                return null;

            assembly.StartCustomToolSearch(_context.GetApplicationSettings().CurrentBrand);

            HideInitializationWait();
            return assembly;
        }

        /// <summary>
        /// Shared preparation for every assembly-based search. It returns null before the wait
        /// indicator is shown when there is no session or user. Once the wait is shown, the caller
        /// hides it. The new temporary assembly becomes the current job's current assembly.
        /// </summary>
        private IToolAssembly GetAssemblyForSearch()
        {
            _activity.UiState = this;

            if (SetNavigationVisibility != null) { SetNavigationVisibility(true); }

            if (_context.GetSession() == null || _context.GetUser() == null)
                return null;


            ShowInitializationWait();

            // The user's current job is cleared first. The host delegate then supplies the job
            // that GetCurrentJob returns below.
            _context.GetUser().MakeCurrentJobNull();

            if (CreateTempAndMakeCurrentJobIfNoJob != null)
            {
                CreateTempAndMakeCurrentJobIfNoJob(true);
            }

            var assembly = _context.GetCurrentJob().AddTempToolAssembly();
            _context.GetCurrentJob().CurrentToolAssembly = assembly;

            return assembly;
        }

        /// <summary>
        /// With true, the root node id for the current brand is fetched and the assembly starts
        /// building from it, generating filters on the root page only if the selected brand allows
        /// that. With false, the assembly is returned unstarted for the caller to start.
        /// </summary>
        private IToolAssembly InitializeSearch(bool startBuildingNewAssembly)
        {
            var assembly = GetAssemblyForSearch();
            if (assembly == null)
                return null;

            if (startBuildingNewAssembly)
            {
                var rootNodeId = _context.Get<IToolSelectionClient>().GetRootNodeId(_context.GetApplicationSettings().CurrentBrand);
                var generateFilters = ClientBranding.Instance.SelectedBrand.CanShowFiltersOnRootPage;
                assembly.StartBuildingNew(_context.GetApplicationSettings().CurrentBrand, rootNodeId, generateFilters);
            }

            HideInitializationWait();
            return assembly;
        }




        /// <summary>
        /// Unlike the other sub-controllers, a new product search controller is created on every
        /// call and replaces the field. It always gets the current node view model and exception
        /// handler.
        /// </summary>
        private void InitializeProductSearchController()
        {
            _productSearchController = new ProductSearchController(_context, _toolItemNodeViewModel, _exceptionHandler);
            _productSearchController.IntializeControllerCommands();

            _productSearchController.ActiveViewModelChanged += NotifyActiveViewModelChanged;
            _productSearchController.ActiveSidePanelChanged += NotifyActiveSidePanelChanged;
        }

        /// <summary>
        /// Created on first use only. Later calls leave the existing controller and its navigation
        /// history to the caller.
        /// </summary>
        private void InitializeIndustrySolutionSearchController()
        {
            if (_industrySolutionSearchController == null)
            {
                _industrySolutionSearchController = new IndustrySolutionSearchController(_context);
                _industrySolutionSearchController.ActiveViewModelChanged += NotifyActiveViewModelChanged;

                _industrySolutionSearchController.Initialize(_exceptionHandler);
            }
        }
        /// <summary>
        /// The controller is created once, but its quick search view model is reset on every call,
        /// so each quick search starts empty.
        /// </summary>
        private void InitializeQuickSearchController()
        {
            if (_quickSearchController == null)
            {
                _quickSearchController = new QuickSearchController(_context);
                _quickSearchController.ActiveViewModelChanged += NotifyActiveViewModelChanged;

                _quickSearchController.Initialize(_exceptionHandler);
            }
            _quickSearchController.ResetQuickSearchViewModel();
        }


        private void ShowInitializationWait()
        {
            // Shows a modal wait with the localized "initializing search" text.
            // GetAssemblyForSearch shows it, and InitializeSearch or InitializeCustomToolSearch
            // hides it.
            _activity.ApplicationActions.ShowWait(Resource.InitializingSearch);
        }


        private void HideInitializationWait()
        {
            _activity.ApplicationActions.HideWait();
        }


        /// <summary>
        /// Reached only when the previous history entry was a ranking-properties page. The machine
        /// service is built against the default brand's machine provider. Subscribing the ranking
        /// view model to the breadcrumb's going-backward event lets it run
        /// BeforeReturnFromAddNewMachine when the user navigates back. This relies on
        /// _rankingPropertiesViewModel having been set.
        /// </summary>
        private void ShowAddNewMachineForRankingPropertiesView(INcMachineExt ncNewMachineExt)
        {
            if (ncNewMachineExt == null) return;

            var imageCacheService = _context.Get<IImageCacheService>();
            INcMachineService machineService = new NcMachineService(_context.GetProvider<IMachinesDataProvider>(Brand.Default));
            //Expected ncMachineExt must NOT be empty here, otherwise it crashes
            var viewModel = new AddOrEditMachineViewModel(_context, ncNewMachineExt, machineService,  imageCacheService);

            NotifyActiveViewModelChanged(viewModel);
            _context.GetCurrentAssembly().CurrentNavigationHistory.BreadCrumbGoingBackwardEvent += _rankingPropertiesViewModel.BeforeReturnFromAddNewMachine;
        }
        #endregion Search
    }

    #endregion

}
