/*
 * Builds the model behind a job and folder list screen. Model wraps a JobManagementViewModel: each
 * toolbar button runs one of its commands, usually on a long-running task, and the view model's
 * Jobs tree is mirrored into spreadsheet rows. CreateModel assigns the view model, which
 * subscribes to its PropertyChanged. It then builds an empty spreadsheet, registers the view model
 * as active and calls UpdateData. Changes to Jobs or Title rebuild every row and re-subscribe to
 * each folder level's CollectionChanged, while checkbox changes re-evaluate the button Enabled
 * flags. Close disposes the checkbox selector and drops all collection subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.Generic;
using MiviNor.Client.Infrastructure.ViewModels.Job;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.Interface;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;
using IUser = MiviNor.Interface.IUser;

// ReSharper disable once CheckNamespace
namespace MiviNor.CommonMobile.Presenters.Jobs
{
    /// <summary>
    /// Keeps the user and workflow aggregator passed at construction and produces Model instances
    /// from them; the static GetSharedCell renders the Shared column of every model's grid.
    /// </summary>
    public class ListJobsPresenter
    {
        /// <summary>
        /// Read by CreateModel to choose between the login prompt path and the data loading path; a
        /// null user is treated the same as a guest.
        /// </summary>
        private readonly IUser _user;
        /// <summary>
        /// Supplies the application context, the job list navigation target and the active view
        /// model registration used while a model is created.
        /// </summary>
        private readonly IWorkflowAggregator _workflowAggregator;

        /// <summary>
        /// Screen state for the list. Buttons and Menu are fixed in the constructor, while the
        /// checkbox selector and the spreadsheet generator are created lazily from DalViewModel.
        /// That means DalViewModel must be assigned before either lazy property is first read.
        /// </summary>
        public class Model : ListJobsModelBase<JobManagementViewModel>, IModelWithDalViewModel
        {
            /// <summary>
            /// Every button is assigned once in the constructor and added to Menu. The Enabled
            /// values given there are only initial; RefreshButtonsState later overwrites all of
            /// them from command CanExecute results.
            /// </summary>
            public ButtonWithImageModel NewJobButton { get; private set; }
            public ButtonWithImageModel EditJobButton { get; private set; }
            public ButtonWithImageModel RenameJobButton { get; private set; }
            public ButtonWithImageModel CloseJobButton { get; private set; }
            public ButtonWithImageModel DeleteJobButton { get; private set; }
            public ButtonWithImageModel SendJobButton { get; private set; }
            public ButtonWithImageModel CopyJobButton { get; private set; }
            public ButtonWithImageModel RefreshButton { get; private set; }
            public ButtonWithImageModel NewFolderButton { get; private set; }

            /// <summary>
            /// Opens the add screen through the workflow aggregator directly, unlike NewJobButton,
            /// whose click executes NewJobCommand on a background task.
            /// </summary>
            public Task NewJob()
            {
                return _workflowAggregator.ShowJobAddScreen();
            }

            /// <summary>
            /// Asks each view model command whether it can run, passing a null parameter, and
            /// copies the answer into the matching button; Refresh is forced on. It runs after
            /// every grid rebuild and on each checkbox change, so the buttons track the current
            /// selection.
            /// </summary>
            public void RefreshButtonsState()
            {
                
                NewJobButton.Enabled = DalViewModel.NewJobCommand.CanExecute(null);
                EditJobButton.Enabled = DalViewModel.OpenCommand.CanExecute(null);
                RenameJobButton.Enabled = DalViewModel.RenameJobCommand.CanExecute(null);
                CloseJobButton.Enabled = DalViewModel.CloseCommand.CanExecute(null);
                CopyJobButton.Enabled = DalViewModel.CopyJobCommand.CanExecute(null);
                SendJobButton.Enabled = DalViewModel.SendCopyToCommand.CanExecute(null);
                RefreshButton.Enabled =  true;
                DeleteJobButton.Enabled = DalViewModel.DeleteCommand.CanExecute(null);
                NewFolderButton.Enabled = DalViewModel.NewFolderCommand.CanExecute(null);
            }

            /// <summary>
            /// Multicast delegate collecting one unsubscribe action per subscribed collection. It
            /// starts as a no-op so it can be invoked without a null check; invoking it and then
            /// resetting it to a no-op drops every subscription at once.
            /// </summary>
            private Action _jobsPropertyChangeUnsubscribe = () => { };

            /// <summary>
            /// Click handlers return an already completed task, so a click returns at once. The
            /// real work is exposed through LoadingTask, NonUiLoadingTask or nothing at all,
            /// depending on the button.
            /// </summary>
            public Model(IUser user, IWorkflowAggregator workflowAggregator) : base(workflowAggregator)
            {
                NewJobButton = new ButtonWithImageModel("/Icons/FromDesktop/briefcaseadd.png",
                                                        MiviNor.Common.ClientLocalizableResources.Resource.New,
                                                        () =>
                                                        {
                                                            LoadingMessage =
                                                                MiviNor.Common.ClientLocalizableResources.Resource
                                                                                                            .
                                                                                                            LoadingData;
                                                            // The command runs on a long-running task rather
                                                            // than on the caller's thread; LoadingTask carries
                                                            // it for whatever displays LoadingMessage.
                                                            LoadingTask = TaskHelper.StartNewLongRunning(() =>
                                                            {
                                                                DalViewModel.NewJobCommand.Execute(null);
                                                            });
                                                            return TaskHelper.CompletedTask;
                                                        })
                {
                    Enabled = true,
                    Id = (int) ButtonIds.NewJob
                };


                RenameJobButton = new ButtonWithImageModel("/Icons/FromDesktop/rename.png",
                                                        MiviNor.Common.ClientLocalizableResources.Resource.Rename,
                                                        () =>
                                                        {
                                                            LoadingMessage =
                                                                MiviNor.Common.ClientLocalizableResources.Resource
                                                                                                            .
                                                                                                            LoadingData;
                                                            LoadingTask = TaskHelper.StartNewLongRunning(() =>
                                                            {
                                                                DalViewModel.RenameJobCommand.Execute(null);
                                                            });
                                                            return TaskHelper.CompletedTask;
                                                        }) { Enabled = true, Id = (int) ButtonIds.Rename};

                CopyJobButton = new ButtonWithImageModel("/Icons/FromDesktop/copy.png",
                                                        MiviNor.Common.ClientLocalizableResources.Resource.Copy,
                                                        () =>
                                                        {
                                                             // Unlike the other buttons, CopyJobCommand executes
                                                             // on the clicking thread. The message and task are
                                                             // read from the view model only after Execute
                                                             // returns, so they reflect whatever the command left
                                                             // in WaitMessage and ExecuteAsyncTask.
                                                             DalViewModel.CopyJobCommand.Execute(null);
                                                             LoadingMessage = DalViewModel.WaitMessage;
                                                            LoadingTask = DalViewModel.ExecuteAsyncTask;
                                            
                                                            return TaskHelper.CompletedTask;
                                                        }) { Enabled = false, Id = (int) ButtonIds.CopyJob};


                EditJobButton = new ButtonWithImageModel("/Icons/FromDesktop/jobopen.png",
                                                                MiviNor.Common.ClientLocalizableResources.Resource
                                                                                                                       .Open,
                                                                () =>
                                                                {
                                                                    LoadingMessage = MiviNor.Common.ClientLocalizableResources.Resource.LoadingJob;
                                                                    LoadingTask = 
                                                                        TaskHelper.StartNewLongRunning(() =>
                                                                        {
                                                                            // SelectedJob is dereferenced inside the task, so an
                                                                            // exception from a missing selection surfaces on
                                                                            // LoadingTask rather than in the click handler. The
                                                                            // history flag is set before OpenCommand runs.
                                                                            DalViewModel.SelectedJob.Job.UpdateHistoryNavigation = true;
                                                                            DalViewModel.OpenCommand.Execute(null);
                                                                        });
                                                                    return TaskHelper.CompletedTask;
                                                                })
                {
                    Enabled = false,
                    Id = (int) ButtonIds.OpenJob
                };

                CloseJobButton = new ButtonWithImageModel("/Icons/FromDesktop/briefcaseexit.png",
                                                          MiviNor.Common.ClientLocalizableResources.Resource
                                                                                                          .Close,
                                                          () =>
                                                          {
                                                              // Here the task is started before the message is
                                                              // set, so the close may already be running when
                                                              // LoadingMessage changes.
                                                              var task = TaskHelper.StartNewLongRunning(() =>
                                                              {
                                                                  DalViewModel.CloseCommand.Execute(null);
                                                              });
                                                              LoadingMessage = MiviNor.Common.ClientLocalizableResources.Resource
                                                                                                                        .Close;
                                                              LoadingTask = task;
                                                              return TaskHelper.CompletedTask;
                                                          })
                {
                    Enabled = false,
                    Id = (int) ButtonIds.OpenJob
                };


                DeleteJobButton = new ButtonWithImageModel("/Icons/FromDesktop/delete.png",
                                                           MiviNor.Common.ClientLocalizableResources.Resource
                                                                                                           .Delete,
                                                           () =>
                                                           {


                                                               // The delete task is kept in DeleteTask as well as
                                                               // in LoadingTask, so code outside this handler can
                                                               // await the delete itself.
                                                               DeleteTask = TaskHelper.StartNewLongRunning(() =>
                                                               {
                                                                   DalViewModel.DeleteCommand.Execute(null);
                                                               });

                                                               LoadingMessage = MiviNor.Common.ClientLocalizableResources.Resource
                                                                                                                         .
                                                                                                                         LoadingJobs;
                                                               LoadingTask = DeleteTask;
                                                               return TaskHelper.CompletedTask;
                                                           }) { Enabled = false, Id = (int) ButtonIds.Delete};


                SendJobButton = new ButtonWithImageModel("/Icons/FromDesktop/sendjob.png",
                                                         MiviNor.Common.ClientLocalizableResources.Resource
                                                                                                         .SendCopyTo,
                                                         () =>
                                                         {
                                                             // Sets neither LoadingMessage nor LoadingTask; the
                                                             // send runs as NonUiLoadingTask.
                                                             NonUiLoadingTask = TaskHelper.StartNewLongRunning(() =>
                                                             {
                                                                 DalViewModel.SendCopyToCommand.Execute(null);
                                                             });
                                                             return TaskHelper.CompletedTask;
                                                         })
                {
                    Enabled = false,
                    Id = (int) ButtonIds.SendJob
                };

                RefreshButton = new ButtonWithImageModel("/Icons/FromDesktop/refresh.png",
                                                        MiviNor.Common.ClientLocalizableResources.Resource.Refresh,
                                                        () =>
                                                        {

                                                            LoadingMessage =
                                                                MiviNor.Common.ClientLocalizableResources.Resource
                                                                                                            .
                                                                                                            RefreshingList;
                                                            // The same refreshing text is written to this model
                                                            // and to the view model's WaitMessage, so both
                                                            // display paths show one message.
                                                            DalViewModel.WaitMessage = MiviNor.Common.ClientLocalizableResources.Resource
                                                                                                     .RefreshingList;

                                                            LoadingTask = TaskHelper.StartNewLongRunning(() =>
                                                            {
                                                                DalViewModel.RefreshJobsCommand.Execute(null);
                                                            });
                                                            return TaskHelper.CompletedTask;
                                                        })
                {
                    Enabled = true,
                    Id = (int) ButtonIds.Refresh
                };
                NewFolderButton = new ButtonWithImageModel(Consts.GetDesktopIconPath("newfolder.png"),
                                MiviNor.Common.ClientLocalizableResources.Resource.NewFolder, () =>
                {
                    // This task is not stored in any loading property, so nothing on this model
                    // tracks or awaits the new folder command.
                    TaskHelper.StartNewLongRunning(() =>
                    {
                        DalViewModel.NewFolderCommand.Execute(null);
                    });
                    return TaskHelper.CompletedTask;
                }) { Enabled = true, Id = (int)ButtonIds.NewFolder };
                // Menu order sets the toolbar order, and it differs from the declaration order
                // above: NewFolder comes second and Delete comes last.
                Menu = new List<ButtonWithImageModel>
                {
                    NewJobButton,
                    NewFolderButton,
                    EditJobButton,
                    RenameJobButton,
                    CloseJobButton,
                    CopyJobButton,
                    SendJobButton,
                    RefreshButton,
                    DeleteJobButton
                };
            }

            /// <summary>
            /// Passes straight through to the view model, so it changes whenever the view model's
            /// refresh time changes.
            /// </summary>
            public override DateTime? LastRefreshedDateTime
            {
                get { return DalViewModel.LastRefreshedDateTime; }
            }


            /// <summary>
            /// A double tap runs the same open flow as pressing the Open button, including the
            /// loading message and the history flag.
            /// </summary>
            public override Task OnItemDoubleTap()
            {
                return EditJobButton.Click();
            }
        
            public override string GetPromptText()
            {
                return "";
            }

            public Task DeleteTask { get; set; }

            /// <summary>
            /// Each assignment subscribes DalPropertyChanged to the new view model. CreateModel
            /// assigns it inside the object initializer, so notifications raised by the later
            /// UpdateData call already reach this model.
            /// </summary>
            public override JobManagementViewModel DalViewModel
            {
                get { return base.DalViewModel; }
                set
                {
                    base.DalViewModel = value;
                    SubscribeToDalModelPropertyChanged(DalViewModel);
                }
            }

            private CheckboxCellTemplateSelector<ItemBaseViewModel> _checkableCellTemplateSelector;
            /// <summary>
            /// Created on first read around DalViewModel.SelectedItems. The row callback sets both
            /// SelectedItem and SelectedJob through as casts, so checking a row that is not a
            /// JobItemViewModel leaves SelectedJob null. CheckableStateChanged is wired to
            /// RefreshButtonsState through SetAnyHandler, which passes this model in as the host.
            /// </summary>
            public CheckboxCellTemplateSelector<ItemBaseViewModel> CheckableCellTemplateSelector
            {
                get
                {
                    if (_checkableCellTemplateSelector == null)
                    {

                        var checkableCellTemplateSelector = new CheckboxCellTemplateSelector<ItemBaseViewModel>(DalViewModel.SelectedItems,
                                                                                                                rowModel =>
                                                                                                                {
                                                                                                                    DalViewModel.SelectedItem = rowModel as ItemBaseViewModel;
                                                                                                                    DalViewModel.SelectedJob = rowModel as JobItemViewModel;
                                                                                                                });
                        this.SetAnyHandler(e => checkableCellTemplateSelector.CheckableStateChanged += e,
                                          e => checkableCellTemplateSelector.CheckableStateChanged -= e,
                                          (host, sender, eventArgs) => host.RefreshButtonsState()
                                    );
                        // Stored only after the handler is attached, so the cached selector always
                        // has its state change wiring.
                        _checkableCellTemplateSelector = checkableCellTemplateSelector;
                    }
                    return _checkableCellTemplateSelector;
                }
            }

            /// <summary>
            /// Builds the grid columns in display order: a checkbox column whose key selector
            /// returns true for every row, the title tree column, two dates as short date strings,
            /// two author columns, the shared and lock icons, and notes. It is virtual so that a
            /// derived model can supply other columns.
            /// </summary>
            protected virtual List<SpreadsheetColumnDefinition<ItemBaseViewModel>> GetSpreadsheetColumnDefinitions()
            {
                return new List<SpreadsheetColumnDefinition<ItemBaseViewModel>>
                {
                    new SpreadsheetColumnDefinition<ItemBaseViewModel>(x => true)
                    {
                        Header = "",
                        IsVisible = true,
                        CellTemplateSelector = CheckableCellTemplateSelector
                    },
                    new SpreadsheetColumnDefinition<ItemBaseViewModel>( x=> x.Title)
                    {
                        Header = MiviNor.Common.ClientLocalizableResources.Resource.Name,
                        IsVisible = true,
                        IsFilterable = true,
                        IsSortable = true,
                        IsCollapsable = true,
                        CellTemplateSelector = new GenericCellTemplateSelector(parameters =>
                            {
                                // The title cell shows a dropdown only for a folder whose
                                // ChildrenModels is non-null and not empty. For example, a folder
                                // with three children starts Collapsed, while an empty folder or a
                                // job row gets Hidden. DeepLevel carries the row's nesting depth
                                // into the cell.
                                var itemBaseViewModel = (ItemBaseViewModel)parameters.DalRowModel;                  
                                var folder = itemBaseViewModel as FolderViewModel;
                                var hasChildren = itemBaseViewModel is FolderViewModel
                                    && folder.ChildrenModels?.Any() == true;

                                return new FirstCellModel(itemBaseViewModel.Title,
                                    hasChildren
                                        ? DropDownState.Collapsed
                                        : DropDownState.Hidden, parameters.DeepLevel)
                                {
                                    Image =
                                        itemBaseViewModel.ImageUri.UriToMobileImagePath(),
                                    IsCurrent = itemBaseViewModel.IsCurrent
                                };
                            })
                             { CanRegenerateOnPropertyChange = true }
                    },
                    new SpreadsheetColumnDefinition<ItemBaseViewModel>(  x=> x.CreatedDate)
                    {
                        Header =
                            MiviNor.Common.ClientLocalizableResources.Resource.CreatedDate,
                        IsVisible = true,
                        IsFilterable = true,
                        IsSortable = true, FilterDataType = ColumnDataType.Date,
                        CellTemplateSelector = StringCellTemplateSelector.Create<DateTime>(x => x.ToShortDateString())
                    },
                    new SpreadsheetColumnDefinition<ItemBaseViewModel>(  x=> x.ModifiedDate)
                    {
                        Header =
                            MiviNor.Common.ClientLocalizableResources.Resource.LastModifiedDate,
                        IsVisible = true,
                        IsFilterable = true,
                        IsSortable = true, FilterDataType = ColumnDataType.Date,
                        CellTemplateSelector = StringCellTemplateSelector.Create<DateTime>(x => x.ToShortDateString())
                    },
                     new SpreadsheetColumnDefinition<ItemBaseViewModel>("CreatedBy")
                    {
                        Header =
                            MiviNor.Common.ClientLocalizableResources.Resource.Author,
                        IsVisible = true,
                        IsFilterable = true,
                        IsSortable = true,
                        CellTemplateSelector = new StringCellTemplateSelector()
                    },
                    new SpreadsheetColumnDefinition<ItemBaseViewModel>("LastModifiedBy")
                    {
                        Header =
                            MiviNor.Common.ClientLocalizableResources.Resource.LastModifiedBy,
                        IsFilterable = true,
                        IsSortable = true,
                        CellTemplateSelector = new StringCellTemplateSelector()
                    },
                     new SpreadsheetColumnDefinition<ItemBaseViewModel>("LastModifiedBy")
                    {
                        Header =
                            MiviNor.Common.ClientLocalizableResources.Resource.Shared,
                        IsFilterable = true,
                        IsSortable = true,
                        CellTemplateSelector = new GenericCellTemplateSelector((dalRow, column) =>GetSharedCell((ItemBaseViewModel)dalRow))
                    },
                    new SpreadsheetColumnDefinition<ItemBaseViewModel>("Notes")
                    {
                        Header =
                            MiviNor.Common.ClientLocalizableResources.Resource.Notes,
                        IsVisible = true,
                        IsFilterable = true,
                        IsSortable = true,
                        CellTemplateSelector = new StringCellTemplateSelector()
                    }

                };
            }

            /// <summary>
            /// Cached generator, built once from the view model and the column list.
            /// </summary>
            private SpreadsheetFromDalModelCreator<ItemBaseViewModel> _spreadSheetGenerator;

            internal SpreadsheetFromDalModelCreator<ItemBaseViewModel> SpreadSheetGenerator
            {
                get
                {
                    if (_spreadSheetGenerator == null)
                    {
                        // The first read calls GetSpreadsheetColumnDefinitions, which in turn
                        // creates CheckableCellTemplateSelector, so DalViewModel must already be
                        // set. UpdateGridWhenPropertyChanges lets the generator update cells when
                        // row items change their properties.
                        _spreadSheetGenerator = new SpreadsheetFromDalModelCreator<ItemBaseViewModel>(DalViewModel,
                                                                                                      GetSpreadsheetColumnDefinitions())
                        {
                            UpdateGridWhenPropertyChanges = true
                        };
                        // The null-conditional call lets row clicks do nothing once Close has
                        // disposed the selector and cleared the field.
                        _spreadSheetGenerator.RowClickAction = row =>
                        {
                            _checkableCellTemplateSelector?.HandleSelectionOnRowClick(row);
                            return TaskHelper.CompletedTask;
                        };

                    }
                    return _spreadSheetGenerator;
                }
            }

            /// <summary>
            /// Rebuilds the grid from the whole Jobs tree each time. Rows are cleared first, so a
            /// null Jobs leaves an empty grid instead of stale rows. After rebuilding, the view
            /// model's selected job is reapplied, collection subscriptions are renewed, buttons are
            /// refreshed and SpreadSheet is announced.
            /// </summary>
            public void SynchronizeSpreadsheetJobsWithDal()
            {
                SpreadSheet.AllRowsIncludingHidden = new List<SpreadSheetRow>();
                if (DalViewModel.Jobs != null)
                {
                    SpreadSheet.AllRowsIncludingHidden =
                        SpreadSheetGenerator.CreateSpreadsheetRowsFromListOfKeyValueModels(DalViewModel.Jobs, null);
                    SyncSelectedJobFromDal();
                }
                // Called even when Jobs is null, so the subscriptions to the old collections are
                // still removed.
                SubscribeToFolderPropertyChange(DalViewModel.Jobs);
                RefreshButtonsState();
                OnPropertyChanged("SpreadSheet");
            }

            /// <summary>
            /// Pushes the view model's SelectedJob into the checkbox column so the grid marks that
            /// single node.
            /// </summary>
            public void SyncSelectedJobFromDal()
            {
                CheckableCellTemplateSelector.SelectSingleNodeOnDalSynchronization(DalViewModel.SelectedJob);
            }

            /// <summary>
            /// The base handler runs first. Jobs resets the selection and rebuilds the grid,
            /// SelectedJob only re-marks the selection, IsItemsSourceEmpty is re-raised for
            /// bindings, and Title triggers a full rebuild. Other property names are left to the
            /// base handler.
            /// </summary>
            protected override void DalPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
            {
                base.DalPropertyChanged(sender, propertyChangedEventArgs);
                
                if (propertyChangedEventArgs.PropertyName == "Jobs")
                {
                    // The selection is cleared before rebuilding, so the old items are not
                    // reselected in the new rows when SyncSelectedJobFromDal runs inside the
                    // rebuild.
                    DalViewModel.SelectedItems.Clear();
                    DalViewModel.SelectedItem = null;
                    DalViewModel.SelectedJob = null;
                    SynchronizeSpreadsheetJobsWithDal();
                }
                else if (propertyChangedEventArgs.PropertyName == "SelectedJob")
                {
                    SyncSelectedJobFromDal();
                }
                    else if (propertyChangedEventArgs.PropertyName == "IsItemsSourceEmpty")
                {
                    OnPropertyChanged("IsItemsSourceEmpty");
                }
                    else if (propertyChangedEventArgs.PropertyName == "Title")
                {
                    SynchronizeSpreadsheetJobsWithDal();
                }

            }
            /// <summary>
            /// Drops every earlier collection subscription before subscribing again, so repeated
            /// rebuilds never stack handlers; a null collection leaves nothing subscribed.
            /// </summary>
            private void SubscribeToFolderPropertyChange(ObservableCollection<ItemBaseViewModel> items)
            {
                _jobsPropertyChangeUnsubscribe();
                _jobsPropertyChangeUnsubscribe = () => { };
                if (items== null)
                    return;
                SubscribeToFolderPropertyChangeRecursive(items);
            }

            /// <summary>
            /// Subscribes to this collection and, recursively, to each FolderViewModel's
            /// ChildrenModels at any depth. For example, a root holding two folders, one of which
            /// contains a subfolder, gets four subscriptions and adds four unsubscribe actions. A
            /// change at any level rebuilds the entire grid.
            /// </summary>
            private void SubscribeToFolderPropertyChangeRecursive(ObservableCollection<ItemBaseViewModel> items)
            {
                _jobsPropertyChangeUnsubscribe += this.SetListChangedHandler(e => items.CollectionChanged += e,
                    e => items.CollectionChanged -= e,
                    (host, s, e) => host.SynchronizeSpreadsheetJobsWithDal());
                foreach (var folderViewModel in items.OfType<FolderViewModel>())
                {
                    SubscribeToFolderPropertyChangeRecursive(folderViewModel.ChildrenModels);
                }
    
            }

            /// <summary>
            /// Disposes and clears the checkbox selector, so a later read of
            /// CheckableCellTemplateSelector creates a new one. It then unsubscribes from all job
            /// collections before the base close runs.
            /// </summary>
            public override Task Close()
            {
                if (_checkableCellTemplateSelector != null)
                {
                    _checkableCellTemplateSelector.Dispose();
                    _checkableCellTemplateSelector = null;
                }
                _jobsPropertyChangeUnsubscribe();
                _jobsPropertyChangeUnsubscribe = () => { };
                return base.Close();
            }

            /// <summary>
            /// The value is read from the view model; DalPropertyChanged re-raises its change
            /// notification under the same name.
            /// </summary>
            public override bool IsItemsSourceEmpty
            {
                get
                {
                    return DalViewModel.IsItemsSourceEmpty;
                }
                set
                {
                }
            }

            /// <summary>
            /// Values count from zero, so Default is 0, NewJob is 1 and NewFolder is 8; the buttons
            /// store them as int Ids.
            /// </summary>
            public enum ButtonIds
            {
                Default,
                NewJob,
                OpenJob,
                CopyJob,
                SendJob,
                Refresh,
                Delete,
                Rename,
                NewFolder
            }
        }

        /// <summary>
        /// Builds two image cells: a shared icon when IsShared is set, and a padlock with
        /// LockedByUserName as tooltip only when IsLocked equals true, with blank images otherwise.
        /// The filter text is Yes or No based on IsShared alone, so filtering this column ignores
        /// the lock state.
        /// </summary>
        internal static MultiImageCellModel GetSharedCell(ItemBaseViewModel info)
        {
            var sharedListCell = new[]
                {
                    info.IsShared
                        ? new ImageCellModel("/Icons/FromDesktop/sharedok.png")
                        : new ImageCellModel(),
                    info.IsLocked != true
                        ? new ImageCellModel()
                        : new ImageCellModel("/Icons/FromDesktop/padlock.png")
                        {
                            Tooltip = info.LockedByUserName
                        }
                };
            return new MultiImageCellModel(sharedListCell)
            {
                StringValueForFilter = info.IsShared
                    ? MiviNor.Common.ClientLocalizableResources.Resource.Yes
                    : MiviNor.Common.ClientLocalizableResources.Resource.No
            };
        }

        /// <summary>
        /// Only stores its arguments; no model or view model exists until CreateModel is called.
        /// </summary>
        public ListJobsPresenter(IUser user, IWorkflowAggregator workflowAggregator)
        {
            _user = user;
            _workflowAggregator = workflowAggregator;
        }

        /// <summary>
        /// Runs CreateModel through TaskHelper.StartNewFromCreateModel. The result can be null,
        /// because CreateModel returns null after handling an exception.
        /// </summary>
        public async Task<IListJobsModelBase> CreateModelAsync()
        {
            
            var model = await TaskHelper.StartNewFromCreateModel<IListJobsModelBase>(
                () => CreateModel());

            return model;
            
        }

        /// <summary>
        /// Same as the other overload, but it wraps a view model supplied by the caller instead of
        /// creating a new one.
        /// </summary>
        public async Task<IListJobsModelBase> CreateModelAsync(JobManagementViewModel dalViewModel)
        {
            return await TaskHelper.StartNewFromCreateModel(
                () => CreateModel(dalViewModel));
        }
        /// <summary>
        /// Creates a new JobManagementViewModel from the aggregator's application context and hands
        /// it to the overload that builds the model.
        /// </summary>
        public IListJobsModelBase CreateModel()
        {
            var dalViewModel = new JobManagementViewModel(_workflowAggregator.ApplicationContext);
            return CreateModel(dalViewModel);
        }

        /// <summary>
        /// The order matters: assign the view model (which subscribes), return early for guests,
        /// reset the current job, build an empty grid, register the view model as active, clear the
        /// selection, then load data.
        /// </summary>
        public IListJobsModelBase CreateModel(JobManagementViewModel dalViewModel)
        {
            try
            {
                // The navigation bar's action shows the job list screen and has one title item.
                // DalViewModel is assigned in the same initializer, which triggers the setter's
                // subscription.
                var model = new Model(_user, _workflowAggregator)
                {
                    NavigationBarModel = new NavigationBarModel(() =>
                    {
                        _workflowAggregator.ShowJobListScreen();

                    })
                    {
                        NewUINavigation = true,
                        Items =
                        {
                            new NavigationBarItem()
                            {
                                Text =
                                    MiviNor.Common.ClientLocalizableResources.Resource.
                                                                                  JobWelcomePageTitle,
                            }
                        }
                    },
                    DalViewModel = dalViewModel
                };




                // Guests and a missing user get a model that prompts for login, with New disabled.
                // This path returns before the spreadsheet is built or any data is loaded.
                if (_user == null || _user.IsGuest)
                {
                    model.PromptUserToLogIn = true;
                    model.NewJobButton.Enabled = false;
                    return model;
                }



                // When a job is current, its tool assembly is cleared and history navigation is
                // flagged before the list loads.
                if (_workflowAggregator.ApplicationContext.GetCurrentJob() != null)
                {
                    _workflowAggregator.ApplicationContext.GetCurrentJob().CurrentToolAssembly = null;
                    _workflowAggregator.ApplicationContext.GetCurrentJob().UpdateHistoryNavigation = true;
                }
                // An empty spreadsheet is built first, so the grid exists before entering the view
                // model or UpdateData raises Jobs and fills it through SynchronizeSpreadsheetJobsWithDal.
                model.SpreadSheet = model.SpreadSheetGenerator.CreateSpreadsheetFromListOfKeyValueModels(
                    new List<ItemBaseViewModel>());
                // The view model is registered as active before the selection is reset and
                // UpdateData runs.
                _workflowAggregator.SetActiveViewModelForDal(model.DalViewModel);
                model.DalViewModel.SelectedItem = null;
                object ex;


                // UpdateData reports failure through ex instead of throwing. A non-null ex becomes
                // ExceptionMessage, and the model is still returned on both paths.
                model.DalViewModel.UpdateData(out ex);
                if (ex != null)
                {
                    model.ExceptionMessage = Bootstrapper.CreateNotificationScreenViewModel(ex);
                    return model;
                }

                return model;
            }
            catch (Exception ex)
            {
                // Any exception thrown while building the model is handed to
                // Bootstrapper.HandleException, and null is returned, so callers of both
                // CreateModel overloads must handle a null result.
                Bootstrapper.HandleException(ex);
                return null;
            }
        }
    }
}
