/*
 * Defines the view models behind quick search: a prompt or message panel, result rows for tree
 * nodes and products, a result panel split into active and obsolete lists, and the activity that
 * runs the search. QuickSearchViewModel passes GetSearchResultViewModel to ExecuteAsync with a
 * fresh cancellation token and stores the returned object in ResultViewModel, unless that token
 * was cancelled. Row view models hold the tool assembly and forward selection and replacement
 * requests to it. While a search is pending, brand switching is turned off through the shared
 * IActivity; the completion callback turns it back on.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Interface;
using MiviNor.Enumerations.Mcd;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// Pairs a panel title with an informational notification. It is used for the initial prompt
    /// and for the "no results" text.
    /// </summary>
    public class QuickSearchMessageViewModel
    {
        public string Title { get; private set; }
        public NotificationMessageViewModel Content { get; private set; }

        public QuickSearchMessageViewModel(string title, string message)
        {
            Title = title;
            Content = new NotificationMessageViewModel(message, System.Windows.MessageBoxImage.Asterisk, NotificationMessageViewModel.SupportTypeToShow.None);
        }
    }

    /// <summary>
    /// Wraps one tree node for display. A null nodeInfo is allowed, and the row then reports id 0,
    /// empty image and description, and not terminal.
    /// </summary>
    public class QuickSearchResultItemViewModel : ViewModelBase
    {
        private readonly IToolAssembly _assembly;
        private readonly IQuickSearchNodeInfo _nodeInfo;

        public long NodeId => _nodeInfo?.Id ?? 0;
        public virtual string ImageName => _nodeInfo != null ? _nodeInfo.ImageName : string.Empty;
        public string NodeDescription => _nodeInfo != null ? _nodeInfo.Description : string.Empty;
        public bool IsTerminalNode => _nodeInfo?.IsTerminal ?? false;
        public IToolAssembly Assembly => _assembly;

        public QuickSearchResultItemViewModel(IQuickSearchNodeInfo nodeInfo, IToolAssembly assembly)
        {
            // The assembly is mandatory because selection and replacement are forwarded to it; the
            // node info is optional.
            if (assembly == null)
            {
                throw new System.ArgumentNullException(nameof(assembly));
            }

            _assembly = assembly;

            if (nodeInfo != null)
            {
                _nodeInfo = nodeInfo;
            }
        }
    }

    public class QuickSearchResultNodeViewModel : QuickSearchResultItemViewModel
    {
        /// <summary>
        /// Only terminal nodes get a category label; other nodes show an empty string.
        /// </summary>
        public string NodeCategory => IsTerminalNode ? Resource.ProductFamily : "";

        public QuickSearchResultNodeViewModel(IQuickSearchNodeInfo nodeInfo, IToolAssembly assembly) : base(nodeInfo, assembly)
        { }
    }

    public class QuickSearchResultProductViewModel : QuickSearchResultItemViewModel
    {
        private System.Windows.Input.ICommand _findReplacementCommand;
        protected IQuickSearchProductInfo ProductInfo;

        public string OrderNumberHeaderString => ClientBranding.Instance.SelectedBrand.OrderNumber;
        public string ISOCatalogNumberHeaderString
        {
            get
            {
                var brandEnum = ClientBranding.Instance.SelectedBrand.Brand;
                // Talrodex and DalnoVio headers carry no "ISO" prefix; other brands read "ISO"
                // followed by the brand's catalogue number label.
                var appendISO = brandEnum != Enumerations.Enum.Brand.Talrodex && brandEnum != Enumerations.Enum.Brand.DalnoVio ? "ISO" : "";
                // If the selected brand's catalog label were "Cat. No.", any brand other than the
                // two excluded ones would read "ISO Cat. No.". The excluded brands get a leading
                // space instead, " Cat. No.".
                return $"{appendISO} {ClientBranding.Instance.SelectedBrand.CatalogNumber}";
            }
        }
        public string ANSICatalogNumberHeaderString => $"ANSI {ClientBranding.Instance.SelectedBrand.CatalogNumber}";
        public long Id => ProductInfo.Id;
        public string OrderNumber => ProductInfo.OrderNumber;
        /// <summary>
        /// Catalog numbers are blanked whenever the selected brand hides that column, so hidden
        /// cells never carry stale values.
        /// </summary>
        public string ANSICatalogNumber => ANSICatalogVisible ? ProductInfo.ANSICatalogNumber : string.Empty;
        public string ISOCatalogNumber => ISOCatalogVisible ? ProductInfo.ISOCatalogNumber : string.Empty;
        public string Grade => ProductInfo.Grade;
        public string CustomerPartNumber => ProductInfo.CustomerPartNumber;
        /// <summary>
        /// When the product has no image of its own, it uses the image of its parent node.
        /// </summary>
        public override string ImageName => !ProductInfo.ImageName.IsNullOrEmpty() ? ProductInfo.ImageName : ProductInfo.ParentInfo.ImageName;
        public bool ANSICatalogVisible => ClientBranding.Instance.SelectedBrand.DisplayANSIQuickSearch;
        public bool ISOCatalogVisible => ClientBranding.Instance.SelectedBrand.DisplayISOQuickSearch;
        public bool HasReplacement => ProductInfo.HasReplacement;
        /// <summary>
        /// Created on first access and always executable.
        /// </summary>
        public System.Windows.Input.ICommand FindReplacementCommand => _findReplacementCommand ?? (_findReplacementCommand = new SimpleCommand(FindReplacement, obj => { return true; }));

        /// <summary>
        /// The base row is built from the product's parent, so NodeId is the parent node's id. Id
        /// is the product's own id.
        /// </summary>
        public QuickSearchResultProductViewModel(IQuickSearchProductInfo productInfo, IToolAssembly assembly) : base(productInfo?.ParentInfo, assembly)
        {
            // A product id of 0 is rejected with the same exception as a null product. Selection
            // and replacement both treat 0 as "no item".
            if (productInfo == null || productInfo.Id == 0)
            {
                throw new System.ArgumentNullException(nameof(productInfo));
            }

            ProductInfo = productInfo;
        }

        private void FindReplacement(object obj)
        {
            // The analytics event is recorded before the id and assembly checks, so it is logged
            // even when no replacement follows.
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.replacedHighlighted, AnalyticsActivityName.replacementFinder, null, null);

            var id = ProductInfo.Id;
            var assembly = Assembly;
            if (id != 0 && assembly != null)
            {
                assembly.ReplaceToolItem(id, ClientBranding.Instance.SelectedBrand.Brand);
            }
        }
    }

    /// <summary>
    /// Holds the search results as two lists, active items and obsolete items, each with its own
    /// counted title.
    /// </summary>
    public class QuickSearchResultViewModel : IUISerializer
    {
        private System.Windows.Input.ICommand _selectionChangedCommand;

        public string ActiveTitle { get; private set; }
        public string ObsoleteTitle { get; private set; }
        public List<QuickSearchResultItemViewModel> ActiveContent { get; private set; }
        public List<QuickSearchResultItemViewModel> ObsoleteContent { get; private set; }
        public bool ActiveContentVisible => ActiveContent.Count > 0;
        public bool ObsoleteContentVisible => ObsoleteContent.Count > 0;
        /// <summary>
        /// The active list is selected when it has items. Otherwise the obsolete list is selected,
        /// even if it is also empty.
        /// </summary>
        public bool ActiveContentSelected => ActiveContentVisible;
        public bool ObsoleteContentSelected => !ActiveContentVisible;

        public QuickSearchResultViewModel(string searchText, List<QuickSearchResultItemViewModel> activeResults, List<QuickSearchResultItemViewModel> obsoleteResults)
        {
            // The singular format is used only for exactly one result. For example, 1 uses
            // ResultFor, while 0 or 3 use ResultsFor. Both formats receive the count and the
            // search text.
            ActiveTitle = activeResults.Count == 1 ? string.Format(Resource.ResultFor, activeResults.Count, searchText) : string.Format(Resource.ResultsFor, activeResults.Count, searchText);
            // The obsolete title gets only the count, not the search text.
            ObsoleteTitle = obsoleteResults.Count == 1 ? string.Format(Resource.ObsoleteResultFor, obsoleteResults.Count) : string.Format(Resource.ObsoleteResultsFor, obsoleteResults.Count);
            ActiveContent = activeResults;
            ObsoleteContent = obsoleteResults;
        }

        public System.Windows.Input.ICommand SelectionChangedCommand => _selectionChangedCommand ?? (_selectionChangedCommand = new SimpleCommand(SelectionChanged, obj => { return true; }));

        private void SelectionChanged(object obj)
        {
            // Parameters that are not result rows, such as null, are ignored.
            if (!(obj is QuickSearchResultItemViewModel searchItem))
            {
                return;
            }

            var nodeId = searchItem.NodeId;
            var assembly = searchItem.Assembly;
            if (nodeId != 0 && assembly != null)
            {
                // For a product, the assembly is told which product was picked, and navigation
                // then goes to its parent node id.
                if (searchItem is QuickSearchResultProductViewModel product)
                {
                    assembly.SelectedSearchResultId = product.Id;
                }

                // The brand here comes from the application configuration, while FindReplacement
                // reads it from ClientBranding.
                assembly.GoToQuickSearchSelectedItem(nodeId, ApplicationObjectsProvider.Instance.Get<IApplicationConfiguration>().CurrentSettings.CurrentBrand);
            }
        }

        public XElement GetXml()
        {
            return null;
        }
    }
}

namespace MiviNor.Client.Infrastructure.ViewModels
{
    using System;
    using System.Threading;
    using System.Windows.Input;
    using System.Xml.Linq;
    using Common.ClientLocalizableResources;
    using Common.Core;
    using DataContractsInterface;
    using Enumerations.Mcd;
    using Factories;
    using Interface;
    using Interface.ApiManagers;
    using Managers;
    using Activities;
    using Analytics;
    using Commands;
    using Data;
    using Services;
    using View_Models.Core;
    using View_Models.DataViewModels;

    public class QuickSearchViewModel : ActivityViewModel, IUISerializer, ISearchListViewModel, IMultiBrandEnabledViewModel
    {
        private ICommand _searchCommand;
        private object _resultViewModel;
        /// <summary>
        /// Belongs to the most recent search. Each new search cancels and replaces it, and Leave
        /// cancels it.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        public QuickSearchViewModel(IContext context) : base(context)
        {
            Reset();
        }

        public ICommand SearchCommand
        {
            get
            {
                return _searchCommand ??=
                       new SimpleCommand(
                           p => SearchAction(p),
                           p => CanSearch(p));
            }
        }

        public object ResultViewModel
        {
            get { return _resultViewModel; }
            set
            {
                _resultViewModel = value;
                RaisePropertyChanged(() => ResultViewModel);
            }
        }

        /// <summary>
        /// Any earlier search is cancelled first, so only the newest search can set
        /// ResultViewModel.
        /// </summary>
        public void SearchAction(object parameter = null)
        {
            if (_cancellationTokenSource != null)
            {
                _cancellationTokenSource.Cancel();
                _cancellationTokenSource.Dispose();
            }
            _cancellationTokenSource = new CancellationTokenSource();
            // Receives the new token; the completion callback checks that same token before
            // showing a result.
            SearchAsync(_cancellationTokenSource.Token);
        }

        private void SearchAsync(CancellationToken token)
        {
            var activity = ApplicationObjectsProvider.Instance.Get<IActivity>();
            // Brand switching stays off until the completion callback runs.
            activity.ApplicationActions.CanSwitchBrand = false;

            (this).ExecuteAsync(
                token,
                GetSearchResultViewModel,
                (tok, result) =>
                {
                    // A cancelled search leaves the result as it is, so results from a superseded
                    // or abandoned search are never shown and never replace a newer one.
                    if (!tok.IsCancellationRequested)
                        ResultViewModel = result;
                    // Re-enabled whether or not the search was cancelled, so a cancelled search
                    // does not leave switching locked.
                    activity.ApplicationActions.CanSwitchBrand = true;
                },
                Resource.SearchingResults);
        }

        

        public string SearchText { get; set; }

        private bool CanSearch(object parameter)
        {
            // The text must contain a non-whitespace character and be under 100 characters,
            // counted before trimming. For example, 99 characters is accepted and 100 is rejected.
            return !string.IsNullOrWhiteSpace(SearchText)
                && SearchText.Length < 100;
        }

        #region IUISerializer implementation

        public XElement GetXml()
        {
            return null;
        }

        #endregion

        /// <summary>
        /// Entering the activity allows brand switching and records a page view.
        /// </summary>
        public override void Enter(object obj)
        {
            var activity = ApplicationObjectsProvider.Instance.Get<IActivity>();
            activity.ApplicationActions.CanSwitchBrand = true;
            AppAnalyticsSession.Instance.AnalyticsManager.TrackPageView(AnalyticsActivityName.Quicksearch);
        }

        public override void Leave()
        {
            var activity = Get<IActivity>();
            activity.ApplicationActions.CanSwitchBrand = false;
            // Cancelling makes the pending search's completion skip assigning its result after the
            // user has left.
            _cancellationTokenSource?.Cancel();
        }

        /// <summary>
        /// Called by the constructor, so the panel starts with the prompt and an empty search box.
        /// </summary>
        public void Reset()
        {
            SearchText = string.Empty;
            ResultViewModel = new QuickSearchMessageViewModel(Resource.Result, Resource.QuickSearchPrompt);
        }

        /// <summary>
        /// Runs as the work passed to ExecuteAsync. It returns null when there is no session and
        /// returns the prompt when the text is blank.
        /// </summary>
        private object GetSearchResultViewModel()
        {
            try
            {
                var session = Get<ISession>();
                if (session == null)
                {
                    return null;
                }

                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    return new QuickSearchMessageViewModel(Resource.Result,Resource.QuickSearchPrompt);
                }

                // The trimmed text is used both for the query and in the result titles.
                var searchText = SearchText.Trim();
                var toolTreeProvider = GetProvider<IToolsTreeDataProvider>();
                var quickSearchResult = toolTreeProvider.QuickSearch(searchText);
                var toolAssembly = session.Info.User.CurrentJob.CurrentToolAssembly;
                // The factory splits the provider result into the two lists through out
                // parameters: active items first, obsolete items second.
                DataToViewModelFactory.CreateQuickSearchResultItemsViewModels(toolAssembly, quickSearchResult, out var brandToolsList, out var nonToolsList);
                // With both lists empty, a message is shown whose title uses the plural format
                // with count 0, followed by "no results" and three bulleted suggestions.
                return brandToolsList.Count > 0 || nonToolsList.Count>0 ? new QuickSearchResultViewModel(searchText, brandToolsList, nonToolsList) : new QuickSearchMessageViewModel(string.Format(Resource.ResultsFor, 0, searchText), string.Format("{0}\n\n{1}:\n-   {2}\n-   {3}\n-   {4}", Resource.NoResults, Resource.Suggestions, Resource.CheckSpelling, Resource.TryDifferentWords, Resource.MakeSearchConcise));
            }
            catch (Exception ex)
            {
                // A failure is recorded, and an error message view model is returned in place of
                // results.
                ExceptionsCollector.Add(ex);
                return DataToViewModelFactory.CreateExceptionMessageViewModelList();
            }
        }
    }
}
