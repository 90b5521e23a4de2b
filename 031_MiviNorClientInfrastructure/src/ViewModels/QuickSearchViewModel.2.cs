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

    /// <summary>
    /// Quick-search screen. Only one search runs at a time, and starting a new search cancels the
    /// one still running.
    /// </summary>
    public class QuickSearchViewModel : ActivityViewModel, IUISerializer, ISearchListViewModel, IMultiBrandEnabledViewModel
    {
        private ICommand _searchCommand;
        private object _resultViewModel;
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

        public void SearchAction(object parameter = null)
        {
            // Cancel and dispose the previous token source before replacing it. The earlier
            // search's callback then sees a cancelled token and does not publish its result.
            if (_cancellationTokenSource != null)
            {
                _cancellationTokenSource.Cancel();
                _cancellationTokenSource.Dispose();
            }
            _cancellationTokenSource = new CancellationTokenSource();
            SearchAsync(_cancellationTokenSource.Token);
        }

        private void SearchAsync(CancellationToken token)
        {
            var activity = ApplicationObjectsProvider.Instance.Get<IActivity>();
            // Brand switching stays blocked while a search runs. The completion callback turns it
            // back on, whether the search finished or was cancelled.
            activity.ApplicationActions.CanSwitchBrand = false;

            (this).ExecuteAsync(
                token,
                GetSearchResultViewModel,
                (tok, result) =>
                {
                    // A cancelled search writes null instead of its result, so results from a
                    // superseded or abandoned search are never shown.
                    ResultViewModel = tok.IsCancellationRequested ? null : result;
                    activity.ApplicationActions.CanSwitchBrand = true;
                },
                Resource.SearchingResults);
        }

        

        public string SearchText { get; set; }

        private bool CanSearch(object parameter)
        {
            // The length is checked on the untrimmed text. Text that is only whitespace, or 100
            // characters or longer, disables the command.
            return !string.IsNullOrWhiteSpace(SearchText)
                && SearchText.Length < 100;
        }

        #region IUISerializer implementation

        public XElement GetXml()
        {
            return null;
        }

        #endregion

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
            // Cancelling here stops a search that is still pending from publishing results after
            // the screen is left.
            _cancellationTokenSource?.Cancel();
        }

        public void Reset()
        {
            SearchText = string.Empty;
            ResultViewModel = new QuickSearchMessageViewModel(Resource.Result, Resource.QuickSearchPrompt);
        }

        private object GetSearchResultViewModel()
        {
            try
            {
                var session = Get<ISession>();
                // With no session there is nothing to search, so the result view is null.
                if (session == null)
                {
                    return null;
                }

                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    return new QuickSearchMessageViewModel(Resource.Result,Resource.QuickSearchPrompt);
                }

                var searchText = SearchText.Trim();
                var toolTreeProvider = GetProvider<IToolsTreeDataProvider>();
                var quickSearchResult = toolTreeProvider.QuickSearch(searchText);
                var toolAssembly = session.Info.User.CurrentJob.CurrentToolAssembly;
                DataToViewModelFactory.CreateQuickSearchResultItemsViewModels(toolAssembly, quickSearchResult, out var brandToolsList, out var nonToolsList);
                // When both lists are empty, show a message view instead. Its header is formatted
                // with a count of 0 and the trimmed text, and its body lists the suggestions.
                return brandToolsList.Count > 0 || nonToolsList.Count>0 ? new QuickSearchResultViewModel(searchText, brandToolsList, nonToolsList) : new QuickSearchMessageViewModel(string.Format(Resource.ResultsFor, 0, searchText), string.Format("{0}\n\n{1}:\n-   {2}\n-   {3}\n-   {4}", Resource.NoResults, Resource.Suggestions, Resource.CheckSpelling, Resource.TryDifferentWords, Resource.MakeSearchConcise));
            }
            catch (Exception ex)
            {
                // The exception is recorded and turned into an error view, so the completion
                // callback always receives something it can display.
                ExceptionsCollector.Add(ex);
                return DataToViewModelFactory.CreateExceptionMessageViewModelList();
            }
        }
    }
}
