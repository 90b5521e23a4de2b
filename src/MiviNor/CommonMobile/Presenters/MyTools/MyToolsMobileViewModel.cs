/*
 * Backs the My Tools screen on mobile: it builds a toolbar of buttons that run commands on the
 * underlying library view model, keeps their visibility and enabled state in step with those
 * commands, and defines the spreadsheet columns for the item grid and the assembly grid. Every
 * handler and column reads the library view model through the narrowed DalViewModel property.
 * CreateButtons must run before UpdateButtonsState, because the latter writes to the button
 * properties the former assigns. Slow commands run on worker tasks or hand their task to
 * LoadingTask or NonUiLoadingTask, so a click handler returns a completed task at once instead of
 * waiting.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Assemblies.ToolLibrary;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Menu;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.AssemblyView.MenuItems;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;
using MiviNor.MobilePresenters.ComponentsOverrides.SpreadSheet.SpreadsheetTemplates;
using MiviNor.MobilePresenters.Helpers;
using Resource = MiviNor.Common.ClientLocalizableResources.Resource;

namespace MiviNor.CommonMobile.Presenters.MyTools
{
    /// <summary>
    /// Adds My Tools behaviour to the tool library presenter: command-bound buttons, a copy-to
    /// submenu, a download-model drop-down and two sets of grid columns.
    /// </summary>
    public class MyToolsMobileViewModel : ToolLibraryMobileViewModel
    {
        #region Constructor

        /// <summary>
        /// Passes both dependencies straight to the base class. The drop-down generator is later
        /// reached through _downloadModelDropDownGenerator in DownloadModel.
        /// </summary>
        public MyToolsMobileViewModel(IWorkflowAggregator workflowAggregator,
            DownloadModelDropDownGenerator downloadModelDropDownGenerator)
            : base(workflowAggregator, downloadModelDropDownGenerator)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Hides the base property with a narrower type by casting base.DalViewModel. A null base
        /// value stays null, but a view model of any other type makes this getter throw
        /// InvalidCastException.
        /// </summary>
        public new MyToolsLibraryViewModel DalViewModel
        {
            get { return (MyToolsLibraryViewModel) base.DalViewModel; }
        }

        /// <summary>
        /// Each of these button properties is assigned in CreateButtons and stays null until then.
        /// </summary>
        public ButtonWithImageModel CreateNewButton { get; set; }

        public ButtonWithImageModel NewFolderButton { get; set; }

        public ButtonWithImageModel OpenButton { get; set; }

        public ButtonWithImageModel CopyToolButton { get; set; }

        public ButtonWithImageModel RenameButton { get; set; }

        public ButtonWithImageModel DetailsButton { get; set; }

        public ButtonWithImageModel DeleteButton { get; set; }

        public ButtonWithImageModel FeedsAndSpeedsButton { get; set; }

        public ButtonWithImageModel DownloadModelButton { get; set; }

        #endregion

        /// <summary>
        /// Only forwards to the base class, which is expected to set the view model that
        /// DalViewModel casts.
        /// </summary>
        public override void Initialize(ToolLibraryViewModel viewModel)
        {
            base.Initialize(viewModel);
        }

        protected override List<ButtonWithImageModel> CreateButtons()
        {
            CreateNewButton = new ButtonWithImageModel("/Icons/FromDesktop/assembly.png", Resource.CreateNewAssembly,
                () =>
                {
                    // The command runs on a worker task; the busy indicator is bound to that task and
                    // the DalViewModel.ExecuteAsyncTask it starts. The handler returns a completed
                    // task at once, so the button does not wait on the command; progress is shown
                    // through LoadingTask instead.
                    var createTask = Task.Factory.StartNew(() => { DalViewModel.CreateAssemblyCloneCommand.Execute(null); return DalViewModel.ExecuteAsyncTask ?? TaskHelper.CompletedTask; }).Unwrap();
                    // Because of Unwrap, LoadingTask finishes only when the inner ExecuteAsyncTask
                    // finishes. If the command leaves ExecuteAsyncTask null, it finishes as soon
                    // as the command returns.
                    LoadingMessage = DalViewModel.WaitMessage;
                    LoadingTask = createTask;
                    return TaskHelper.CompletedTask;
                });

            NewFolderButton = new ButtonWithImageModel("/Icons/FromDesktop/newfolder.png", Resource.NewFolder,
                () =>
                {
                    // Runs synchronously on the calling thread with no loading indicator, so the
                    // click completes only after the command does.
                    DalViewModel.NewFolderCommand.Execute(null);
                    return TaskHelper.CompletedTask;
                });

            OpenButton = new ButtonWithImageModel("/Icons/FromDesktop/toolopen.png", Resource.Open,
                () =>
                {
                    // Same pattern as Create New. ExecuteAsyncTask is read inside the worker after
                    // Execute, so it is the task the edit command left behind, not the one from
                    // before the click.
                    var openTask = Task.Factory.StartNew(() => { DalViewModel.EditAssemblyCommand.Execute(null); return DalViewModel.ExecuteAsyncTask ?? TaskHelper.CompletedTask; }).Unwrap();

                    LoadingMessage = DalViewModel.WaitMessage;
                    LoadingTask = openTask;
                    return TaskHelper.CompletedTask;
                });

            // The click action is null; this button acts only through its submenu, which is
            // rebuilt by GetSubmenuItems each time it is requested.
            CopyToolButton = new ButtonWithImageModel("/Icons/FromDesktop/mytoolstojob.png", Resource.CopyTo, null)
            {
                GetSubmenuItems = () =>
                {
                    // The command runs before MenuItems is read on every request. The list
                    // returned is whatever ShowMenuItems produces from the current MenuItems.
                    DalViewModel.CopyToolToCommand.Execute(null);
                    return DalViewModel.MenuItems.ShowMenuItems(_workflowAggregator, true);
                }
            };

            RenameButton = new ButtonWithImageModel("/Icons/FromDesktop/rename.png", Resource.Rename,
                () =>
                {
                    // The rename runs on a long-running task whose result is not kept, so no busy
                    // indicator is shown and exceptions from it do not reach this handler.
                    TaskHelper.StartNewLongRunning(() => DalViewModel.RenameAssemblyCommand.Execute(null));
                    return TaskHelper.CompletedTask;
                });

            DetailsButton = new ButtonWithImageModel("/Icons/FromDesktop/details.png", Resource.Details,
                () =>
                {
                    // The command runs synchronously, and ExecuteAsyncTask is read afterwards. The
                    // indicator therefore tracks whatever task the command left there, which may
                    // be null.
                    DalViewModel.DetailsToolCommand.Execute(null);
                    LoadingMessage = DalViewModel.WaitMessage;
                    LoadingTask = DalViewModel.ExecuteAsyncTask;
                    return TaskHelper.CompletedTask;
                });

            DeleteButton = new ButtonWithImageModel("/Icons/FromDesktop/delete.png", Resource.Delete,
                () =>
                {
                    // Delete is tracked through NonUiLoadingTask rather than LoadingTask, and no
                    // LoadingMessage is set for it.
                    NonUiLoadingTask = TaskHelper.StartNewLongRunning(() => DalViewModel.DeleteAssemblyCommand.Execute(null));
                    return TaskHelper.CompletedTask;
                });

            FeedsAndSpeedsButton = new ButtonWithImageModel("/Icons/FromDesktop/feedspeed.png", Resource.FeedsAndSpeeds,
                () =>
                {
                    // Unlike the other commands, this one receives the selected assembly as its
                    // parameter instead of null.
                    DalViewModel.FeedsAndSpeedsCommand.Execute(DalViewModel.SelectedAssembly);
                    LoadingMessage = DalViewModel.WaitMessage;
                    LoadingTask = DalViewModel.ExecuteAsyncTask;
                    return TaskHelper.CompletedTask;
                });

            // The click runs DownloadModel, which shows a drop-down of download choices instead of
            // downloading directly.
            DownloadModelButton = new ButtonWithImageModel("/Icons/FromDesktop/downloadmodel.png", Resource.DownloadModel,
                DownloadModel);

            // Keeps the Feeds and Speeds button's enabled state current between UpdateButtonsState
            // calls. The unsubscribe lambda removes the same method, so the handler is not left
            // attached to the command.
            DalViewModel.FeedsAndSpeedsCommand.CanExecuteChanged += OnFeedsAndSpeedCanExecuteChanged;
            UnsubscribeAction += () => DalViewModel.FeedsAndSpeedsCommand.CanExecuteChanged -= OnFeedsAndSpeedCanExecuteChanged;

            // The returned list holds the nine button properties plus four buttons from the base
            // class's Create methods, which are built anew on each call to CreateButtons.
            return new List<ButtonWithImageModel> {
                    CreateNewButton,
                    NewFolderButton,
                    OpenButton,        
                    CopyToolButton,
                    RenameButton,
                    DetailsButton,
                    DeleteButton,
                    FeedsAndSpeedsButton,
                    CreateExportButton(),
                    DownloadModelButton,
                    CreateAddToCartButton(),
                    CreateCheckAvailabilityButton(),
                    CreateSendCopyToButton()
            };
        }

        void OnFeedsAndSpeedCanExecuteChanged(object sender, EventArgs e)
        {
            // If DalViewModel is null the button is disabled. This runs on whichever thread raises
            // CanExecuteChanged and is not moved to the UI thread, unlike UpdateButtonsState.
            FeedsAndSpeedsButton.Enabled = DalViewModel?.FeedsAndSpeedsCommand.CanExecute(null) ?? false;
        }

        /// <summary>
        /// Refreshes visibility and enabled state for every button after the base class updates its
        /// own buttons.
        /// </summary>
        public override void UpdateButtonsState()
        {
            // Without a view model there is nothing to read, so the buttons keep their previous
            // state.
            if (DalViewModel == null) return;

            // The update is queued on the UI thread and done later, so the buttons do not yet show
            // the new state when this method returns.
            TaskHelper.BeginInvokeOnUIThread(() =>
            {
                // Any exception inside the update, such as one from a button not yet created, is
                // caught and ignored. Buttons already set keep their new values, and the rest keep
                // their old ones.
                try
                {
                    base.UpdateButtonsState();

                    // Six buttons apply only to the tools view. Open, Details and Download Model
                    // have no visibility set by this method.
                    var isToolsView = DalViewModel.IsToolsView;

                    CreateNewButton.Visible = isToolsView;
                    NewFolderButton.Visible = isToolsView;
                    CopyToolButton.Visible = isToolsView;
                    RenameButton.Visible = isToolsView;
                    DeleteButton.Visible = isToolsView;
                    FeedsAndSpeedsButton.Visible = isToolsView;

                    // Each Enabled value comes from the matching command's CanExecute(null), read
                    // at the moment the queued update runs.
                    CreateNewButton.Enabled = DalViewModel.CreateAssemblyCloneCommand.CanExecute(null);
                    NewFolderButton.Enabled = DalViewModel.NewFolderCommand.CanExecute(null);
                    OpenButton.Enabled = DalViewModel.EditAssemblyCommand.CanExecute(null);
                    CopyToolButton.Enabled = DalViewModel.CopyToolToCommand.CanExecute(null);
                    RenameButton.Enabled = DalViewModel.RenameAssemblyCommand.CanExecute(null);
                    DetailsButton.Enabled = DalViewModel.DetailsToolCommand.CanExecute(null);
                    DeleteButton.Enabled = DalViewModel.DeleteAssemblyCommand.CanExecute(null);
                    // Download Model is gated by a view model property rather than a command's
                    // CanExecute.
                    DownloadModelButton.Enabled = DalViewModel.CanDownloadModel;
                    FeedsAndSpeedsButton.Enabled = DalViewModel.FeedsAndSpeedsCommand.CanExecute(null);
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// Item grid columns, left to right: checkbox, name, catalog number, grade, order number,
        /// customer part number, origin, brand and status. Typed columns take their headers from
        /// DalViewModel properties through PropertyChangedDefinition; string-named columns use
        /// fixed resource headers. The name column hides expand/collapse, and brand is not marked
        /// sortable. The origin cell casts its value to IEnumerable&lt;string&gt;, so a value of
        /// another type throws when the cell is built.
        /// </summary>
        protected override List<SpreadsheetColumnDefinition> GetSpreadsheetColumnDefinitionsForItems() =>
            new List<SpreadsheetColumnDefinition>
            {
                CreateCheckboxColumnDefinitionForItems(),

                new SpreadsheetColumnDefinition(x => x.Name)
                {
                    HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.DescriptionHeader),
                    IsVisible = true,
                    IsSortable = true,
                    IsFilterable = true,
                    CellTemplateSelector = new ToolListViewFirstCellTemplateSelector(_workflowAggregator)
                    {
                        ShowExpandCollapse = false
                    }
                },
                new SpreadsheetColumnDefinition(x => x.CatalogNumber)
                {
                    HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.CatalogNumberHeader),
                    IsVisible = true,
                    IsSortable = true,
                    IsFilterable = true,
                    CellTemplateSelector = new StringCellTemplateSelector()
                },

                new SpreadsheetColumnDefinition(x => x.Grade)
                {
                    HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.GradeHeader),
                    IsVisible = true,
                    IsSortable = true,
                    IsFilterable = true,
                    CellTemplateSelector = new StringCellTemplateSelector()
                },

                new SpreadsheetColumnDefinition(x => x.OrderNumber)
                {
                    HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.OrderNumberHeader),
                    IsVisible = true,
                    IsSortable = true,
                    IsFilterable = true,
                    CellTemplateSelector = new StringCellTemplateSelector()
                },
                new SpreadsheetColumnDefinition("CustomerPartNumber")
                {
                    Header = Resource.CustomerPartNumber,
                    IsVisible = true,
                    IsSortable = true,
                    IsFilterable = true,
                    CellTemplateSelector = new CustomerPartNumberTemplateSelector(this)
                },
                new SpreadsheetColumnDefinition("ItemOriginSourceCollection")
                {
                    Header = Resource.Origin,
                    IsVisible = true,
                    IsSortable = true,
                    IsFilterable = true,
                    FilterDataType = ColumnDataType.Enum,
                    CellTemplateSelector = 
                        new GenericCellTemplateSelector((model, columnValue) => 
                            new EnumCellModel((IEnumerable<string>)columnValue))
                },
                new SpreadsheetColumnDefinition("Manufacturer")
                {
                    Header = Resource.Brand,
                    IsVisible = true,
                    IsFilterable = true,
                    CellTemplateSelector = new AssemblyItemBrandCellTemplateSelector()
                },
                AssemblyViewPresenter2.CreateStatusCellColumnTemplateSelector(true)
            };

        /// <summary>
        /// Builds the assembly grid columns in display order, adding the Shared column only when
        /// the view model allows it.
        /// </summary>
        protected override List<SpreadsheetColumnDefinition> GetSpreadsheetColumnDefinitionsForAssemblies()
        {
            // The checkbox column is always first, so selection stays at the left whether or not
            // Shared is shown.
            var columnDefinitions = new List<SpreadsheetColumnDefinition> {CreateCheckboxColumnDefinitionForAssemblies()};
            // Checked once while the list is built; later changes to IsSharedColumnVisible take
            // effect only when the columns are built again.
            if (DalViewModel.IsSharedColumnVisible)
            {
                // The empty column name means the cell is not bound to a row property; the
                // selector below builds its content from the row model.
                columnDefinitions.Add(new SpreadsheetColumnDefinition(
                    string.Empty)
                {
                    Header = Resource.Shared,
                    IsVisible = true,
                    CellTemplateSelector =
                        new GenericCellTemplateSelector(p =>
                        {
                            // Rows whose model is not an AssemblyViewModel give null here, so they
                            // get no image and a null tooltip.
                            var vm = p.DalRowModel as AssemblyViewModel;
                            // The lock image appears only when IsLocked is exactly true. For an
                            // unlocked assembly the image URL is null, but the tooltip is still
                            // set to LockedByUserName.
                            return new ImageCellModel(vm?.IsLocked == true ? vm.LockImageUri.Url : null, null, true)
                            {
                                Tooltip = vm?.LockedByUserName
                            };
                        })
                });
            }
            // The name column is collapsable with SortNestedRows off, so sorting reorders
            // top-level rows without reordering the rows nested under them. The modified-date
            // column formats with "{0:d}", the short date pattern of the current culture, and
            // filters as a date.
            columnDefinitions.AddRange(new[]
            {
                new SpreadsheetColumnDefinition(x => x.Name)
                {
                    HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.DescriptionHeader),
                    IsVisible = true,
                    IsSortable = true,
                    IsCollapsable = true,
                    SortNestedRows = false,
                    IsFilterable = true,
                    CellTemplateSelector = new ToolListViewFirstCellTemplateSelector(_workflowAggregator)
                },
                new SpreadsheetColumnDefinition(x => x.CatalogNumber)
                {
                    HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.CatalogNumberHeader),
                    IsVisible = true,
                    IsSortable = true,
                    IsFilterable = true,
                    CellTemplateSelector = new StringCellTemplateSelector()
                },

                new SpreadsheetColumnDefinition(x => x.Grade)
                {
                    HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.GradeHeader),
                    IsVisible = true,
                    IsSortable = true,
                    IsFilterable = true,
                    CellTemplateSelector = new StringCellTemplateSelector()
                },

                new SpreadsheetColumnDefinition(x => x.OrderNumber)
                {
                    HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.OrderNumberHeader),
                    IsVisible = true,
                    IsSortable = true,
                    IsFilterable = true,
                    CellTemplateSelector = new StringCellTemplateSelector()
                },

                new SpreadsheetColumnDefinition("CustomerPartNumber")
                {
                    Header = Resource.CustomerPartNumber,
                    IsVisible = true,
                    IsSortable = true,
                    IsFilterable = true,
                    CellTemplateSelector = new CustomerPartNumberTemplateSelector(this)
                },

                new SpreadsheetColumnDefinition("Manufacturer")
                {
                    Header = Resource.Brand,
                    IsVisible = true,
                    IsFilterable = true,
                    CellTemplateSelector = new AssemblyItemBrandCellTemplateSelector()
                },

                new SpreadsheetColumnDefinition("ModifiedDate")
                {
                    Header = Resource.LastModifiedDate,
                    IsVisible = true,
                    IsSortable = true,
                    IsFilterable = true,
                    FilterDataType = ColumnDataType.Date,
                    CellTemplateSelector = new StringCellTemplateSelector("{0:d}")
                },

                new SpreadsheetColumnDefinition("CreatedBy")
                {
                    Header = Resource.Author,
                    IsVisible = true,
                    IsSortable = true,
                    IsFilterable = true,
                    CellTemplateSelector = new StringCellTemplateSelector()
                },

                new SpreadsheetColumnDefinition("LastModifiedBy")
                {
                    Header = Resource.LastModifiedBy,
                    IsVisible = true,
                    IsSortable = true,
                    IsFilterable = true,
                    CellTemplateSelector = new StringCellTemplateSelector()
                },
                AssemblyViewPresenter2.CreateStatusCellColumnTemplateSelector(true)
            });
            return columnDefinitions;
        }

        /// <summary>
        /// Builds the download drop-down for SelectedNode, with one handler each for the 3D
        /// assembly and object file commands. The menu task is passed to OnShowDownloadMenu before
        /// it completes and is also returned, so the click itself awaits menu creation.
        /// </summary>
        private Task DownloadModel()
        {
            var task = _downloadModelDropDownGenerator.GenerateMenu(DalViewModel.SelectedNode, 
                new Dictionary<RoutedUICommand, Action<FileMenuItem>>{
                    { Commands.Download3DAssembly, DalViewModel.Download3DAssembly},
                    { Commands.DownloadObjectFile, DalViewModel.DownloadItemFile}});
            OnShowDownloadMenu(new ShowDownloadMenuEventArgs(task));
            return task;
        }
    }
}
