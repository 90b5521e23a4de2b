/*
 * Presents ranked tool results as a spreadsheet for the mobile UI. Initialize enters the data view
 * model, builds the top panel, mirrors the data model's running task into the loading state,
 * starts LoadData and builds the navigation bar from the current assembly. LoadData runs the data
 * update on a long-running task. RegenerateSpreadsheet then turns each ranked item into a row from
 * the visible columns of a result grid built for the data model, and hands the rows to the
 * spreadsheet on the UI thread. The stub subclass replaces LoadData with fixed two-column content
 * after a two-second delay.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.Items;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.CommonMobile.Presenters.ToolAdvisor;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Presenters.AssemblyView.ConverterToSpreadSheet;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using System;
using System.Linq;
using Telerik.Windows.Controls;
using System.Windows;
using MiviNor.Client.UI.Helpers;
using MiviNor._Stubs;

namespace MiviNor.CommonMobile.Presenters.TreeView.RankResults
{
    public class ToolItemsByRankMobileViewModelStub : ToolItemsByRankMobileViewModel
    {
        public ToolItemsByRankMobileViewModelStub(
            INavigationBarModelProducer2 navigationBarModelProducer2,
            TelerikGridToSpreadSheetConverterForToolAdvisor telerikGridToSpreadSheetConverter,
            IWorkflowAggregator workflowAggregator)
            : base(navigationBarModelProducer2, telerikGridToSpreadSheetConverter, workflowAggregator)
        {

        }

        /// <summary>
        /// Sets the same loading message as the base, then fills the headers and two rows directly
        /// without calling the data model's update.
        /// </summary>
        public override void LoadData()
        {
            LoadingMessage = DalViewModel.WaitMessage;
            LoadingTask = TaskHelper.StartNewLongRunning(() =>
            {
                // Blocks the background task for two seconds before the headers and rows are
                // assigned.
                Task.Delay(2000).Wait();
                SpreadSheet.Headers = new[] { "qweasdf asdf asdfasdf asdfasdf asd", "qweqweqwe" };
                SpreadSheet.AllRowsIncludingHidden = new List<SpreadSheetRow>()
                {
                    new SpreadSheetRow()
                    {
                        Columns = new List<ISpreadSheetCellModel>()
                        {
                            new StringCellModel( "zxcd"),
                            new StringCellModel( "zxcd")
                        }
                    },
                    new SpreadSheetRow()
                    {
                        Columns = new List<ISpreadSheetCellModel>()
                        {
                            new StringCellModel( "zxcd"),
                            new StringCellModel( "zxcd")
                        }
                    },
                };
            });
        }
    }



    public class ToolItemsByRankMobileViewModel : ModelBase, IModelWithDalViewModel, IModel
    {
        public ToolItemsByRankViewModel DalViewModel { get; set; }
        public NavigationBarModel NavigationBarModel { get; private set; }
        public SmartSearchTreeViewTopPanel TopPanel { get; set; }

        private readonly INavigationBarModelProducer2 _navigationBarModelProducer2;
        private readonly TelerikGridToSpreadSheetConverterForToolAdvisor _telerikGridToSpreadSheetConverter;
        private readonly IWorkflowAggregator _workflowAggregator;

        /// <summary>
        /// Created empty in the constructor so it is never null before the first load; later loads
        /// replace its rows as a whole rather than editing them.
        /// </summary>
        public SpreadSheetModel SpreadSheet { get; internal set; }

        public ToolItemsByRankMobileViewModel(
            INavigationBarModelProducer2 navigationBarModelProducer2,
            TelerikGridToSpreadSheetConverterForToolAdvisor telerikGridToSpreadSheetConverter,
            IWorkflowAggregator workflowAggregator)
        {
            _navigationBarModelProducer2 = navigationBarModelProducer2;
            _telerikGridToSpreadSheetConverter = telerikGridToSpreadSheetConverter;
            _workflowAggregator = workflowAggregator;

            SpreadSheet = new SpreadSheetModel(new List<SpreadSheetRow>());
        }
        /// <summary>
        /// Must run before LoadData, which reads DalViewModel and its wait message.
        /// </summary>
        public void Initialize(ToolItemsByRankViewModel dalViewModel)
        {
            DalViewModel = dalViewModel;
            DalViewModel.Enter(null);

            // The panel starts on the SeeResults view. Its callback switches the data model to
            // ChangeEntry on a long-running task, tells the panel, and tracks that work as this
            // model's loading task.
            TopPanel = new SmartSearchTreeViewTopPanel(FindView.SeeResults, () => LoadingTask = TaskHelper.StartNewLongRunning(() =>
            {
                DalViewModel.ViewType = FindView.ChangeEntry;
                TopPanel.SetCurrentView(DalViewModel.ViewType);
            }));

            // Whenever the data model publishes a new ExecuteAsyncTask, it becomes this model's
            // loading task, shown with the data model's wait message.
            WeakEventManager.SetPropertyChangedHandler(this,
                e => DalViewModel.PropertyChanged += e,
                e => DalViewModel.PropertyChanged -= e,
                (s, e) =>
                {
                    if (e.PropertyName == nameof(DalViewModel.ExecuteAsyncTask))
                    {
                        LoadingMessage = DalViewModel.WaitMessage;
                        LoadingTask = DalViewModel.ExecuteAsyncTask;
                    }
                });

            LoadData();

            // The navigation bar stays null when the data model has no current assembly.
            var assembly = DalViewModel.GetCurrentAssembly();
            if (assembly != null)
            {
                NavigationBarModel = _navigationBarModelProducer2.GenerateNavigation(assembly);
            }
        }

        /// <summary>
        /// Virtual so subclasses can supply the rows another way.
        /// </summary>
        public virtual void LoadData()
        {
            LoadingMessage = DalViewModel.WaitMessage;
            LoadingTask = TaskHelper.StartNewLongRunning(() =>
            {
                try
                {
                    object exception;
                    var cts = new CancellationTokenSource();
                    // Errors reported through the out value are shown as ExceptionMessage, which
                    // each load overwrites, and the spreadsheet is still regenerated. Thrown
                    // exceptions skip regeneration and become an error view model instead.
                    DalViewModel.UpdateData(out exception, cts);
                    ExceptionMessage = exception;
                    RegenerateSpreadsheet();
                }
                catch (Exception ex)
                {
                    ExceptionMessage = Bootstrapper.CreateErrorViewModel(ex, "", false);
                }
            });
        }

        /// <summary>
        /// With no ranked items the table is emptied and refreshed on the UI thread. Otherwise the columns
        /// come from the grid built for the result view, keeping only visible ones, so the table
        /// matches that grid.
        /// </summary>
        private void RegenerateSpreadsheet()
        {
            // Rows are built on the background thread, and only the final assignment is sent to
            // the UI thread.
            var rows = new List<SpreadSheetRow>();
            if (DalViewModel?.RankedToolItems?.FirstOrDefault() == null)
            {
                TaskHelper.BeginInvokeOnUIThread(() =>
                {
                    SpreadSheet.AllRowsIncludingHidden = rows;
                    SpreadSheet.RefreshVisibleRows();
                });
                return;
            }
            // The grid is local and used only for its column definitions, which drive both the
            // headers and each cell's conversion, so headers and cells stay aligned.
            var grid = new RadTreeListView();
            ToolAdvisorResultGridHelper.CreateResultGrid(grid, DalViewModel);
            var columns = grid.Columns.Where(x => x.IsVisible).ToList();

            // A column without a header gets an empty string.
            SpreadSheet.Headers = columns.Select(x => x.Header?.Content ?? "").ToList();
            FeatureSequencePagePresenter.SetupFilteredHeaders(SpreadSheet, columns);
            foreach (var rankedToolItemViewModel in DalViewModel.RankedToolItems)
            {
                var row = new SpreadSheetRow();

                foreach (var columnDefinition in columns)
                {
                    var spreadsheetContent = _telerikGridToSpreadSheetConverter.CreateCell(columnDefinition,
                        rankedToolItemViewModel);
                    row.Columns.Add(spreadsheetContent);
                }

                // Each row's click selects its own ranked item in the data model and finishes at
                // once.
                row.ClickAction = x =>
                {
                    DalViewModel.SelectedItem = rankedToolItemViewModel;
                    return TaskHelper.CompletedTask;
                };
                rows.Add(row);
            }

            TaskHelper.BeginInvokeOnUIThread(() =>
            {
                SpreadSheet.AllRowsIncludingHidden = rows;
            });
        }

        /// <summary>
        /// Exposes the typed data model through the interface as its async-enabled base type.
        /// </summary>
        IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel => DalViewModel;
    }
}
