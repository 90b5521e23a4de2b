/*
 * Wraps a tool assembly page view model (DalModel) for a mobile assembly screen. It turns
 * DalModel.AssemblyToolItems into a spreadsheet of rows and keeps row selection and
 * DalModel.SelectedNode in step in both directions. It also builds a toolbar of buttons whose
 * enabled flags are read from DalModel's commands. The constructor subscribes to DalModel property
 * changes. Initialize creates the buttons that RefreshButtonEnableStates2 and
 * RefreshFeedsAndSpeeds update, and RegenerateSpreadsheet does nothing until SpreadsheetCreator
 * has been assigned. After that, any replacement or change of the item collection rebuilds the
 * spreadsheet. Close detaches the collection and command handlers and leaves the graphics view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MiviNor._Stubs;
using MiviNor.Client.Infrastructure;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Menu;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Services.Tasks;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.AssemblyView.MenuItems;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.Data;
using MiviNor.Data.ModelViewer;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.MobilePresenters;
using MiviNor.MobilePresenters.ComponentsOverrides.SpreadSheet.SpreadsheetTemplates;
using MiviNor.MobilePresenters.Helpers;
using MiviNor.MobilePresenters.Models;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.MobilePresenters.Presenters.AssemblyView;
using MiviNor.ThreeDCore;
using Color = MiviNor.CommonMobile.Models.Color;
using ToolAssemblyVisualization = MiviNor.Data.ModelViewer.ToolAssemblyVisualization;

namespace MiviNor.CommonMobile.Presenters.AssemblyView
{
    /// <summary>
    /// Most members delegate to DalModel, so DalModel must be non-null before any of them is used;
    /// the constructor sets it from its page argument.
    /// </summary>
    public class AssemblyViewPresenterModel : ModelBase, IModel, ITaskPanelToolAssemblyButtonProvider, IClosingAwareModel, IModelWithDalViewModel
    {
        /// <summary>
        /// Source of screen switching, application settings and the current user's job, all of
        /// which are used by the button actions and by ExecuteEditToolCommand.
        /// </summary>
        private readonly IWorkflowAggregator _workflowAggregator;
        /// <summary>
        /// Builds the download submenu for the selected node when DownloadModelButton is pressed.
        /// </summary>
        private readonly DownloadModelDropDownGenerator _downloadModelDropDownGenerator;
        /// <summary>
        /// Backing store for ActiveRow, the table-view selection path, which is separate from the
        /// spreadsheet selection held in _activeRow2.
        /// </summary>
        private CatalogGradeOrderTableViewEntry _activeRow;
        /// <summary>
        /// True only while a selection setter is pushing its own choice into DalModel.SelectedNode.
        /// DalPropertyChanged then ignores the SelectedNode notification that results, so the
        /// setter is not re-entered with the row it is already applying.
        /// </summary>
        private bool _skipWatchingDalSelectedNode;
        /// <summary>
        /// Backing store for ActiveRow2, the spreadsheet row that is currently selected.
        /// </summary>
        private SpreadSheetRow _activeRow2;
        private bool _feedsAndSpeedsAvailable;
        /// <summary>
        /// Remembers whether the graphics view was expanded when a delete started, so that
        /// RegenerateSpreadsheet can restore it after the rebuild.
        /// </summary>
        private bool _viewerOpened;

        /// <summary>
        /// Raised by DownloadModelButton's action with the generated menu items; the sender passed
        /// is null.
        /// </summary>
        public event EventHandler<ShowDownloadMenuEventArgs> ShowDownloadMenu;

        /// <summary>
        /// Raised when the page is about to be left for the job it adds its assembly to.
        /// </summary>
        public event EventHandler BeforeClosed;

        /// <summary>
        /// Called by ReturnToButton's action after the first DisableScreenSwitchingToJobInfoOnce
        /// call and before AddToolAssemblyToJobCommand runs, so handlers run while the page's data
        /// is still unchanged.
        /// </summary>
        protected virtual void OnBeforeClosed()
        {
            BeforeClosed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnShowDownloadMenu(object sender, ShowDownloadMenuEventArgs e)
        {
            // The delegate is copied to a local so that an unsubscribe between the null check and
            // the call cannot leave a null to invoke.
            var handler = ShowDownloadMenu;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public List<AssemblyViewEntry> AssemblyViewEntries { get; internal set; }
        public IToolAssembly ToolAssembly { get; internal set; }
        public ToolAssemblyPageViewModel DalModel { get; set; }
        public SpreadSheetModel SpreadSheet { get; internal set; }
        public BindingList<CatalogGradeOrderTableViewEntry> AssemblyViewEntriesAsTableView { get; internal set; }
        public NavigationBarModel NavigationBarModel { get; internal set; }

        /// <summary>
        /// Gives a notification-screen error a Retry button that reloads the current page; any
        /// other error model, or one that already has a retry, is returned unchanged.
        /// </summary>
        internal object AddRetryToExceptionModel(object exceptionModel, NavigationBarModel navigationBarModel)
        {
            var notificationScreen = exceptionModel as NotificationScreenViewModel;
            if (notificationScreen != null && notificationScreen.TryAgain == null && navigationBarModel?.RefreshCurrentPage != null)
            {
                notificationScreen.TryAgainCaption = "Retry";
                notificationScreen.TryAgain = navigationBarModel.RefreshCurrentPage;
            }
            return exceptionModel;
        }

        /// <summary>
        /// Reads and writes DalModel.Description directly, so edits land in the page view model
        /// with no copy kept here.
        /// </summary>
        public string Notes
        {
            get { return DalModel.Description; }
            set { DalModel.Description = value; }
        }

        /// <summary>
        /// There is no change notification of its own; RegenerateSpreadsheet sets
        /// DalModel.ShowPartLegend and then raises "ShowPartLegend" on this model.
        /// </summary>
        public bool ShowPartLegend
        {
            get { return DalModel.ShowPartLegend; }
        }

        /// <summary>
        /// Gives 1 when the graphics view model reports a lightweight model and 0.35 otherwise,
        /// using EnabledAlpha and DisabledAlpha.
        /// </summary>
        public float LightModelButtonAlpha
        {
            get { return DalModel.GraphicsViewModel.HasLightWeightModel ? EnabledAlpha : DisabledAlpha; }
        }

        /// <summary>
        /// Holds the task started by AdditionalItemsButton; each press replaces it.
        /// </summary>
        public Task AddMiscellaneousItemTask { get; set; }

        /// <summary>
        /// Written from the background task in RefreshFeedsAndSpeeds. Every set raises
        /// PropertyChanged, even when the value has not changed.
        /// </summary>
        public bool FeedsAndSpeedsAvailable
        {
            get { return _feedsAndSpeedsAvailable; }
            internal set
            {
                _feedsAndSpeedsAvailable = value;
                OnPropertyChanged("FeedsAndSpeedsAvailable");
            }
        }

        /// <summary>
        /// Called both by FeedsAndSpeedsButton and by the feeds-and-speeds image cell; each reads
        /// it at click time, so a later assignment takes effect for both.
        /// </summary>
        public Action ShowFeedsAndSpeeds { get; internal set; }

        /// <summary>
        /// Older selection path based on table-view entries. The property change is raised before
        /// the selection is pushed to DalModel, which is the reverse of the order in ActiveRow2.
        /// </summary>
        public CatalogGradeOrderTableViewEntry ActiveRow
        {
            get { return _activeRow; }
            set
            {
                // Reselecting the same entry returns here, so an add entry is not added a second
                // time and no notification fires.
                if (Equals(value, _activeRow))
                {
                    return;
                }

                _activeRow = value;
                OnPropertyChanged("ActiveRow");

                try
                {
                    _skipWatchingDalSelectedNode = true;
                    // An add-related entry is not an assembly node, so selecting it runs its Add
                    // action instead of changing DalModel.SelectedNode.
                    if (_activeRow is AddRelatedItemTableViewEntry)
                    {
                        ((AddRelatedItemTableViewEntry)_activeRow).Add();
                    }
                    else
                    {
                        DalModel.SelectedNode = value.DalModel;
                    }

                    if (SpreadSheet != null)
                    {
                        // Only rows whose model is the newly active entry end up selected; every
                        // other row, hidden ones included, is cleared.
                        SpreadSheet.AllRowsIncludingHidden.ForEach(x => x.IsSelected = x.Model == _activeRow);
                    }
                }
                finally
                {
                    _skipWatchingDalSelectedNode = false;
                }
            }
        }

        /// <summary>
        /// Selection path used by spreadsheet row clicks, by SelectFirstItemInSpreadsheet and by
        /// DalPropertyChanged when DalModel changes its selected node.
        /// </summary>
        public SpreadSheetRow ActiveRow2
        {
            get { return _activeRow2; }
            set
            {
                if (Equals(value, _activeRow2))
                {
                    return;
                }

                _activeRow2 = value;

                try
                {
                    _skipWatchingDalSelectedNode = true;
                    // An add-related row runs its command and switches screen. In this branch
                    // SelectedNode is left alone, no button refresh happens and no "ActiveRow2"
                    // notification is raised, yet _activeRow2 still keeps that row.
                    if (_activeRow2?.Model is AddRelatedItemViewModel)
                    {
                        ((AddRelatedItemViewModel)_activeRow2.Model).PressedCommand.Execute(null);
                        // The screen is chosen from the tool assembly's cursor after the add
                        // command has run.
                        _workflowAggregator.ShowScreenFromToolAssemblyCursor(ToolAssembly);
                    }
                    else
                    {
                        // No row, or a row whose model is not an AssemblyNodeViewModel, sets
                        // SelectedNode to null here, because the "as" cast yields null.
                        DalModel.SelectedNode = value?.Model as AssemblyNodeViewModel;
                        if (SpreadSheet != null)
                        {
                            // All rows are cleared first, hidden ones included, so at most one row
                            // stays selected even when the new row was hidden by filtering.
                            SpreadSheet.AllRowsIncludingHidden.ForEach(x => x.IsSelected = false);
                            if (_activeRow2 != null)
                            {
                                _activeRow2.IsSelected = true;
                            }
                        }

                        // The enable flags are read again from DalModel's commands after
                        // SelectedNode has changed, so the toolbar matches the new row.
                        RefreshButtonEnableStates2();
                        // Raised last, after the selection flags and the buttons have been
                        // updated.
                        OnPropertyChanged("ActiveRow2");
                    }
                }
                finally
                {
                    _skipWatchingDalSelectedNode = false;
                }
            }
        }

        /// <summary>
        /// The toolbar buttons stay null until Initialize creates them.
        /// </summary>
        public ButtonWithImageModel EditButton { get; private set; }
        public ButtonWithImageModel DeleteButton { get; protected set; }
        public ButtonWithImageModel AdapterAdvisorButton { get; protected set; }
        public ButtonWithImageModel DetailsButton { get; protected set; }
        public ButtonWithImageModel AdditionalItemsButton { get; protected set; }
        public ButtonWithImageModel EditProjectionLengthButton { get; protected set; }
        public ButtonWithImageModel FeedsAndSpeedsButton { get; protected set; }
        public ButtonWithImageModel AddToJobButton { get; protected set; }
        public ButtonWithImageModel ReturnToButton { get; protected set; }
        public ButtonWithImageModel ExportButton { get; protected set; }
        public ButtonWithImageModel DownloadModelButton { get; protected set; }
        public ButtonWithImageModel InsertAboveButton { get; protected set; }
        public ButtonWithImageModel SendAssemblyToButton { get; protected set; }

        /// <summary>
        /// Sets nine buttons from DalModel's command checks and returns early while DalModel or
        /// EditButton is null, that is, before Initialize. FeedsAndSpeeds, AddToJob, ReturnTo and
        /// Export are left unchanged here.
        /// </summary>
        private void RefreshButtonEnableStates2()
        {
            if (DalModel == null || EditButton == null)
            {
                return;
            }

            EditButton.Enabled = DalModel.EditToolCommand.CanExecute(null);
            DeleteButton.Enabled = DalModel.DeleteToolCommand.CanExecute(null);
            DetailsButton.Enabled = DalModel.DetailsToolCommand.CanExecute(null);
            // This check is given DalModel.ToolAssembly as its parameter, the same argument the
            // button's action later passes to Execute.
            AdapterAdvisorButton.Enabled = DalModel.MachineAdapterAdvisorCommand.CanExecute(DalModel.ToolAssembly);
            DownloadModelButton.Enabled = DalModel.CanDownloadModel;
            InsertAboveButton.Enabled = DalModel.InsertAboveCommand.CanExecute(null);
            EditProjectionLengthButton.Enabled = DalModel.EditProjectionLengthCommand.CanExecute(null);
            AdditionalItemsButton.Enabled = DalModel.AddMiscellaneousItemsCommand.CanExecute(null);
            SendAssemblyToButton.Enabled = DalModel.SendCopyToCommand.CanExecute(null);
        }

        /// <summary>
        /// Toolbar buttons in display order, as filled in by Initialize.
        /// </summary>
        public List<ButtonWithImageModel> Menu { get; internal set; }
        public bool ShowNoRelatedItems { get; internal set; }
        public IList<MessageItemViewModel> ErrorsAndWarnings { get; internal set; }
        public float DisabledAlpha { get { return 0.35f; } }
        public float EnabledAlpha { get { return 1f; } }

        /// <summary>
        /// All four conditions must hold. For example, while IsBusy is true this gives false even
        /// if the assembly reports a missing component, and it also gives false once the model is
        /// available or an error is flagged.
        /// </summary>
        public bool IsModelComponentMissing
        {
            get { return ToolAssembly != null && ToolAssembly.IsModelComponentMissing && !IsBusy && !IsModelAvailable && !IsErrorOccured; }
        }

        public bool IsErrorOccured { get; set; }


        public bool IsModelAvailable
        {
            // With no ToolAssembly this gives false instead of throwing.
            get { return ToolAssembly?.IsModelAvailable ?? false; }
        }

        /// <summary>
        /// Builds seven camera-angle entries, one per view, all with the same image size and zero
        /// margin. Each entry calls snapAction with its angle and ignores the argument it receives;
        /// the back view maps to CameraAngle.Rear.
        /// </summary>
        public List<TaskPanelSubmenuItem> GetViewerOrientationMenu(Action<CameraAngle> snapAction, Size imageSize)
        {
            return new List<TaskPanelSubmenuItem>
            {
                new TaskPanelSubmenuItem(Resource.IsometricView3dType, "/Icons/FromDesktop/theme/blueview.png",
                                         r => snapAction(CameraAngle.Isometric))
                {
                    ImageSize = imageSize,
                    ImageMargin = 0
                },
                new TaskPanelSubmenuItem(Resource.FrontView3dType, "/Icons/FromDesktop/theme/bluefrontview.png",
                                         r => snapAction(CameraAngle.Front))
                {
                    ImageSize = imageSize,
                    ImageMargin = 0
                },
                new TaskPanelSubmenuItem(Resource.RightView3dType, "/Icons/FromDesktop/theme/bluerightview.png",
                                         r => snapAction(CameraAngle.Right))
                {
                    ImageSize = imageSize,
                    ImageMargin = 0
                },
                new TaskPanelSubmenuItem(Resource.TopView3dType, "/Icons/FromDesktop/theme/bluetopview.png",
                                         r => snapAction(CameraAngle.Top))
                {
                    ImageSize = imageSize,
                    ImageMargin = 0
                },
                new TaskPanelSubmenuItem(Resource.LeftView3dType, "/Icons/FromDesktop/theme/blueleftview.png",
                                         r => snapAction(CameraAngle.Left))
                {
                    ImageSize = imageSize,
                    ImageMargin = 0
                },
                new TaskPanelSubmenuItem(Resource.BottomView3dType, "/Icons/FromDesktop/theme/bluebottomview.png",
                                         r => snapAction(CameraAngle.Bottom))
                {
                    ImageSize = imageSize,
                    ImageMargin = 0
                },
                new TaskPanelSubmenuItem(Resource.BackView3dType, "/Icons/FromDesktop/theme/bluebackview.png",
                                         r => snapAction(CameraAngle.Rear))
                {
                    ImageSize = imageSize,
                    ImageMargin = 0
                }
            };
        }

        /// <summary>
        /// Saves a 2D image named after the assembly title to the download folder. The save task is
        /// run with saveFunc and only then registered with the activity's task manager.
        /// </summary>
        public void Capture2DModel(Func<string, object> saveFunc)
        {
            IActivity taskManager = DalModel.Get<IActivity>();
            IDownloadFileInfo fileInfo = new DownloadFileInfo
            {
                ObjectName = DalModel.ToolAssemblyTitle,
                FilePath = Client.Infrastructure.AppSettings.AppLocalSettingsHandler.Default.GetDownloadModelFilePath(),
                AdditionalText = Resource.Image
            };
            var taskSaveImage = new TaskSaveImage(_workflowAggregator.ApplicationContext.GetApplicationSettings(), fileInfo, null, null);
            taskSaveImage.Run(saveFunc);
            taskManager.TaskManagerActions.AddTask(taskSaveImage, true);
        }

        public MessageItemViewModel ModelComponentMissingError
        {
            get
            {
                // A new message object is built on each read, and it is null whenever
                // IsModelComponentMissing is false.
                return IsModelComponentMissing ? new MessageItemViewModel(AppMessageType.Normal, Resource.ComponentMissing) : null;
            }
        }

        /// <summary>
        /// Reads from ToolAssembly but writes to DalModel.GraphicsViewModel, and a null value is
        /// ignored.
        /// </summary>
        public ModelComplexity? ModelComplexity
        {
            get { return ToolAssembly.ModelComplexity; }
            set
            {
                if (value != null)
                {
                    DalModel.GraphicsViewModel.ModelComplexity = value.Value;
                }
            }
        }

        /// <summary>
        /// Also acts as a switch: RegenerateSpreadsheet runs only while this is non-null, and it
        /// replaces the value with a fresh creator on each run.
        /// </summary>
        public SpreadsheetFromDalModelCreator SpreadsheetCreator { get; set; }
        public MyWorkshopFilterMobileViewModel MyWorkshopFilter { get; private set; }
        /// <summary>
        /// The on-help and off-help texts are joined with a line break into one formatted element.
        /// </summary>
        public FormattedText FreeFormTooltip { get; } =
            new FormattedText(new FormattedTextElement(
                                  Resource.FreeFormOnHelp + Environment.NewLine + Resource.FreeFormOffHelp));

        /// <summary>
        /// Detaches the CollectionChanged handler from the item collection that was last
        /// subscribed. It starts as a no-op so it can be called before any subscription exists.
        /// </summary>
        private Action _unsubscribeSpreadsheet = () => { };

        /// <summary>
        /// DalModel is assigned before MyWorkshopFilter is built from it. The assembly is then
        /// forced to DetailedModel complexity and given a new visualization object.
        /// </summary>
        public AssemblyViewPresenterModel(IWorkflowAggregator workflowAggregator, IToolAssembly toolAssembly, DownloadModelDropDownGenerator downloadModelDropDownGenerator, ToolAssemblyPageViewModel toolAssemblyPage)
        {
            _workflowAggregator = workflowAggregator;
            _downloadModelDropDownGenerator = downloadModelDropDownGenerator;
            ToolAssembly = toolAssembly;
            DalModel = toolAssemblyPage;
            MyWorkshopFilter = new MyWorkshopFilterMobileViewModel(DalModel.MyWorkshopFilterViewModel);
            SubscribeToDalModelPropertyChanged(toolAssemblyPage);
            ToolAssembly.ModelComplexity = MiviNor.Enumerations.Enum.ModelComplexity.DetailedModel;
            ToolAssembly.ToolAssemblyVisualization = new ToolAssemblyVisualization(0.0005);
        }

        /// <summary>
        /// Changes from objects other than DalModel are ignored here after the base handler has
        /// run.
        /// </summary>
        protected override void DalPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.DalPropertyChanged(sender, e);
            if (e.PropertyName == "AssemblyToolItems" && sender == DalModel)
            {
                // A replaced item list needs a full rebuild because the columns depend on which
                // items are present.
                RegenerateSpreadsheet();
            }
            else if (e.PropertyName == "SelectedNode" && sender == DalModel && SpreadSheet != null && !_skipWatchingDalSelectedNode)
            {
                // The search covers hidden rows too, so a node that filtering has hidden still
                // maps to its row. When no row matches, the current selection is kept.
                var row = SpreadSheet.AllRowsIncludingHidden.FirstOrDefault(x => x.Model == DalModel.SelectedNode);
                if (row != null && row != ActiveRow2)
                {
                    // Setting ActiveRow2 pushes the same node back to DalModel under the skip
                    // flag, so this does not loop.
                    ActiveRow2 = row;
                }
            }
        }

        /// <summary>
        /// Depth-first search for any node whose status is visible. Children are passed on through
        /// an "as" cast, so a Children value that is not an IList of AssemblyNodeViewModel becomes
        /// null and counts as no status. For example, a hidden-status parent with one
        /// visible-status child gives true.
        /// </summary>
        private bool HasStatusText(IList<AssemblyNodeViewModel> assemblyToolItems)
        {
            if (assemblyToolItems == null)
            {
                return false;
            }
            return assemblyToolItems.Any(x => x.IsStatusVisible || HasStatusText(x.Children as IList<AssemblyNodeViewModel>));
        }

        /// <summary>
        /// Builds the column list and the row hooks. result is the model whose ActiveRow2 and
        /// ShowFeedsAndSpeeds are used at click time; RegenerateSpreadsheet passes this. Columns
        /// come in this order: catalog number, optional grade, order number, description, optional
        /// feeds-and-speeds icon, optional status, optional brand. For example, with no grade,
        /// feeds items present and no status or brand, there are four columns.
        /// </summary>
        internal SpreadsheetFromDalModelCreator CreateSpreadsheetGenerator(ToolAssemblyPageViewModel toolAssemblyPage,
            AssemblyViewPresenterModel result)
        {
            // Only top-level items are checked here, while hasStatusText looks through every level
            // of children.
            var hasFeedsAndSpeeds = toolAssemblyPage.AssemblyToolItems.Any(x => x.DrivesFeedAndSpeed);
            var hasStatusText = HasStatusText(toolAssemblyPage.AssemblyToolItems);
            var newSpreadsheetColumnDefinitions = new List<SpreadsheetColumnDefinition>
            {
                new SpreadsheetColumnDefinition(x => x.CatalogNumber)
                {
                    // The header text comes from the page's CatalogNumberHeader through a
                    // PropertyChangedDefinition on the page, not from a fixed string.
                    HeaderSource = new PropertyChangedDefinition(toolAssemblyPage, () => toolAssemblyPage.CatalogNumberHeader),
                    IsVisible = true,
                    CellTemplateSelector = new AssemblyViewFirstCellTemplateSelector(_workflowAggregator,
                                                                                     x =>
                                                                                     {
                                                                                         // A press on the first cell runs the cell model's
                                                                                         // own PressedCommand and completes at once.
                                                                                         x.PressedCommand.Execute(null);
                                                                                         return TaskHelper
                                                                                             .CompletedTask;
                                                                                     })
                }
            };

            if (toolAssemblyPage.IsGradeColumnVisible)
            {
                newSpreadsheetColumnDefinitions.Add(new SpreadsheetColumnDefinition(x => x.Grade)
                {
                    HeaderSource = new PropertyChangedDefinition(toolAssemblyPage, () => toolAssemblyPage.GradeHeader),
                    IsVisible = true,
                    CellTemplateSelector = new GradeTemplateSelector()
                });
            }

            newSpreadsheetColumnDefinitions.AddRange(new[]
            {
                new SpreadsheetColumnDefinition(x => x.OrderNumber)
                {
                    HeaderSource = new PropertyChangedDefinition(toolAssemblyPage,
                                                                 () => toolAssemblyPage.OrderNumberHeader),
                    IsVisible = true,
                    CellTemplateSelector = new StringCellTemplateSelector()
                },
                new SpreadsheetColumnDefinition("Text")
                {
                    HeaderSource = new PropertyChangedDefinition(toolAssemblyPage,
                                                                 () => toolAssemblyPage.DescriptionHeader),
                    IsVisible = true,
                    CellTemplateSelector = new DescriptionTemplateSelector()
                }
            });

            if (hasFeedsAndSpeeds)
            {
                newSpreadsheetColumnDefinitions.Add(new SpreadsheetColumnDefinition(string.Empty)
                {
                    Header = hasStatusText ? "" : Resource.Status,
                    IsVisible = true,
                    CellTemplateSelector = new GenericCellTemplateSelector(p =>
                        {
                            // Each row's DalRowModel is cast to AssemblyNodeViewModel. Only items
                            // that drive feeds and speeds get the icon, and it starts disabled
                            // until RefreshFeedsAndSpeeds enables it by finding the path that ends
                            // in "feedspeed.png".
                            if (((AssemblyNodeViewModel)p.DalRowModel).DrivesFeedAndSpeed)
                            {
                                return new ImageCellModel(Consts.GetDesktopIconPath("feedspeed.png"),
                                                          () => result.ShowFeedsAndSpeeds(), true)
                                {
                                    Tooltip = Resource.DrivesFnSToolTip,
                                    Enabled = false,
                                };
                            }

                            // Other rows get an empty image cell, so every row has the same number
                            // of columns.
                            return new ImageCellModel(null, null, true);
                        })
                });
            }

            if (hasStatusText)
            {
                newSpreadsheetColumnDefinitions.Add(new SpreadsheetColumnDefinition("ItemStatusMessage")
                {
                    Header = Resource.Status,
                    IsVisible = true,
                    CellTemplateSelector = new GenericCellTemplateSelector((model, columnValue) =>
                        {
                            var assemblyNodeViewModel = model as AssemblyNodeViewModel;
                            // Rows that are not nodes, and nodes whose status is hidden, get an
                            // empty message cell.
                            if (assemblyNodeViewModel == null || !assemblyNodeViewModel.IsStatusVisible)
                            {
                                return new UserMessageWithActionCellModel("");
                            }

                            // The "find replacement" title and command are attached only when the
                            // node allows its item to be replaced; otherwise both are null.
                            return new UserMessageWithActionCellModel(assemblyNodeViewModel.ItemStatusMessage)
                            {
                                Image = assemblyNodeViewModel.StatusImageSource.UriToMobileImagePath(),
                                ActionTitle = assemblyNodeViewModel.CanReplaceItem ? Resource.FindReplacement : null,
                                Command = assemblyNodeViewModel.CanReplaceItem ? assemblyNodeViewModel.ReplaceToolCommand : null
                            };
                        })
                });
            }

            if (toolAssemblyPage.IsBrandColumnVisible)
            {
                newSpreadsheetColumnDefinitions.Add(new SpreadsheetColumnDefinition(string.Empty)
                {
                    Header = Resource.Brand,
                    IsVisible = true,
                    CellTemplateSelector = new AssemblyItemBrandCellTemplateSelector()
                });
            }

            var spreadsheetFromDalModelCreator =
                new SpreadsheetFromDalModelCreator(toolAssemblyPage, newSpreadsheetColumnDefinitions)
                {
                    RowClickAction = row =>
                    {
                        // Clicking an add-related row clicks its first cell, which is cast to
                        // AddRelatedItemCellModel, instead of changing the selection.
                        if (row.Model is AddRelatedItemViewModel)
                        {
                            ((AddRelatedItemCellModel)row.Columns[0]).Click();
                            return TaskHelper.CompletedTask;
                        }

                        result.ActiveRow2 = row;
                        return TaskHelper.CompletedTask;
                    },
                    PostProcessRowFunc = row =>
                    {
                        // Every cell of a miscellaneous-tools group row gets a 2-unit top border
                        // in a fixed colour, which draws a line above that row.
                        if (row.Model is AssemblyMiscToolsGroupViewModel)
                        {
                            foreach (var c in row.Columns.OfType<CellModelBase>())
                            {
                                c.BorderThickness = new BorderThickness
                                {
                                    Top = 2,
                                    BorderColor = Color.FromRgb(5, 83, 156, 255)
                                };
                            }
                        }
                    }
                };

            return spreadsheetFromDalModelCreator;
        }

        /// <summary>
        /// Rebuilds the creator, the spreadsheet, the selection, the legend and the handlers in
        /// that order, but only once SpreadsheetCreator has been assigned.
        /// </summary>
        internal void RegenerateSpreadsheet()
        {
            if (SpreadsheetCreator != null)
            {
                // A fresh creator is built each time so that the optional columns follow the
                // current items and column visibility flags.
                SpreadsheetCreator = CreateSpreadsheetGenerator(DalModel, this);
                SpreadSheet = SpreadsheetCreator.CreateSpreadsheetFromListOfKeyValueModels(DalModel.AssemblyToolItems);
                // The selection is set before "SpreadSheet" is raised, so listeners see the new
                // sheet with a row already selected.
                SelectFirstItemInSpreadsheet();
                // The legend is shown when at least one spare-part row, hidden rows included, is
                // not included.
                DalModel.ShowPartLegend = SpreadSheet.AllRowsIncludingHidden.Select(x => x.Model).OfType<SparePartViewModel>().Any(x => !x.SparePart.IsIncluded);
                OnPropertyChanged("SpreadSheet");

                SpreadSheet.RefreshVisibleRows();
                OnPropertyChanged("ShowPartLegend");

                // When _viewerOpened is true the value passes through false, so a setter that
                // reacts only to changes still sees one. When it is false, the view simply ends up
                // collapsed.
                DalModel.IsGraphicViewExpanded = false;
                DalModel.IsGraphicViewExpanded = _viewerOpened;
                RefreshFeedsAndSpeeds();
                // The collection is captured in a local so the detach lambda targets this same
                // instance even if DalModel.AssemblyToolItems later refers to another one.
                var collection = DalModel.AssemblyToolItems;
                // The previous collection is detached before the current one is attached, so one
                // rebuild cannot leave two subscriptions.
                _unsubscribeSpreadsheet();
                _unsubscribeSpreadsheet = () => { };
                collection.CollectionChanged += AssemblyToolItemsOnCollectionChanged;
                _unsubscribeSpreadsheet += () => collection.CollectionChanged -= AssemblyToolItemsOnCollectionChanged;
                // Also added to _unsubscribePropertyChanged, so whatever runs that delegate
                // detaches the collection handler too.
                _unsubscribePropertyChanged += _unsubscribeSpreadsheet;
                // Attached once over the regenerations (Close removes it): each copy's query starts a
                // feeds-and-speeds request while the assembly's data is missing.
                DalModel.ShowFeedSpeedsCommand.CanExecuteChanged -= ShowFeedSpeedsCommandCanExecuteChanged;
                DalModel.ShowFeedSpeedsCommand.CanExecuteChanged += ShowFeedSpeedsCommandCanExecuteChanged;
            }
        }

        /// <summary>
        /// A change in the feeds-and-speeds command's availability runs the background check again.
        /// </summary>
        private void ShowFeedSpeedsCommandCanExecuteChanged(object sender, EventArgs e)
        {
            RefreshFeedsAndSpeeds();
        }

        /// <summary>
        /// Any add, remove or reset in the item collection triggers a full rebuild, not an update
        /// of single rows.
        /// </summary>
        private void AssemblyToolItemsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            RegenerateSpreadsheet();
        }

        /// <summary>
        /// Disables the button at once, then works out availability on a long-running task. The
        /// assembly and the command are captured before the task starts, so the check uses the
        /// values present at call time.
        /// </summary>
        public void RefreshFeedsAndSpeeds()
        {
            if (DalModel == null || DalModel.ToolAssembly == null)
            {
                return;
            }
            FeedsAndSpeedsButton.Enabled = false;
            IToolAssembly toolAssemblyParam = DalModel.ToolAssembly;
            SimpleCommand refreshFSCommand = Commands.FeedsAndSpeedsCommands.ShowFeedsAndSpeedsCommands;

            TaskHelper.StartNewLongRunning(() =>
                {
                    // The global feeds-and-speeds command decides availability for the captured
                    // assembly; the property, the button and the icon cell all take this one
                    // result.
                    var canExecute = refreshFSCommand.CanExecute(toolAssemblyParam);
                    FeedsAndSpeedsAvailable = canExecute;
                    FeedsAndSpeedsButton.Enabled = canExecute;
                    // Only the icon cell of the first row that drives feeds and speeds is updated.
                    // It is found by its image path suffix, which matches the path set in
                    // CreateSpreadsheetGenerator.
                    var fnsCell = SpreadSheet.AllRowsIncludingHidden
                         .FirstOrDefault(r => (r.Model as AssemblyNodeViewModel)?.DrivesFeedAndSpeed == true)
                         ?.Columns.Find(c => (c as ImageCellModel)?.ImagePath?.EndsWith("feedspeed.png") == true) as ImageCellModel;
                    if (fnsCell != null)
                    {
                        fnsCell.Enabled = canExecute;
                        // Enabled is set first, then RefreshEnabled is called so the cell applies
                        // the new flag.
                        fnsCell.RefreshEnabled();
                    }
                }, true, false, false);
        }

        /// <summary>
        /// Creates the thirteen toolbar buttons and the Menu list, and registers the
        /// projection-length handler. It needs DalModel and must run before the buttons are used.
        /// </summary>
        internal void Initialize()
        {
            // Edit starts disabled and is enabled by RefreshButtonEnableStates2 once a row is
            // selected.
            EditButton = new ButtonWithImageModel("/Icons/FromDesktop/edit.png", Resource.Edit,
                                                  () => ExecuteEditToolCommand(DalModel))
            {
                Enabled = false
            };

            AdapterAdvisorButton = new ButtonWithImageModel("/Icons/FromDesktop/tooladvisor.png", Resource.MachineAdapterAdvisor,
                                                  () =>
                                                  {
                                                      // The advisor command runs on a long-running task,
                                                      // so the press returns at once.
                                                      TaskHelper.StartNewLongRunning(
                                                          () => DalModel.MachineAdapterAdvisorCommand.Execute(DalModel.ToolAssembly), true, false, true);
                                                      return TaskHelper.CompletedTask;
                                                  })
            {
                Enabled = false,
                Visible = DalModel.IsMachineAdapterAdvisorVisible
            };

            DeleteButton = new ButtonWithImageModel("/Icons/FromDesktop/delete.png", Resource.Delete,
                                                    () =>
                                                    {
                                                        if (ActiveRow2 != null)
                                                        {
                                                            // Only the log line depends on ActiveRow2; the
                                                            // delete itself acts on DalModel's current
                                                            // selection.
                                                            Logger.Log.Info("Delete tool item " + ActiveRow2.Columns[0]);
                                                        }

                                                        ExecuteDeleteToolCommand(DalModel);
                                                        return TaskHelper.CompletedTask;
                                                    }) { Enabled = false };
            DetailsButton = new ButtonWithImageModel("/Icons/FromDesktop/details.png", Resource.Details,
                                                     () =>
                                                     {
                                                         DalModel.DetailsToolItemPublic();
                                                         return TaskHelper.CompletedTask;
                                                     })
            { Enabled = true };
            // The handler is kept in a local so the same delegate instance can be removed later
            // through _unsubscribePropertyChanged.
            EventHandler editProjectionCanExecuteChangeHandler = (s, e) => RefreshButtonEnableStates2();
            DalModel.EditProjectionLengthCommand.CanExecuteChanged += editProjectionCanExecuteChangeHandler;
            _unsubscribePropertyChanged += () => { DalModel.EditProjectionLengthCommand.CanExecuteChanged -= editProjectionCanExecuteChangeHandler; };
            EditProjectionLengthButton = new ButtonWithImageModel("/Icons/FromDesktop/editprojectionlength.png", Resource.EditProjectionLength,
                () =>
                {
                    // Any exception from the command or the following steps is caught and dropped,
                    // and the enable states are refreshed afterwards either way.
                    try
                    {
                        DalModel.EditProjectionLengthCommand.Execute(null);
                        DalModel.IsGraphicViewExpanded = true;
                        LoadingMessage = Resource.LoadingData;
                        LoadingTask = DalModel.ExecuteAsyncTask;
                        // When a close task exists, the buttons are refreshed again after it
                        // completes, in addition to the immediate refresh below.
                        DalModel.EditProjectionLengthCloseTask?.ContinueWith(t1 => RefreshButtonEnableStates2());
                    }
                    catch (Exception ex)
                    {
                        //Ignored
                        ex.GetBaseException();
                    }
                    RefreshButtonEnableStates2();
                    return TaskHelper.CompletedTask;
                }) { Enabled = true };
            // The outer lines show the wait message with the whole task as LoadingTask. Inside the
            // task, once the command has run, LoadingTask is pointed at DalModel.ExecuteAsyncTask.
            AdditionalItemsButton = new ButtonWithImageModel("/Icons/FromDesktop/plus.png", Resource.AddAdditionalItems, () =>
                {
                    AddMiscellaneousItemTask = TaskHelper.StartNew(() =>
                        {
                            DalModel.AddMiscellaneousItemsCommand.Execute(null);
                            LoadingMessage = DalModel.WaitMessage;
                            LoadingTask = DalModel.ExecuteAsyncTask;
                        });
                    LoadingMessage = DalModel.WaitMessage;
                    LoadingTask = AddMiscellaneousItemTask;
                    return TaskHelper.CompletedTask;
                }) { Enabled = true };
            
            ExportButton = new ButtonWithImageModel("/Icons/FromDesktop/exporttofile.png", Resource.Export,
                                                    () =>
                                                        {
                                                            DalModel.ExportAssemblyCommand.Execute(null);
                                                            return Task.CompletedTask;
                                                        })
                           {
                               Enabled = true
                           };
            DownloadModelButton = new ButtonWithImageModel("/Icons/FromDesktop/downloadmodel.png", Resource.DownloadModel,
                () =>
                {
                    // The menu is generated from the current selected node, with both download
                    // commands mapped to DalModel's handlers. The items are raised through
                    // ShowDownloadMenu and also returned.
                    var modelMenuItems = _downloadModelDropDownGenerator.GenerateMenu(DalModel.SelectedNode, new Dictionary<RoutedUICommand, Action<FileMenuItem>>
                        {
                            { Commands.Download3DAssembly, DalModel.Download3DAssembly },
                            { Commands.DownloadObjectFile, DalModel.DownloadItemFile }
                        });

                    OnShowDownloadMenu(null, new ShowDownloadMenuEventArgs(modelMenuItems));

                    return modelMenuItems;
                })
            { Enabled = false };
            InsertAboveButton = new ButtonWithImageModel("/Icons/FromDesktop/plus.png", Resource.InsertAbove, () =>
            {
                DalModel.InsertAboveCommand.Execute(null);
                return TaskHelper.CompletedTask;
            }) { Enabled = false };
            SendAssemblyToButton = new ButtonWithImageModel("/Icons/FromDesktop/sendjob.png", Resource.SendAssemblyTo, () =>
            {
                DalModel.SendCopyToCommand.Execute(null);
                return TaskHelper.CompletedTask;
            }) { Enabled = false, Visible = DalModel.IsSendCopyToVisible };
            // Has no action of its own; its submenu is rebuilt from DalModel.MenuItems each time
            // it is opened. Each entry runs its command on a new task that becomes LoadingTask.
            // Its visibility is the opposite of ReturnToButton's.
            AddToJobButton = new ButtonWithImageModel("/Icons/FromDesktop/briefcaseadd.png", Resource.AddTo, null)
            {
                Enabled = true,
                GetSubmenuItems = () =>
                    DalModel.MenuItems.Select(
                        x => new TaskPanelSubmenuItem(x.Name, x.Image.Url, z => { LoadingTask = Task.Factory.StartNew(() => x.SelectedCommand.Execute(null)); })).ToList(),
                Visible = DalModel.IsAddToolToVisible
            };
            ReturnToButton = new ButtonWithImageModel(DalModel.ToolPackageActionButtonImage.Url, DalModel.ToolPackageActionButtonText,
                () =>
                {
                    // Called with null before the command and with DalModel.ExecuteAsyncTask after
                    // it, so the second call reads ExecuteAsyncTask once the command has run.
                    _workflowAggregator.PresentationController.DisableScreenSwitchingToJobInfoOnce(null);
                    OnBeforeClosed();

                    DalModel.AddToolAssemblyToJobCommand.Execute(null);
                    _workflowAggregator.PresentationController.DisableScreenSwitchingToJobInfoOnce(DalModel.ExecuteAsyncTask);

                    return TaskHelper.CompletedTask;
                })
            {
                Enabled = true,
                Visible = !DalModel.IsAddToolToVisible
            };
            // Starts with the availability known at creation; RefreshFeedsAndSpeeds updates it
            // later.
            FeedsAndSpeedsButton = new ButtonWithImageModel("/Icons/FromDesktop/feedspeed.png", Resource.FeedsAndSpeeds, () =>
                {
                    ShowFeedsAndSpeeds();
                    return TaskHelper.CompletedTask;
                }) { Enabled = FeedsAndSpeedsAvailable };

            Menu = new List<ButtonWithImageModel>
            {
                ReturnToButton,
                AddToJobButton, 
                EditButton, 
                DetailsButton, 
                DeleteButton, 
                EditProjectionLengthButton, 
                AdditionalItemsButton,
                AdapterAdvisorButton,
                FeedsAndSpeedsButton,
                ExportButton,
                DownloadModelButton,
                InsertAboveButton,
                SendAssemblyToButton
            };
        }

        /// <summary>
        /// When DalModel has a selected node, its visible row is chosen, or else the first visible
        /// row that is not an add row. For example, a node hidden by filtering falls back to that
        /// first row, and setting ActiveRow2 then moves DalModel.SelectedNode to that row's node.
        /// </summary>
        private void SelectFirstItemInSpreadsheet()
        {
            SpreadSheetRow firstRow;

            if (DalModel?.SelectedNode != null)
            {
                var activeRow = SpreadSheet.VisibleRows.FirstOrDefault(x => x.Model == DalModel.SelectedNode) ??
                                SpreadSheet.VisibleRows.FirstOrDefault(x => !(x.Model is AddRelatedItemViewModel));
                if (activeRow != null)
                {
                    activeRow.IsSelected = true;
                    ActiveRow2 = activeRow;
                }
            }
            else
            {
                // Without a selected node, the first table-entry row is marked. The ActiveRow2
                // assignment below clears all row flags when it changes the selection, but leaves
                // them alone when the chosen row is already active.
                firstRow = SpreadSheet.VisibleRows.FirstOrDefault(x => x.Model is AssemblyViewTableEntry);

                if (firstRow != null)
                {
                    firstRow.IsSelected = true;
                }
                if (SpreadsheetCreator != null)
                {
                    ActiveRow2 = SpreadSheet.VisibleRows.FirstOrDefault(x => !(x.Model is AddRelatedItemViewModel));
                    if (ActiveRow2 != null)
                    {
                        ActiveRow2.IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Starts the edit and shows its loading state, then returns a completed task without
        /// waiting for the edit.
        /// </summary>
        private Task ExecuteEditToolCommand(ToolAssemblyPageViewModel toolAssemblyPage)
        {
            Logger.Log.Info("ExecuteEditToolCommand: Edit tool item " + toolAssemblyPage.SelectedItemName);
            var editTask = toolAssemblyPage.EditToolItemAsync_(null);

            LoadingMessage = Resource.LoadingData;
            // A faulted edit skips the filter copy. Otherwise the current job's assembly is used,
            // which is not necessarily this model's ToolAssembly.
            LoadingTask = editTask.ContinueWithSynchronously(x =>
            {
                if (x.IsFaulted)
                {
                    return;
                }
                var assembly = _workflowAggregator.User.CurrentJob.CurrentToolAssembly;
                var currentAssemblyFilters = assembly.CurrentFilters;
                foreach (var page in assembly.CurrentNavigationHistory.Book)
                {
                    var pg = page as TreeItemsNodeSourceInfo;
                    // Only non-root tree-item pages receive the active filters, and only when the
                    // assembly has no more than one item.
                    if (!page.IsRootPage && pg != null && !assembly.HasMoreThanOneItem)
                    {
                        pg.FilterList = assembly.ActiveFilters;
                    }
                }
                Logger.Log.Info("ExecuteEditToolCommand: Filters type: " + (currentAssemblyFilters == null ? "null" : currentAssemblyFilters.GetType().ToString()));
            });

            return TaskHelper.CompletedTask;
        }


        /// <summary>
        /// The graphics view state is recorded inside the task just before the delete command runs,
        /// and RegenerateSpreadsheet later restores it.
        /// </summary>
        private void ExecuteDeleteToolCommand(ToolAssemblyPageViewModel toolAssemblyPage)
        {
            NonUiLoadingTask = TaskHelper.StartNewLongRunning(() =>
                {
                    _viewerOpened = toolAssemblyPage.IsGraphicViewExpanded;
                    toolAssemblyPage.DeleteToolCommand.Execute(null);
                }, true, false, true);
        }

        /// <summary>
        /// Runs base.Close without waiting for it, detaches the collection handler and resets it to
        /// a no-op, so a later Close does not detach again. It then removes the command handler and
        /// leaves the graphics view.
        /// </summary>
        public override Task Close()
        {
            base.Close();
            _unsubscribeSpreadsheet();
            _unsubscribeSpreadsheet = () => { };
            DalModel.ShowFeedSpeedsCommand.CanExecuteChanged -= ShowFeedSpeedsCommandCanExecuteChanged;
            DalModel.GraphicsViewModel.Leave();
            return TaskHelper.CompletedTask;
        }

        #region IModelWithDalViewModel Members

        /// <summary>
        /// Exposes DalModel through the interface as its async-enabled view model.
        /// </summary>
        IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel
        {
            get { return DalModel; }
        }

        #endregion
    }
}
