/*
 * Builds the mobile screen model that lists a job's features in a spreadsheet and exposes edit,
 * copy, rename, details and delete actions. The presenter creates a JobFeaturesViewModel for the
 * job, wraps it in a nested Model, subscribes the model to the view model's property changes,
 * publishes a navigation bar update and then builds the spreadsheet. Each menu button forwards to
 * a command on DalViewModel, mostly on long-running tasks, and tracks the resulting work through
 * LoadingTask, NonUiLoadingTask or BackgroundAction, which Close waits for. Checkbox selection
 * writes into DalViewModel.SelectedItems, and every checkbox change re-evaluates which buttons are
 * enabled. CreateSpreadSheet must run before RegenerateRows, because it creates the row generator
 * that RegenerateRows reuses when Features is replaced or a rename finishes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MiviNor._Stubs;
using MiviNor.Brands;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Converters;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.ViewModels.Job;
using MiviNor.CommonMobile;
using MiviNor.CommonMobile.DalExtensions;
using MiviNor.CommonMobile.Events;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.Jobs.ToolAssembliesForJob;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.CommonMobile.Presenters.TreeView;
using MiviNor.CommonMobile.Presenters.User;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core.Helpers;
using MiviNor.Interface;
using MiviNor.MobilePresenters.ComponentsOverrides.SpreadSheet.SpreadsheetTemplates;
using MiviNor.MobilePresenters.Helpers;
using MiviNor.MobilePresenters.Models.UiModelsBase;

namespace MiviNor.MobilePresenters.Presenters.Jobs
{
    public class FeaturesForJobPresenter
    {
        /// <summary>
        /// Handed only to each JobFeaturesViewModel created by CreateModel(IJob).
        /// </summary>
        private readonly IActivity _activity;
        private readonly IRenameDialog _renameDialog;
        /// <summary>
        /// Supplies the ApplicationContext for new view models and is passed on to each Model,
        /// whose name cells use its CurrentBrand for fallback images.
        /// </summary>
        private readonly IWorkflowAggregator _workflowAggregator;
        /// <summary>
        /// Asked for a fresh navigation bar model for the job each time a screen model is created.
        /// </summary>
        private readonly NavigationBarModelProducer2 _navigationBarModelProducer;

        public FeaturesForJobPresenter(IActivity activity, IRenameDialog renameDialog, IWorkflowAggregator workflowAggregator, NavigationBarModelProducer2 navigationBarModelProducer)
        {
            _activity = activity;
            _renameDialog = renameDialog;
            _workflowAggregator = workflowAggregator;
            _navigationBarModelProducer = navigationBarModelProducer;
        }

        /// <summary>
        /// Wraps the synchronous CreateModel(IJob) in a task through
        /// TaskHelper.StartNewFromCreateModel; the task's result follows the same failure rules as
        /// CreateModel(JobFeaturesViewModel).
        /// </summary>
        public Task<Model> CreateModelAsync(IJob job)
        {
            return TaskHelper.StartNewFromCreateModel(() => CreateModel(job));
        }

        /// <summary>
        /// Builds a new view model from the application context, activity and job, then delegates,
        /// so each call gets its own independent view model.
        /// </summary>
        public Model CreateModel(IJob job)
        {
            var dalViewModel = new JobFeaturesViewModel(_workflowAggregator.ApplicationContext, _activity, job);
            return CreateModel(dalViewModel);
        }

        /// <summary>
        /// Runs four steps in order: construct Model, Initialize, publish navigation, build the
        /// spreadsheet. Any exception is caught rather than thrown to the caller.
        /// </summary>
        public Model CreateModel(JobFeaturesViewModel dalViewModel)
        {
            Model model = null;
            try
            {
                var dalModel = dalViewModel.Job;

                model = new Model(_renameDialog, _workflowAggregator, dalModel)
                {
                    DalViewModel = dalViewModel,
                };

                // Must follow setting DalViewModel, because Initialize subscribes to property
                // changes on that exact instance.
                model.Initialize();

                var navigation = _navigationBarModelProducer.GenerateNavigation(dalModel);
                // Published without awaiting, so spreadsheet building continues while listeners
                // handle the navigation update.
                EventAggregator.Hub.PublishAsync(new UpdateNavigationBarEvent(model, navigation));

                // When loading up initially (tell it to update ALL the rows and columns in the spreadsheet because it's never been populated yet)
                model.SpreadSheet = model.CreateSpreadSheet(dalViewModel.Features ?? new ObservableCollection<JobFeatureViewModel>(), model);
                return model;
            }
            catch (Exception ex)
            {
                // The model is null only when the Model constructor or an earlier line threw; in
                // that case the caller receives null. Otherwise it receives the model with
                // ExceptionMessage set and whatever spreadsheet was assigned before the failure,
                // at least the empty one from the constructor.
                if (model != null)
                {
                    model.ExceptionMessage = Bootstrapper.CreateErrorViewModel(ex);
                }

                return model;
            }
        }

        public class Model : ModelBase, IEditJobSplitViewMainViewModel, IModel, IModelWithDalViewModel
        {
            private readonly IRenameDialog _renameDialog;
            private readonly IWorkflowAggregator _workflowAggregator;
            private readonly IJob _job;

            public ButtonWithImageModel EditButton { get; private set; }

            public ButtonWithImageModel DeleteButton { get; private set; }

            /// <summary>
            /// Set by the Delete button to the view model's pending work so Close can wait for it.
            /// </summary>
            public Task BackgroundAction { get; set; }

            /// <summary>
            /// Tasks that Close waits on; in this code it is filled only from BackgroundAction.
            /// </summary>
            public List<Task> _deleteTasks = new List<Task>();

            public ButtonWithImageModel RenameButton { get; private set; }

            public ButtonWithImageModel CopyButton { get; private set; }

            public List<ButtonWithImageModel> Menu { get; internal set; }

            public ButtonWithImageModel DetailsButton { get; private set; }

            public NavigationBarModel NavigationBarModel { get; internal set; }

            KeyValueModel _activeRow;

            SpreadSheetModel _spreadSheet;

            public SpreadSheetModel SpreadSheet
            {
                get => _spreadSheet;
                internal set
                {
                    _spreadSheet = value;
                    OnPropertyChanged(nameof(SpreadSheet));
                }
            }

            public JobFeaturesViewModel DalViewModel { get; internal set; }

            IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel => DalViewModel;

            /// <summary>
            /// Calls base.Close first and then returns a task that completes once every collected
            /// task has finished. Each call appends BackgroundAction again when it is non-null, and
            /// a duplicate entry has no effect on when the combined wait ends.
            /// </summary>
            public override Task Close()
            {
                base.Close();

                if (BackgroundAction != null)
                {
                    _deleteTasks.Add(BackgroundAction);
                }

                return TaskHelper3.WhenAll(_deleteTasks);
            }

            public KeyValueModel ActiveRow
            {
                get => _activeRow;
                set
                {
                    // Assigning the row that is already active raises no PropertyChanged, so
                    // bindings are not refreshed for repeated selections.
                    if (Equals(value, _activeRow))
                    {
                        return;
                    }
                    _activeRow = value;
                    OnPropertyChanged(nameof(ActiveRow));
                }
            }


            /// <summary>
            /// Each button mirrors CanExecute(null) of its matching view model command. This runs
            /// after rows are regenerated and on every checkbox state change, and it assumes the
            /// constructor has created the buttons and DalViewModel is set.
            /// </summary>
            public void UpdateButtonStates()
            {
                EditButton.Enabled = DalViewModel.EditCommand.CanExecute(null);
                RenameButton.Enabled = DalViewModel.RenameCommand.CanExecute(null);
                DeleteButton.Enabled = DalViewModel.DeleteCommand.CanExecute(null);
                DetailsButton.Enabled = DalViewModel.DetailsCommand.CanExecute(null);
                CopyButton.Enabled = DalViewModel.CopyFeatureCommand.CanExecute(null);
            }


			public SpreadSheetRow ActiveSpreadsheetRow
			{
				// Searches every row, hidden ones included, for the row whose Model is ActiveRow.
				// FirstOrDefault yields null when no row matches.
				get => SpreadSheet.With(s => s.AllRowsIncludingHidden.FirstOrDefault(x => x.Model == ActiveRow));
				set
				{
					// Null clears the active row; any other row has its model read as a
					// KeyValueModel.
					if (value == null)
					{
						ActiveRow = null;
						return;
					}
					ActiveRow = value?.ModelAs<KeyValueModel>();
				}
			}


			public Model(IRenameDialog renameDialog, IWorkflowAggregator workflowAggregator, IJob job)
            {
                _renameDialog = renameDialog;
                _workflowAggregator = workflowAggregator;
                _job = job;

                // Starts with an empty spreadsheet so SpreadSheet is never null before
                // CreateSpreadSheet replaces it.
                SpreadSheet = new SpreadSheetModel(new List<SpreadSheetRow>());

                // The click returns at once. The command runs inside a long-running task stored in
                // LoadingTask, and that task then swaps LoadingTask to the view model's
                // ExecuteAsyncTask, so the loading state keeps following the command's own async
                // work.
                EditButton = new ButtonWithImageModel("/Icons/FromDesktop/edit.png", Resource.Edit, () =>
                {
                    LoadingMessage = Resource.LoadingData;

                    // well set it back to loading at the bottom

                    LoadingTask = TaskHelper.StartNewLongRunning(() =>
                    {
                        DalViewModel.EditCommand.Execute(null);

                        LoadingMessage = Resource.LoadingData;
                        LoadingTask = DalViewModel.ExecuteAsyncTask;
                    });

                    return TaskHelper.CompletedTask;
                })
                {
                    // All buttons start disabled until UpdateButtonStates evaluates the commands.
                    Enabled = false
                };

                // Waits for DeleteCommand to run off the calling thread, then keeps the view
                // model's ExecuteAsyncTask, or a completed task when there is none, as
                // BackgroundAction so that closing the screen waits for the deletion.
                DeleteButton = new ButtonWithImageModel("/Icons/FromDesktop/delete.png", Resource.Delete, async () =>
                {
                    await TaskHelper.StartNewLongRunning(() =>
                        DalViewModel.DeleteCommand.Execute(null));

                    var waitable = DalViewModel.ExecuteAsyncTask ?? TaskHelper.CompletedTask;

                    BackgroundAction = waitable;

                });
                DeleteButton.Enabled = false;

                // Runs the rename on NonUiLoadingTask. When the command starts async work, rows
                // are regenerated after it ends, whatever its outcome, since ContinueWith without
                // options also runs after faults and cancellation.
                RenameButton = new ButtonWithImageModel("/Icons/FromDesktop/rename.png", Resource.Rename, () =>
                {
                    NonUiLoadingTask = TaskHelper.StartNewLongRunning(() =>
                    {
						DalViewModel.RenameCommand.Execute(null);

                        if (DalViewModel.ExecuteAsyncTask != null)
						{
							DalViewModel.ExecuteAsyncTask.ContinueWith(x =>
							{
								RegenerateRows();
							});
						}
						
					});
                    return TaskHelper.CompletedTask;
                })
                {
                    Enabled = false
                };

                // Runs synchronously on the caller's thread and leaves the loading state
                // untouched.
                DetailsButton = new ButtonWithImageModel("/Icons/FromDesktop/details.png", Resource.Details, () =>
                {
                    DalViewModel.DetailsCommand.Execute(null);
                    return TaskHelper.CompletedTask;
                })
                {
                    Enabled = false
                };

                // CopyFeatureCommand runs on the calling thread first. A long-running LoadingTask
                // then shows WaitMessage and blocks on ExecuteAsyncTask.
                CopyButton = new ButtonWithImageModel("/Icons/FromDesktop/copy.png", Resource.Copy, () =>
                {
                    DalViewModel.CopyFeatureCommand.Execute(null);

                    LoadingTask = TaskHelper.StartNewLongRunning(() =>
                    {
                        LoadingMessage = DalViewModel.WaitMessage;
                        DalViewModel.ExecuteAsyncTask.Wait();

                        // Both the message and the task property are read again after the first
                        // wait, so if the view model has moved to a new WaitMessage or
                        // ExecuteAsyncTask, the second wait covers that one as well.
                        LoadingMessage = DalViewModel.WaitMessage;
                        DalViewModel.ExecuteAsyncTask.Wait();

                    });


                    return TaskHelper.CompletedTask;
                })
                {
                    Enabled = false
                };

                // Holds the same button instances as the properties, so enabling done in
                // UpdateButtonStates also shows in the menu entries.
                Menu = new List<ButtonWithImageModel>
                {
                    EditButton,
                    CopyButton,
                    RenameButton,
                    DetailsButton,
                    DeleteButton
                };
            }

            /// <summary>
            /// Must be called after DalViewModel is assigned; CreateModel does this straight after
            /// constructing the model.
            /// </summary>
            public void Initialize()
            {
                SubscribeToDalModelPropertyChanged(DalViewModel);
            }

            /// <summary>
            /// Base handling runs first. When Features is replaced, the selection and selected item
            /// are cleared before rows are rebuilt, so nothing stays selected that may be missing
            /// from the new collection.
            /// </summary>
            protected override void DalPropertyChanged(object sender, PropertyChangedEventArgs args)
            {
                base.DalPropertyChanged(sender, args);

                if (args.PropertyName == nameof(DalViewModel.Features))
                {
                    DalViewModel.SelectedItems.Clear();
                    DalViewModel.SelectedJobFeatureItem = null;

                    RegenerateRows();

                }
            }

            /// <summary>
            /// Replaces all rows, hidden ones included, using the generator kept by
            /// CreateSpreadSheet, then refreshes the buttons because the selection may have
            /// changed. It is reached from the Features change handler and from the rename
            /// continuation.
            /// </summary>
            void RegenerateRows()
            {
                var features = DalViewModel.Features;
                SpreadSheet.AllRowsIncludingHidden = _spreadsheetGenerator.CreateSpreadsheetRowsFromListOfKeyValueModels(features, SpreadSheet);
				UpdateButtonStates();
            }
        
            #region List of features

        #region Spreadsheet

            CheckboxCellTemplateSelector<JobFeatureViewModel> _checkboxTemplate;

            List<SpreadsheetColumnDefinition> _spreadsheetColumnDefinitions;

            /// <summary>
            /// Created lazily on first access, once per model. It is bound to
            /// DalViewModel.SelectedItems, and its row callback stores the clicked row as
            /// SelectedJobFeatureItem. The state-change subscription goes through WeakEventManager,
            /// and every change refreshes the button states.
            /// </summary>
            CheckboxCellTemplateSelector<JobFeatureViewModel> CheckboxTemplate
            {
                get
                {
                    if (_checkboxTemplate == null)
                    {
                        _checkboxTemplate = new CheckboxCellTemplateSelector<JobFeatureViewModel>(DalViewModel.SelectedItems, (NotifyObject row) =>
                        {
                            DalViewModel.SelectedJobFeatureItem = row as KeyValueModel;
                        })
                        {
                            CheckboxVisibleFunc = (x) => x.IsSelectCheckboxVisible,
                            AllowSelectionForNonCheckboxedItems = true,     //Some of the objects don't have checkboxes (meaning they ARE NOT selectable individually)
											// but they are wrapped in containers that ARE selectable all together.  
											// This needed to be true to allow grouped items to become selected - when the checkbox was clicked
											// Otherwise, if the row is clicked, just 1 item is selected (can't select containers or the children individually)

					    };

                        // Captured in a local so the add and remove lambdas both refer to this
                        // template instance.
                        var checkbox = _checkboxTemplate;
                        WeakEventManager.SetAnyHandler<Model>(this,
                            e => checkbox.CheckableStateChanged += e,
                            e => checkbox.CheckableStateChanged -= e,
                            (host, sender, eventArgs) => host.UpdateButtonStates());
                    }

                    return _checkboxTemplate;
                }
            }

            /// <summary>
            /// The checkbox column has an empty header and shares the single lazily built template,
            /// so row clicks and checkbox clicks update the same selection.
            /// </summary>
            protected SpreadsheetColumnDefinition CreateCheckboxColumnDefinition()
            {
                return new SpreadsheetColumnDefinition(x => x.IsSelectCheckboxVisible)
                {
                    Header = "",
                    IsVisible = true,
                    CellTemplateSelector = CheckboxTemplate
                };
            }

            /// <summary>
            /// Built on the first call and cached. IsCustomerPartNumberColumnVisible and
            /// IsBrandColumnVisible are read only then, so later changes to them do not add or
            /// remove columns. For example, with brand shown and customer part number hidden, the
            /// list is checkbox, name, catalog number, grade, order number, brand and status,
            /// giving seven columns. Headers bound through PropertyChangedDefinition follow changes
            /// to the view model's header properties.
            /// </summary>
            List<SpreadsheetColumnDefinition> GetSpreadsheetColumnDefinitions()
            {
                if (_spreadsheetColumnDefinitions == null)
                {
                    // NOTE .... 
                    //         The rest of these columns are updated 
                    //         whenever the DalViewModel.Features was set to a new collection (because the UpdateGridWhenPropertyChanges is set to true (in CreateSpreadSheet)

                    _spreadsheetColumnDefinitions = new List<SpreadsheetColumnDefinition>
                    {
                        CreateCheckboxColumnDefinition(),
                            
                        new SpreadsheetColumnDefinition(x => x.Name)
                        {
                            HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.DescriptionHeader),
                            IsVisible = true,
                            IsSortable = true,
                            CellTemplateSelector = new GenericCellTemplateSelector(CreateNameCell)
                        },

                        new SpreadsheetColumnDefinition(x => x.CatalogNumber)
                        {
                            HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.CatalogNumberHeader),
                            IsVisible = true,
                            IsSortable = true,
                            CellTemplateSelector = new StringCellTemplateSelector()
                        },

                        new SpreadsheetColumnDefinition(x => x.Grade)
                        {
                            HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.GradeHeader),
                            IsVisible = true,
                            IsSortable = true,
                            CellTemplateSelector = new StringCellTemplateSelector(),
                        },

                        new SpreadsheetColumnDefinition(x => x.OrderNumber)
                        {
                            HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.OrderNumberHeader),
                            IsVisible = true,
                            IsSortable = true,
                            CellTemplateSelector = new StringCellTemplateSelector(),
                        },
                    };

                    if (DalViewModel.IsCustomerPartNumberColumnVisible)
                    {
                        // An empty binding path means the cell is computed from the row object
                        // itself; rows that are not AssemblyNodeViewModel get a null-text cell.
                        _spreadsheetColumnDefinitions.Add(new SpreadsheetColumnDefinition("")
                        {
                            Header = Resource.CustomerPartNumber,
                            IsVisible = true,
                            IsSortable = true,
                            CellTemplateSelector = new GenericCellTemplateSelector(p =>
                                    new StringCellModel((p.DalRowModel as AssemblyNodeViewModel)?.CustomerPartNumber))
                        });
                    }

                    if (DalViewModel.IsBrandColumnVisible)
                    {
                        _spreadsheetColumnDefinitions.Add(new SpreadsheetColumnDefinition("")
                        {
                            Header = Resource.Brand,
                            IsVisible = true,
                            IsFilterable = true,
                            CellTemplateSelector = new AssemblyItemBrandCellTemplateSelector()
                        });
                    }

                    // Status is always appended last. Rows without an assembly node, or whose
                    // GetStatusCell returns null, get a blank image cell.
                    _spreadsheetColumnDefinitions.Add(new SpreadsheetColumnDefinition("")
                    {
                        Header = Resource.Status,
                        IsVisible = true,
                        IsFilterable = true,
                        CellTemplateSelector = new GenericCellTemplateSelector(p =>
                                (p.DalRowModel as AssemblyNodeViewModel)?.GetStatusCell() ?? new ImageCellModel("", null, true))
                    });
                }
                return _spreadsheetColumnDefinitions;
            }

            SpreadsheetFromDalModelCreator _spreadsheetGenerator;

            /// <summary>
            /// Each call replaces the stored generator that RegenerateRows later uses. Rows are
            /// built from DalViewModel.FeatureSummaryItems, and a row click is handed to the
            /// checkbox template's selection handling.
            /// </summary>
            public SpreadSheetModel CreateSpreadSheet(IList<JobFeatureViewModel> features, Model model)
            {
                var columns = GetSpreadsheetColumnDefinitions();

                _spreadsheetGenerator = new SpreadsheetFromDalModelCreator(DalViewModel, columns)
                {
                    UpdateGridWhenPropertyChanges = true,
                    EnableNeutralSorting = false,
                    RowClickAction = row =>
                    {
                        CheckboxTemplate.HandleSelectionOnRowClick(row);

                        return TaskHelper.CompletedTask;
                    }
                };

                var spreadSheet = _spreadsheetGenerator.CreateSpreadsheetFromListOfKeyValueModels(DalViewModel.FeatureSummaryItems);

                return spreadSheet;
            }
        #endregion

            private Task OnImportFeatures()
            {
                ImportFeaturesRequsted?.Invoke(this, System.EventArgs.Empty);

                return TaskHelper.CompletedTask;
            }

            public event EventHandler ImportFeaturesRequsted;

            /// <summary>
            /// Turns the callback-based import service into a task. On success the features go into
            /// the view model, the task completes with true and the current page is refreshed. On
            /// error, onError is called and the task completes with false, so the returned task
            /// does not fault. It stays pending until the service invokes one of the callbacks.
            /// </summary>
            public Task ImportFeaturesFromFile(string fileName, Action<Exception> onError)
            {
                var tcs = new TaskCompletionSource<bool>();

                var importDataService = new ImportJobFeaturesService();

                importDataService.ImportFromFile(fileName, features =>
                {
                    DalViewModel.ImportFeatures(features);
                    tcs.SetResult(true);
                    NavigationBarModel.RefreshCurrentPage();
                }, exception =>
                {
                    onError(exception);
                    tcs.SetResult(false);
                });

                return tcs.Task;
            }


            #endregion

            /// <summary>
            /// Text is the row's Name, or empty when that is null. The dropdown is collapsed when
            /// the feature or assembly node has children and hidden otherwise, and indentation
            /// follows DeepLevel. The image is chosen in order: the feature's ImageId through the
            /// converter, then the assembly node's ItemImage, then ImageName resolved for the
            /// current brand.
            /// </summary>
            private CellModelBase CreateNameCell(CellParameters p)
        {
            // A direct cast, so a row model that is not a KeyValueModel throws
            // InvalidCastException here.
            var kvm = (KeyValueModel)p.DalRowModel;

            var feature = p.DalRowModel as JobFeatureViewModel;
            var assemblyNode = p.DalRowModel as AssemblyNodeViewModel;

            var model = new FirstCellModel((kvm.Name ?? ""), (feature?.Items.Count > 0 || assemblyNode?.Items.Count > 0) ? DropDownState.Collapsed : DropDownState.Hidden, p.DeepLevel);
            model.Image = feature?.ImageId != null ? AsyncAdvisorImageConverterHelper.GetImagePath(feature.ImageId.GetValueOrDefault()).UriToMobileImagePath() : assemblyNode?.ItemImage != null ? assemblyNode.ItemImage.UriToMobileImagePath() : kvm.ImageName.GetImagePath(_workflowAggregator.CurrentBrand);

            // Keeps the cell text in step with the row. Any property change on the row re-reads
            // its Name, not only a change to Name itself.
            model.SetPropertyChangedHandler(e => kvm.PropertyChanged += e, e => kvm.PropertyChanged -= e, (host, sender, e) =>
            {
                host.Text = ((KeyValueModel)sender).Name;
            });
            return model;
        }
    }
}
}
