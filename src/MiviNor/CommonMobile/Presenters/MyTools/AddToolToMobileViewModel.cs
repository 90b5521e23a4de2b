/*
 * Wraps an add-tool-to data view model for the mobile screen: it shows the data model's Jobs as
 * spreadsheet rows and passes the row the user picks back as its selected job. Initialize must run
 * before anything else, because DalViewModel is set only there. Initialize wires the commands,
 * subscribes to the data model, builds the sheet and calls Enter. Close undoes those
 * subscriptions, calls Leave and closes the dialog. Replacing Jobs or changing its contents
 * rebuilds the rows. While the data model's ExecuteAsyncTask is still running, the rebuild is held
 * back by a flag and done once that task finishes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor._Stubs;

namespace MiviNor.CommonMobile.Presenters.MyTools
{
    public class AddToolToMobileViewModel : ModelBase, IAddToolToMobileViewModel, IModelWithDalViewModel
    {
        /// <summary>
        /// Property name matched in DalPropertyChanged so the OK button follows the data model's
        /// CanExecuteConfirm.
        /// </summary>
        private static readonly string CanExecuteConfirmPropertyName = "CanExecuteConfirm";
        private SpreadSheetRow _selectedJob;

        private IContext _context;

        public IAddToolToViewModel DalViewModel { get; set; }

        public SpreadSheetModel SpreadSheet { get; set; }

        public SpreadSheetRow SelectedJob
        {
            get { return _selectedJob; }
            set
            {
                // A null assignment is ignored, so the last selection stays. Every row, hidden
                // ones included, gets IsSelected true only if it is the chosen row, which leaves
                // one row marked. A row whose model is not a JobItemViewModel hands null to the
                // data model through the as cast.
                if (value != null)
                {
                    _selectedJob = value;
                    SpreadSheet.AllRowsIncludingHidden.ForEach(row => row.IsSelected = _selectedJob == row );
                    DalViewModel.SelectedJob = value.Model as Client.Infrastructure.ViewModels.Job.JobItemViewModel;
                    OnPropertyChanged("SelectedJob");
                }
            }
        }

        public string WindowTitle { get { return this.DalViewModel.Caption; } }

        public string MessageForUser { get { return this.DalViewModel.MessageForUser; } }

        public bool IsItemsSourceEmpty
        {
            get
            {
                // Reports false while the data model is busy, so the empty-list state is not shown
                // during loading. Otherwise it is true for null Jobs or zero jobs.
                if (DalViewModel.IsBusy)
                {
                    return false;
                }

                return DalViewModel.Jobs == null || DalViewModel.Jobs.Count == 0;
            }
        }

        public string OkButtonTitle { get { return Resource.Confirm; } }

        public ICommand OkButtonCommand { get; set; }

        private bool _okButtonEnabled;

        public bool OkButtonEnabled
        {
            get { return _okButtonEnabled;  }
            set
            {
                if (_okButtonEnabled == value)
                {
                    return;
                }
                _okButtonEnabled = value;
                OnPropertyChanged("OkButtonEnabled");
            }
        }

        public string CancelButtonTitle { get { return Resource.Cancel; } }

        public ICommand CancelButtonCommand { get; set; }

        public bool CancelButtonEnabled { get { return true; } }

        public AddToolToMobileViewModel(IContext context)
        {
            _context = context;
        }

        public void Initialize(IAddToolToViewModel addToolToViewModel)
        {
            this.DalViewModel = addToolToViewModel;
            // OK runs the data model's own ConfirmCommand, so confirming happens on the data
            // model. Cancel only closes the screen.
            this.CancelButtonCommand = new SimpleCommand(x => this.Close());
            this.OkButtonCommand = this.DalViewModel.ConfirmCommand;

            this.SubscribeToDalModelPropertyChanged(this.DalViewModel);
            // The sheet is built from the Jobs present now, before the PropertyChanged handler is
            // attached and before Enter is called.
            this.CreateSpreadSheet();
            ((INotifyPropertyChanged)this.DalViewModel).PropertyChanged += this.DalViewModelOnPropertyChanged;
            DalViewModel.Enter();
        }

        protected override void DalPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if(args.PropertyName == CanExecuteConfirmPropertyName)
            {
                OkButtonEnabled = DalViewModel.CanExecuteConfirm;
            }
        }

        /// <summary>
        /// Detaches from the last hooked Jobs collection and from the data model's property changes
        /// before Leave, so no rebuild runs for a closed screen. The popup service then closes the
        /// dialog that belongs to this data model.
        /// </summary>
        public override Task Close()
        {
            base.Close();
            if (_jobs != null)
            {
                _jobs.CollectionChanged -= DalViewModel_Jobs_CollectionChanged;
            }
            ((INotifyPropertyChanged)this.DalViewModel).PropertyChanged -= this.DalViewModelOnPropertyChanged;
            this.DalViewModel.Leave();
            _context.Get<IWindowPopupService>().CloseDialog(DalViewModel);
            return TaskHelper.CompletedTask;
        }

        private void CreateSpreadSheet()
        {
            // The sheet gets its columns from an empty list; FillSpreadSheet then supplies the
            // rows.
            SpreadSheet = SpreadSheetGenerator.CreateSpreadsheetFromListOfKeyValueModels(new List<ItemBaseViewModel>());
            FillSpreadSheet();
        }

        private void DalViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == "Jobs")
            {
                // The whole Jobs collection was replaced, so the rows are rebuilt and the new
                // collection gets hooked.
                this.ScheduleRefreshJobs();
            }
            else if (propertyChangedEventArgs.PropertyName == "ExecuteAsyncTask")
            {
                // A new background task gets a continuation that runs any rebuild held back while
                // the task ran.
                this.DalViewModel.ExecuteAsyncTask.ContinueWithSynchronously(this.ExecuteAsyncTaskFinished);
            }
        }

        private void ExecuteAsyncTaskFinished(Task task)
        {
            // Rebuilds only when a refresh was held back, and clears the flag first. A task that
            // changed no jobs therefore costs nothing.
            if (_jobsRefreshed)
            {
                _jobsRefreshed = false;
                this.FillSpreadSheet();
            }
        }

        private void ScheduleRefreshJobs()
        {
            // If two job changes arrive while the task is running, the flag is set twice but only
            // one rebuild follows, in ExecuteAsyncTaskFinished.
            if (this.DalViewModel.ExecuteAsyncTask != null && !this.DalViewModel.ExecuteAsyncTask.IsCompleted)
            {
                this._jobsRefreshed = true;
                return;
            }

            this.FillSpreadSheet();
        }



        /// <summary>
        /// Set when a job change arrives while ExecuteAsyncTask is running; read and cleared only
        /// in ExecuteAsyncTaskFinished.
        /// </summary>
        bool _jobsRefreshed;
        private void DalViewModel_Jobs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ScheduleRefreshJobs();
        }

        /// <summary>
        /// Six columns, all visible and filterable: name, created and modified dates as short
        /// dates, creator, last modifier and shared state. The shared cell comes from the job list
        /// presenter.
        /// </summary>
        protected virtual List<SpreadsheetColumnDefinition<ItemBaseViewModel>> GetSpreadsheetColumnDefinitions()
        {
            return new List<SpreadsheetColumnDefinition<ItemBaseViewModel>>
                   {
                       new SpreadsheetColumnDefinition<ItemBaseViewModel>(x => x.Title)
                       {
                           Header = Resource.Name,
                           IsVisible = true,
                           IsFilterable = true,
                           CellTemplateSelector = new GenericCellTemplateSelector(parameters =>
                           {
                                ItemBaseViewModel fileInfoWrapped = (ItemBaseViewModel)parameters.DalRowModel;
                                var folderViewModel = fileInfoWrapped as FolderViewModel;
                               // A folder shows as expanded only when its children are already
                               // loaded. Any other item, or a folder without loaded children,
                               // shows as collapsed.
                               bool isLoaded = folderViewModel is FolderViewModel && folderViewModel.ChildrenModels?.Any() == true;
                               return new FirstCellModel(fileInfoWrapped.Title, isLoaded ? DropDownState.Expanded : DropDownState.Collapsed, parameters.DeepLevel) { Image = fileInfoWrapped.ImageUri.UriToMobileImagePath() };
                           })
                       },
                       new SpreadsheetColumnDefinition<ItemBaseViewModel>(x => x.CreatedDate)
                       {
                           Header = Resource.CreatedDate,
                           IsVisible = true,
                           IsFilterable = true,
                           FilterDataType = ColumnDataType.Date,
                           CellTemplateSelector = StringCellTemplateSelector.Create<DateTime>(x => x.ToShortDateString())
                       },
                       new SpreadsheetColumnDefinition<ItemBaseViewModel>(x => x.ModifiedDate)
                       {
                           Header = Resource.LastModifiedDate,
                           IsVisible = true,
                           IsFilterable = true,
                           FilterDataType = ColumnDataType.Date,
                           CellTemplateSelector = StringCellTemplateSelector.Create<DateTime>(x => x.ToShortDateString())
                       },
                       new SpreadsheetColumnDefinition<ItemBaseViewModel>("CreatedBy")
                       {
                           Header = Resource.CreatedBy,
                           IsVisible = true,
                           IsFilterable = true,
                           CellTemplateSelector = new StringCellTemplateSelector()
                       },
                       new SpreadsheetColumnDefinition<ItemBaseViewModel>("LastModifiedBy")
                       {
                           Header = Resource.LastModifiedBy,
                           IsVisible = true,
                           IsFilterable = true,
                           CellTemplateSelector = new StringCellTemplateSelector()
                       },
                       new SpreadsheetColumnDefinition<ItemBaseViewModel>("IsShared")
                       {
                           Header = Resource.Shared,
                           IsVisible = true,
                           IsFilterable = true,
                           CellTemplateSelector = new GenericCellTemplateSelector((dalRow, column) => Jobs.ListJobsPresenter.GetSharedCell((ItemBaseViewModel)dalRow))
                       }
                   };
        }

        internal SpreadsheetFromDalModelCreator<ItemBaseViewModel> SpreadSheetGenerator
        {
            get
            {
                if (_spreadSheetGenerator == null)
                {
                    // Built lazily on first use, with the column definitions taken once at that
                    // time. Clicking a row sets SelectedJob, which updates the row marks and the
                    // data model.
                    _spreadSheetGenerator = new SpreadsheetFromDalModelCreator<ItemBaseViewModel>(null, this.GetSpreadsheetColumnDefinitions());
                    _spreadSheetGenerator.RowClickAction = row =>
                    {
                        SelectedJob = row;
                        return TaskHelper.CompletedTask;
                    };
                }
                return _spreadSheetGenerator;
            }
        }

        private SpreadsheetFromDalModelCreator<ItemBaseViewModel> _spreadSheetGenerator;


        /// <summary>
        /// The collection whose CollectionChanged handler is attached, kept so FillSpreadSheet and
        /// Close can detach it.
        /// </summary>
        ObservableCollection<ItemBaseViewModel> _jobs;
        private void FillSpreadSheet()
        {
            // The old collection is detached before the current Jobs is attached. When both are
            // the same collection, this keeps exactly one handler, so repeated fills do not pile
            // up handlers.
            if (_jobs != null)
            {
                _jobs.CollectionChanged -= this.DalViewModel_Jobs_CollectionChanged;
            }
            // Rows are cleared first, so a null Jobs leaves an empty sheet.
            SpreadSheet.AllRowsIncludingHidden.Clear();
            if (this.DalViewModel.Jobs != null)
            {
                this.DalViewModel.Jobs.CollectionChanged += this.DalViewModel_Jobs_CollectionChanged;
                this._jobs = this.DalViewModel.Jobs;
                try
                {

                    // The generated rows replace the whole row list rather than being merged into
                    // it.
                    SpreadSheet.AllRowsIncludingHidden = SpreadSheetGenerator.CreateSpreadsheetRowsFromListOfKeyValueModels(this.DalViewModel.Jobs, SpreadSheet);
                }
                catch(InvalidOperationException)
                {
                    //this happens when sheet is being cleared, but if we skip this then rows to not change and sheet doesn't refresh
                    return;
                }
            }

            // Visible rows are recomputed from the new full list. IsItemsSourceEmpty is raised
            // again because it depends on Jobs.
            SpreadSheet.RefreshVisibleRows();
            this.OnPropertyChanged("IsItemsSourceEmpty");
        }
        /// <summary>
        /// The interface view returns the same data model, typed as IAsyncEnabledViewModel.
        /// </summary>
        IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel
        {
            get
            {
                return this.DalViewModel;
            }
        }

    }
}
