/*
 * Builds the screen model that lists job templates for the industry solution that is open.
 * CreateModel refreshes the DAL view model, builds the navigation bar and a five-column
 * spreadsheet, and then fills the rows from the view model's nodes. The nested Model keeps the
 * spreadsheet, the Open button and the DAL view model in step. It does this by listening for the
 * view model's property changes and by pushing the row the user selects back into
 * SelectedJobTemplate.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.View_Models.IndustrySolution;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.DalExtensions;
using MiviNor.CommonMobile.Events;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.DataContractsInterface;
using MiviNor.Interface;
using MiviNor.Interface.IndustrySolution;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;
using System.ComponentModel;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Presenters.IndustrySolutions
{
    public class IndustrySolutionsJobTemplatesPresenter
    {
        private readonly IWorkflowAggregator _workflowAggregator;
        private readonly IUser _user;
        private readonly INavigationBarModelProducer2 _navigationBarModelProducer;

        public IndustrySolutionsJobTemplatesPresenter(IWorkflowAggregator workflowAggregator, IUser user, NavigationBarModelProducer2 navigationBarModelProducer)
        {
            _workflowAggregator = workflowAggregator;
            _user = user;
            _navigationBarModelProducer = navigationBarModelProducer;
        }

        public Task<IListJobsModelBase> CreateModelAsync(IndustrySolutionTemplatesViewModel industrySolutionTemplatesViewModel)
        {
            // Runs CreateModel through TaskHelper so the caller awaits the model, which may be
            // null when CreateModel catches an exception.
            return TaskHelper.StartNewFromCreateModel<IListJobsModelBase>(() => CreateModel(industrySolutionTemplatesViewModel));
        }

        public ListJobsModelBase<IndustrySolutionTemplatesViewModel> CreateModel(IndustrySolutionTemplatesViewModel industrySolutionTemplatesViewModel)
        {
            try
            {
                // UpdateData refreshes the view model and reports any failure through ex instead
                // of throwing, so the check below decides whether a table is built.
                industrySolutionTemplatesViewModel.UpdateData(out object ex);

                var industrySolutionHandle = _workflowAggregator.Container.Resolve<SearchController>().GetIndustrySolutionHandle();
                // The navigation bar is built at the cursor of the handle's current navigation
                // history.
                var navigationBarModel = _navigationBarModelProducer.GenerateNavigation(industrySolutionHandle, industrySolutionHandle.CurrentNavigationHistory.Cursor);
                NavigationBarModel.ClearForwardActions();

                var model = new Model(_workflowAggregator, this._navigationBarModelProducer)
                {
                    NavigationBarModel = navigationBarModel,
                    DalViewModel = industrySolutionTemplatesViewModel,
                    LoadingMessage = Resource.LoadingJobTemplates
                };

                // On a data error the model keeps only its navigation bar and an error screen;
                // SpreadSheet stays unset and no rows are loaded.
                if (ex != null)
                {
                    model.ExceptionMessage = Bootstrapper.CreateNotificationScreenViewModel(ex);
                    return model;
                }

                // The plain header captions must stay in the same order as the cells that
                // CreateRowColumns builds; the empty last caption is for the details icon column.
                model.SpreadSheet = new SpreadSheetModel(null)
                {
                    Headers = new List<string>
                    {
                        Resource.Image,
                        Resource.JobName,
                        Resource.CreatedDate,
                        Resource.LastModifiedDate,                        
                        ""
                    }
                };

                SetupFilteredHeaders(model.SpreadSheet);

                model.SynchronizeSpreadsheetJobsWithDal();
                return model;
            }
            catch (System.Exception ex)
            {
                // The exception is handed to Bootstrapper and the caller gets null instead of a
                // model.
                Bootstrapper.HandleException(ex);
                return null;
            }

        }



        /// <summary>
        /// Rebuilds Headers2 in the same order as the plain headers, with indexes 0 to 4 taken from
        /// headerCounter. It then switches the spreadsheet to use them. Only the name and the two
        /// date columns can be sorted and filtered, and the dates are typed as Date.
        /// </summary>
        private static void SetupFilteredHeaders(SpreadSheetModel spreadSheet)
        {
            spreadSheet.Headers2.Clear();
            var headerCounter = 0;

            spreadSheet.Headers2.Add(new SpreadSheetHeader(spreadSheet, Resource.Image, headerCounter++, false, ColumnDataType.String));
            spreadSheet.Headers2.Add(new SpreadSheetHeader(spreadSheet, Resource.JobName, headerCounter++, true, ColumnDataType.String) { SortingAvailable = true, FilteringAvailable = true });
            spreadSheet.Headers2.Add(new SpreadSheetHeader(spreadSheet, Resource.CreatedDate, headerCounter++, true, ColumnDataType.Date) { SortingAvailable = true, FilteringAvailable = true });
            spreadSheet.Headers2.Add(new SpreadSheetHeader(spreadSheet, Resource.LastModifiedDate, headerCounter++, true, ColumnDataType.Date) { SortingAvailable = true, FilteringAvailable = true });
            spreadSheet.Headers2.Add(new SpreadSheetHeader(spreadSheet, "", headerCounter++, false, ColumnDataType.String));
            spreadSheet.UseHeaders2 = true;


        }

        /// <summary>
        /// Job-template list model whose only menu entry is an Open button. The button starts
        /// disabled and follows OpenCommand.CanExecute.
        /// </summary>
        public class Model : ListJobsModelBase<IndustrySolutionTemplatesViewModel>
        {
            public ButtonWithImageModel OpenJobButton { get; private set; }
            public Model(IWorkflowAggregator workflowAggregator, INavigationBarModelProducer2 navigationBarModelProducer)
                : base(workflowAggregator)
            {
                // The click starts the open work on a long-running task and returns a completed
                // task at once; progress is shown through LoadingTask and LoadingMessage instead.
                OpenJobButton = new ButtonWithImageModel("/Icons/FromDesktop/jobopen.png", Resource.Open,
                    () =>
                    {
                        LoadingTask = TaskHelper.StartNewLongRunning(() =>
                        {
                            // The current job is recorded before opening so the continuation can
                            // tell whether opening actually switched jobs.
                            var initialJob = _workflowAggregator.User.CurrentJob;
                            DalViewModel.OpenCommand.Execute(null);

                            if (DalViewModel.ExecuteAsyncTask != null)
                               TaskHelper.ContinueWithSynchronously(DalViewModel.ExecuteAsyncTask, (x =>
                              {
                                  // The navigation bar is rebuilt and published only when the
                                  // user's current job changed, by reference, while the command
                                  // ran.
                                  if (initialJob != _workflowAggregator.User.CurrentJob)
                                  {
                                      var industrySolutionHandle = _workflowAggregator.ApplicationContext.GetControllerActivity().SearchActions.GetIndustrySolutionHandle();
                                      var navigationBarModel = navigationBarModelProducer.GenerateNavigation(industrySolutionHandle);
                                      EventAggregator.Hub.PublishAsync(new UpdateNavigationBarEvent(this, navigationBarModel));    // Async call 
                                  }
                              }));


                        });

                        LoadingMessage = DalViewModel.WaitMessage;

                        return TaskHelper.CompletedTask;
                    })
                {
                    Enabled = false,
                    VerticalBarVisible = false,
                    Id = 1
                };

                this.Menu = new List<ButtonWithImageModel> { OpenJobButton };
            }

            /// <summary>
            /// Builds the five cells in header order. Each date cell is made from the date value
            /// but shows it as a short date string, and the last cell is a details icon whose
            /// tooltip is the job description.
            /// </summary>
            protected virtual List<ISpreadSheetCellModel> CreateRowColumns(IJob job)
            {
                var info = job.Info;
                return new List<ISpreadSheetCellModel>
                    {
                        new ImageCellModel(info.ImagePath()),
                        new StringCellModel(info.Title),
                        new StringCellModel(info.DateCreated){StringValue = info.DateCreated.ToShortDateString()},
                        new StringCellModel(info.DateModified){StringValue = info.DateModified.ToShortDateString()},
                        new ImageCellModel("/Icons/FromDesktop/details.png", null, true){Tooltip = info.Description}
                    };
            }

            public override Task OnItemDoubleTap()
            {
                // A double tap does the same as pressing Open, including its asynchronous loading.
                return OpenJobButton.Click();
            }

            public override string GetPromptText()
            {
                return Resource.SelectComponentSoutionJob;
            }

            /// <summary>
            /// Replaces every row with one row per node, in NodesCollection order, and then
            /// refreshes the button and raises change notifications for SpreadSheet and ActiveRow.
            /// </summary>
            public void SynchronizeSpreadsheetJobsWithDal()
            {
                var spreadsheetRows = new List<SpreadSheetRow>();

                foreach (var vm in DalViewModel.NodesCollection)
                {
                    var row = new SpreadSheetRow();
                    row.Columns = CreateRowColumns(vm.Job);
                    PostProcessSpreadSheetRow(row, vm.Job);
                    spreadsheetRows.Add(row);
                }

                SpreadSheet.AllRowsIncludingHidden = spreadsheetRows;

                RefreshButtonState();

                OnPropertyChanged("SpreadSheet");
                OnPropertyChanged("ActiveRow");


                // Removing the handler before adding it means repeated synchronizations leave
                // exactly one subscription.
                DalViewModel.PropertyChanged -= OnDalViewModelPropertyChanged;
                DalViewModel.PropertyChanged += OnDalViewModelPropertyChanged;
            }

            void OnDalViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                if (e.PropertyName == "SelectedJobTemplate")
                {
                    RefreshButtonState();
                }
                else if (e.PropertyName == "ExecuteAsyncTask")
                {
                    // When the view model starts an asynchronous execution, its task and wait
                    // message are mirrored so the screen shows the same loading state.
                    LoadingMessage = DalViewModel.WaitMessage;
                    LoadingTask = DalViewModel.ExecuteAsyncTask;
                }
            }

            protected override void OnActiveJobChanged()
            {
                if (ActiveRow == null)
                    DalViewModel.SelectedJobTemplate = null;
                else
                {
                    // The row's Model is the job; First finds the node whose Job is that same
                    // instance and throws if no node matches.
                    var activeJob = (IJob)ActiveRow.Model;
                    DalViewModel.SelectedJobTemplate = DalViewModel.NodesCollection.First(x => x.Job == activeJob);
                    
                }

                if (SpreadSheet != null && ActiveRow != null)
                {
                    ActiveRow.IsSelected = true;
                }
            }

            private void RefreshButtonState()
            {
                // The button's Enabled state is read from OpenCommand.CanExecute each time the
                // selection or the rows change.
                OpenJobButton.Enabled = DalViewModel.OpenCommand.CanExecute(null);
            }
        }

    }
}
