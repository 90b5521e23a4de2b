/*
 * Shows adapter advisor results as a checkable spreadsheet on a mobile screen, on top of a data
 * view model that does the actual work. Initialize must run after construction: it stores and
 * enters the data view model, builds the one-button menu, mirrors the data model's running task
 * into the loading state, then calls LoadData and builds the navigation bar. LoadData runs on a
 * long-running task. It refreshes the data, converts the assemblies into rows and checks the first
 * row. It also keeps the button's enabled state tied to the selected pre-assembly and raises
 * change notifications on the UI thread.
 */
using System.Collections.Generic;
using System.Linq;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.Interface;
using MiviNor.Client.Infrastructure.View_Models.Items;
using MiviNor.Client.Infrastructure.ViewModels.DataViewModels;
using MiviNor.Common;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using Resource = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.MobilePresenters.Presenters.ToolAdvisor
{
    public class AdapterAdvisorResultsMobileViewModel : ModelBase, IModel, IModelWithDalViewModel
    {
        private readonly INavigationBarModelProducer2 _navigationBarModelProducer2;
        private readonly PreAssembliesToSpreadSheetConverter _preAssembliesToSpreadSheetConverter;
        private IWorkflowAggregator _workflowAggregator;

        public AdapterAdvisorResultsViewModel DalViewModel { get; set; }

        /// <summary>
        /// Explicit interface implementation: exposes the same DalViewModel instance through
        /// IModelWithDalViewModel under the async-enabled interface type.
        /// </summary>
        MiviNor._Stubs.IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel => DalViewModel;

        public NavigationBarModel NavigationBarModel { get; private set; }
        public SpreadSheetModel SpreadSheet { get; set; }
        public List<ButtonWithImageModel> Menu { get; private set; }

        public ButtonWithImageModel AddToToolAssemblyButton { get; set; }

        public AdapterAdvisorResultsMobileViewModel(INavigationBarModelProducer2 navigationBarModelProducer2, PreAssembliesToSpreadSheetConverter preAssembliesToSpreadSheetConverter, IWorkflowAggregator workflowAggregator)
        {
            _navigationBarModelProducer2 = navigationBarModelProducer2;
            _preAssembliesToSpreadSheetConverter = preAssembliesToSpreadSheetConverter;
            _workflowAggregator = workflowAggregator;


            // Starts with an empty table, so SpreadSheet is never null before LoadData swaps in
            // the converted results.
            SpreadSheet = new SpreadSheetModel(new List<SpreadSheetRow>());
        }

        /// <summary>
        /// Call once before LoadData or any button use, because both read DalViewModel and
        /// AddToToolAssemblyButton, which are set here.
        /// </summary>
        public void Initialize(AdapterAdvisorResultsViewModel dalViewModel)
        {
            DalViewModel = dalViewModel;
            DalViewModel.Enter();

            // The action returns the data model's ExecuteAsyncTask right after executing the
            // command, so the caller gets the task the command started. Enabled is only a first
            // value here; LoadData and the selection handler recompute it.
            AddToToolAssemblyButton = new ButtonWithImageModel("/Icons/FromDesktop/theme/jobaddblue.png", Resource.AddToToolAssembly, () =>
            {
                DalViewModel.AddToToolAssemblyCommand.Execute(null);
                return DalViewModel.ExecuteAsyncTask;
            }) { Enabled = DalViewModel.AddToToolAssemblyCommand.CanExecute(null) };

            Menu = new List<ButtonWithImageModel>()
            {
                AddToToolAssemblyButton,
            };

            // Whenever the data model replaces ExecuteAsyncTask, its wait message and task become
            // this model's loading state. The screen then shows progress for command work as well
            // as for LoadData.
            this.SetPropertyChangedHandler(s => DalViewModel.PropertyChanged += s,
                s => DalViewModel.PropertyChanged -= s, (s, e) =>
                {
                    if (e.PropertyName == nameof(AdapterAdvisorResultsViewModel.ExecuteAsyncTask))
                    {
                        LoadingMessage = DalViewModel.WaitMessage;
                        LoadingTask = DalViewModel.ExecuteAsyncTask;
                    }
                });
            LoadData();
            // With no current assembly, NavigationBarModel stays null.
            var currentAssembly = DalViewModel.GetCurrentAssembly();
            if (currentAssembly != null)
            {
                NavigationBarModel = _navigationBarModelProducer2.GenerateNavigation(currentAssembly);
            }
        }

        public virtual void LoadData()
        {
            LoadingMessage = Resource.LoadingData;
            // Assigning the background task to LoadingTask lets the loading indicator run until
            // the whole block below finishes, including any error handling.
            LoadingTask = TaskHelper.StartNewLongRunning(() =>
            {
                try
                {
                    // Failures reported by UpdateData arrive through exceptionMessage rather than
                    // as an exception; thrown exceptions go to the catch below.
                    DalViewModel.UpdateData(out var exceptionMessage, new System.Threading.CancellationTokenSource());
                    ExceptionMessage = exceptionMessage;
                    // With no results the table stays empty and the no-results message stands.
                    if (DalViewModel.AssembliesDataViewModel != null)
                        SpreadSheet = _preAssembliesToSpreadSheetConverter.Convert(DalViewModel.AssembliesDataViewModel);
                    // Rows hidden by filtering are included, so the top result is preselected even
                    // when it is not visible.
                    var firstRow = SpreadSheet?.AllRowsIncludingHidden?.FirstOrDefault();
                    // The first column of every row is taken to be a checkable cell; checking it
                    // selects the first result.
                    if (firstRow != null)
                    {
                        ((CheckableCellModelBase)firstRow.Columns[0]).IsChecked = true;
                    }

                    var assemblies = DalViewModel.AssembliesDataViewModel;
                    if (assemblies != null)
                    {
                        // Recomputes CanExecute each time the selected pre-assembly changes, so
                        // the button follows the user's current selection.
                        assemblies.SetPropertyChangedHandler(s => assemblies.PropertyChanged += s,
                            s => assemblies.PropertyChanged -= s, (s, e) =>
                            {
                                if (e.PropertyName == nameof(PreAssembliesDataViewModel.SelectedPreAssembly))
                                {
                                    AddToToolAssemblyButton.Enabled = DalViewModel.AddToToolAssemblyCommand.CanExecute(null);
                                }
                            });
                    }

                    // Refreshed once after loading, since the new data can change whether the
                    // command can run.
                    AddToToolAssemblyButton.Enabled = DalViewModel.AddToToolAssemblyCommand.CanExecute(null);

                    // This code runs on a background task, so the UI is notified of the new table
                    // and message through the UI thread.
                    TaskHelper.InvokeOnUIThread(() =>
                    {
                        OnPropertyChanged(nameof(SpreadSheet));
                        OnPropertyChanged(nameof(ExceptionMessage));
                    });

                }
                catch (System.Exception e)
                {
                    // Any thrown exception becomes an error view model shown through
                    // ExceptionMessage instead of escaping the task.
                    ExceptionMessage = Bootstrapper.CreateErrorViewModel(e, "", false);
                }
            });
        }

    }
}
