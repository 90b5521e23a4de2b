/*
 * Adapts the data layer's quick search view model into mobile presentation models.
 * QuickSearchPresenter builds a QuickSearchMobileViewModel around the data layer model, fills it
 * from whatever result that model already holds, and attaches a navigation bar for the current
 * tool assembly. The mobile model listens for ResultViewModel changes on the data layer model and
 * rebuilds its Results and ObsoleteResults lists on each change. Each data layer result item
 * becomes a QuickSearchResultItem or QuickSearchResultProductItem whose ClickAction routes back
 * into the data layer's selection command. SearchAsync is the entry point for a new search: it
 * runs the data layer SearchCommand, and the results arrive through that change notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Converters;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.CommonMobile.Tasks;
using MiviNor.Enumerations.Enum;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor._Stubs;
using MiviNor.Common.Helpers;
using TaskHelper = MiviNor.CommonMobile.Helpers.TaskHelper;

namespace MiviNor.CommonMobile.Presenters.QuickSearch
{
    public class QuickSearchPresenter
    {
        private readonly IWorkflowAggregator _workflowAggregator;
        private readonly CreateTempToolAssemblyTask _createTempToolAssemblyTask;
        private NavigationBarModelProducer2 _navigationBarModelProducer;

        public QuickSearchPresenter(IWorkflowAggregator workflowAggregator, CreateTempToolAssemblyTask createTempToolAssemblyTask, NavigationBarModelProducer2 navigationBarModelProducer)
        {
            _navigationBarModelProducer = navigationBarModelProducer;
            _workflowAggregator = workflowAggregator;
            _createTempToolAssemblyTask = createTempToolAssemblyTask;
        }

        /// <summary>
        /// Copies SearchText back into the new model because the constructor's reset sets
        /// SearchString to "" before DalViewModel is assigned, and the setter's null check keeps
        /// that empty value out of the data layer. UpdateResults then shows any result the data
        /// layer already holds, before the navigation bar for the current tool assembly is
        /// attached.
        /// </summary>
        public QuickSearchMobileViewModel CreateModel(QuickSearchViewModel dalViewModel)
        {
            Logger.Log.Info("Quick search Screen shown");
            var viewModel = new QuickSearchMobileViewModel(_workflowAggregator, dalViewModel)
            {
                SearchString = dalViewModel.SearchText
            };

            viewModel.UpdateResults();
            var toolAssembly = _workflowAggregator.User.CurrentJob.CurrentToolAssembly;
            viewModel.NavigationBarModel = _navigationBarModelProducer.GenerateNavigation(toolAssembly);
            return viewModel;
        }
    }

    public class QuickSearchResultItem
    {
        public string Title { get; internal set; }
        public string Description { get; internal set; }
        public string Image { get; internal set; }
        public bool IsImageVisible { get; internal set; }
        public QuickSearchResultItemViewModel QuickSearchResultItemViewModel { get; internal set; }
        /// <summary>
        /// Runs ClickAction without a null check, so an instance needs ClickAction set first;
        /// ConvertToLocalModel always assigns one, using a no-op for items that are not clickable.
        /// </summary>
        public void Click()
        {
            ClickAction();
        }

        internal Action ClickAction { get; set; }
    }

    public class QuickSearchResultProductItem : QuickSearchResultItem
    {
        public string OrderNumber { get; internal set; }
        public string ISOCatalogNumber { get; internal set; }
        public bool ISOCatalogVisible { get; internal set; }
        public string ANSICatalogNumber { get; internal set; }
        public bool ANSICatalogVisible { get; internal set; }
        public string CustomerPartNumber { get; internal set; }
        public string Grade { get; internal set; }
        /// <summary>
        /// Shows the grade row only when Grade has text, so both null and "" hide it.
        /// </summary>
        public bool GradeVisible { get { return !string.IsNullOrEmpty(Grade); } }
        public bool IsButtonVisible { get; internal set; }
        public string ButtonTitle { get; internal set; }
        public ICommand ButtonCommand { get; internal set; }
        public QuickSearchResultProductViewModel QuickSearchResultProductViewModel { get; internal set; }
    }

    public class QuickSearchResultsViewModel
    {
        public List<QuickSearchResultItem> Results { get; internal set; }
        public string Title { get; internal set; }
    }

    public class QuickSearchMobileViewModel : ModelBase, IModel, IModelWithDalViewModel
    {
        private readonly IWorkflowAggregator _workflowAggregator;

        private string _searchString;

        public QuickSearchViewModel DalViewModel { get; set; }

        /// <summary>
        /// Keeps the data layer's SearchText in step with this property whenever DalViewModel is
        /// set, and raises SearchButtonEnabled along with it because that property is derived from
        /// this value.
        /// </summary>
        public string SearchString
        {
            get { return _searchString; }

            set
            {
                _searchString = value;
                if (DalViewModel != null) DalViewModel.SearchText = value;
                OnPropertyChanged("SearchString");
                OnPropertyChanged("SearchButtonEnabled");
            }
        }

        public Brand Brand { get; set; }

        /// <summary>
        /// Needs at least three characters, for example "ab" gives false and "abc" gives true; the
        /// null check runs first so Length is never read on null.
        /// </summary>
        public bool SearchButtonEnabled { get { return !string.IsNullOrEmpty(SearchString) && SearchString.Length >= 3; } }

        public QuickSearchResultsViewModel Results { get; internal set; }
        public QuickSearchResultsViewModel ObsoleteResults { get; internal set; }

        public string NoResultsString { get; internal set; }
        public bool NoResultsVisible { get { return !string.IsNullOrEmpty(NoResultsString); } }

        public string Title { get; internal set; }

        public bool IsResultsAndSwitcherVisible { get { return IsResultsVisible || IsObsoleteResultsVisible; } }
        /// <summary>
        /// Checks for null because both a fresh QuickSearchResultsViewModel and the message branch
        /// of UpdateResults leave Results null.
        /// </summary>
        public bool IsResultsVisible { get { return Results.Results != null && Results.Results.Any(); } }
        public bool IsObsoleteResultsVisible { get { return ObsoleteResults.Results != null && ObsoleteResults.Results.Any(); } }

        public NavigationBarModel NavigationBarModel { get; set; }

        /// <summary>
        /// Resets to the prompt state before DalViewModel is set, so the empty SearchString from
        /// the reset is not written into the data layer model.
        /// </summary>
        public QuickSearchMobileViewModel(IWorkflowAggregator workflowAggregator, QuickSearchViewModel dalViewModel)
        {
            ResetSearchToInitialState();
            DalViewModel = dalViewModel;
            _workflowAggregator = workflowAggregator;
            SubscribeToDalModelPropertyChanged(dalViewModel);
        }

        /// <summary>
        /// Extracts the property name once, from an expression, so each change event is matched by
        /// a plain string comparison.
        /// </summary>
        private static string ResultViewModelPropertyName = PropertyHelper.ExtractPropertyName((Expression<Func<QuickSearchViewModel, object>>)(x => x.ResultViewModel));

        protected override void DalPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            base.DalPropertyChanged(sender, args);
            if (args.PropertyName == ResultViewModelPropertyName)
            {
                UpdateResults();
            }
        }

        /// <summary>
        /// Rebuilds both result lists from scratch on each call, choosing by the runtime type of
        /// the data layer result. A message clears both lists and shows its text. A real result
        /// converts its active and obsolete items. An exception list stores only its first entry
        /// and leaves both lists null. Any other type throws. All derived properties are raised at
        /// the end so the view rereads them.
        /// </summary>
        internal void UpdateResults()
        {
            var tmpResult = DalViewModel.ResultViewModel;
            Results = new QuickSearchResultsViewModel();
            ObsoleteResults = new QuickSearchResultsViewModel();

            if (tmpResult is QuickSearchMessageViewModel message)
            {
                NoResultsString = message.Content.Message;
                Results.Title = message.Title;
                Results.Results = null;
                ObsoleteResults.Results = null;
            }
            else if (tmpResult is QuickSearchResultViewModel realResult)
            {
                NoResultsString = null;
                Results.Results = realResult.ActiveContent.Select(x => ConvertToLocalModel(x, realResult)).ToList();
                Results.Title = realResult.ActiveTitle;
                ObsoleteResults.Results = realResult.ObsoleteContent.Select(x => ConvertToLocalModel(x, realResult)).ToList();
                ObsoleteResults.Title = realResult.ObsoleteTitle;
            }
            else if (tmpResult is List<ExceptionMessageViewModel> exceptionMessageViewModels)
            {
                // Only index 0 is read, so the list must hold at least one entry.
                ExceptionMessage = exceptionMessageViewModels[0];
            }
            else throw new ArgumentOutOfRangeException($"Unknown type of model: {tmpResult.GetType()}");
            NotifyAllPropertiesChanged();
        }

        /// <summary>
        /// Product items with a replacement show the find-replacement button, hide the image and
        /// get a no-op click. All other items open the selected node through the result's
        /// SelectionChangedCommand. Plain node items take their Description from NodeCategory;
        /// every other item keeps "".
        /// </summary>
        private QuickSearchResultItem ConvertToLocalModel(QuickSearchResultItemViewModel quickSearchResultItemViewModel, QuickSearchResultViewModel realResult)
        {
            var productNode = quickSearchResultItemViewModel as QuickSearchResultProductViewModel;
            var node = quickSearchResultItemViewModel as QuickSearchResultNodeViewModel;

            var imageUrl = AsyncProductAsyncImageNameConverterHelper.GetImagePath(quickSearchResultItemViewModel.ImageName).UriToMobileImagePath();

            var clickable = true;

            QuickSearchResultItem quickSearchResultItem;
            if (productNode != null)
            {
                quickSearchResultItem = new QuickSearchResultProductItem
                {
                    ANSICatalogNumber = productNode.ANSICatalogNumber,
                    ISOCatalogNumber = productNode.ISOCatalogNumber,
                    OrderNumber = productNode.OrderNumber,
                    Grade = productNode.Grade,
                    QuickSearchResultProductViewModel = productNode,
                    ANSICatalogVisible = productNode.ANSICatalogVisible,
                    CustomerPartNumber = productNode.CustomerPartNumber,
                    ISOCatalogVisible = productNode.ISOCatalogVisible,
                    IsButtonVisible = productNode.HasReplacement,
                    IsImageVisible = !productNode.HasReplacement,
                    ButtonCommand = new SimpleCommand(x =>
                    {
                        // Runs the replacement lookup on a long-running task, off the thread that
                        // handles the button command.
                        TaskHelper.StartNewLongRunning(() => productNode.FindReplacementCommand.Execute(null));
                    }),
                    ButtonTitle = Resource.FindReplacement
                };
                // Makes the row and the button exclusive: when a replacement exists, only the
                // button reacts.
                clickable = !productNode.HasReplacement;
            }
            else quickSearchResultItem = new QuickSearchResultItem { IsImageVisible = true };
            quickSearchResultItem.QuickSearchResultItemViewModel = quickSearchResultItemViewModel;
            quickSearchResultItem.Title = quickSearchResultItemViewModel.NodeDescription;
            quickSearchResultItem.Description = "";
            quickSearchResultItem.Image = imageUrl;
            if (clickable) quickSearchResultItem.ClickAction = () => Click(quickSearchResultItemViewModel, realResult);
            else quickSearchResultItem.ClickAction = () => { };
            if (node != null) quickSearchResultItem.Description = node.NodeCategory;
            return quickSearchResultItem;
        }

        /// <summary>
        /// Hands the item to the SelectionChangedCommand of the result it came from, so the data
        /// layer decides where selection leads.
        /// </summary>
        private void Click(QuickSearchResultItemViewModel quickSearchResultItemViewModel, QuickSearchResultViewModel realResult)
        {
            realResult.SelectionChangedCommand.Execute(quickSearchResultItemViewModel);
        }


        /// <summary>
        /// Puts the screen in its idle state: an empty Results list with the generic title, no
        /// obsolete section, an empty search string and the search prompt shown in place of
        /// results.
        /// </summary>
        internal void ResetSearchToInitialState()
        {
            Results = new QuickSearchResultsViewModel { Title = Resource.Result };
            ObsoleteResults = new QuickSearchResultsViewModel { Title = "" };
            SearchString = "";
            NoResultsString = Resource.QuickSearchPrompt;
        }

        IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel
        {
            get { return DalViewModel; }
        }

        /// <summary>
        /// Does nothing below three characters. Otherwise it clears the previous error and message
        /// so the prompt disappears while the search runs, then executes the data layer search. It
        /// awaits the data layer task only when one is exposed. New results come through
        /// DalPropertyChanged and UpdateResults; the final notification only makes the view reread
        /// Results.
        /// </summary>
        public async Task SearchAsync()
        {
            if (!SearchButtonEnabled) return;
            Brand = _workflowAggregator.CurrentBrand;
            ExceptionMessage = null;
            NoResultsString = null;
            OnPropertyChanged("NoResultsString");
            OnPropertyChanged("NoResultsVisible");
            Logger.Log.Info("Quick search for: {0}, {1}", SearchString, Brand);
            DalViewModel.SearchCommand.Execute(null);
            if (DalViewModel.ExecuteAsyncTask != null) await DalViewModel.ExecuteAsyncTask;
            OnPropertyChanged("Results");
        }

        /// <summary>
        /// Raises every derived visibility property together with the lists, because none of them
        /// notify on their own when Results, ObsoleteResults or NoResultsString change.
        /// </summary>
        internal void NotifyAllPropertiesChanged()
        {
            OnPropertyChanged("IsResultsVisible");
            OnPropertyChanged("IsObsoleteResultsVisible");
            OnPropertyChanged("Results");
            OnPropertyChanged("ObsoleteResults");
            OnPropertyChanged("NoResultsVisible");
            OnPropertyChanged("NoResultsString");
            OnPropertyChanged("Title");
            OnPropertyChanged("IsResultsAndSwitcherVisible");
        }
    }
}
