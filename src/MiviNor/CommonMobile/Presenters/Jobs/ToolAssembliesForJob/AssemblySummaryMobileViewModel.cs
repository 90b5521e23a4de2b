/*
 * Shows a job's tool assemblies as a mobile spreadsheet backed by an AssemblySummaryViewModel, and
 * offers toolbar buttons that forward to that view model's commands. The constructor stores the
 * dependencies and an empty placeholder sheet. Initialize must then be called with the data view
 * model: it subscribes weakly to its property changes, builds the menu and generates the sheet
 * from AssembliesCollection using columns that the derived class supplies. Changes on the data
 * view model then drive sheet regeneration, selection sync, loading state and legend visibility.
 * Selection flows both ways through one checkbox template selector, and row moves reorder the
 * sheet at once while the data update runs on a background task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using MiviNor._Stubs;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.AssemblyView.MenuItems;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.CommonMobile.Presenters.User;
using MiviNor.Interface;
using MiviNor.MobilePresenters.ComponentsOverrides.SpreadSheet;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Menu;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.MobilePresenters.Events;
using MiviNor.CommonMobile.DalExtensions;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.CommonMobile.Presenters.Jobs.ToolAssembliesForJob
{
    /// <summary>
    /// Abstract base: derived classes must supply the column list and can override GetMenuButtons
    /// and RefreshButtonEnableStates to add their own buttons.
    /// </summary>
    public abstract class AssemblySummaryMobileViewModel : ModelBase, IModelWithDalViewModel, IEditJobSplitViewMainViewModel
    {
        private readonly IJob _job;

        protected readonly IWorkflowAggregator _workflowAggregator;
        protected readonly IRenameDialog _renameDialog;
        protected readonly DownloadModelDropDownGenerator _downloadModelDropDownGenerator;

        /// <summary>
        /// Set only when a derived column list calls CreateCheckboxColumnDefinition, and cleared
        /// again by Close, so the code that reads it tests for null first.
        /// </summary>
        private CheckboxCellTemplateSelector<AssemblyNodeViewModel> _checkboxTemplate;

        /// <summary>
        /// Called once, from InitializeSpreadSheet; SpreadsheetGenerator keeps the returned
        /// definitions and reuses them on every regeneration.
        /// </summary>
        protected abstract List<SpreadsheetColumnDefinition> GetSpreadsheetColumnDefinitions();

        public AssemblySummaryViewModel DalViewModel { get; private set; }
        IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel { get { return DalViewModel; } }
        public SpreadSheetModel SpreadSheet { get; internal set; }

        public SpreadsheetFromDalModelCreator SpreadsheetGenerator { get; set; }

        public NavigationBarModel NavigationBarModel { get; set; }

        public ButtonWithImageModel DownloadModelButton { get; protected set; }
        public ButtonWithImageModel AddToCartButton { get; protected set; }
        public ButtonWithImageModel CheckAvailabilityButton { get; protected set; }
        public ButtonWithImageModel SendCopyToButton { get; protected set; }

        public ButtonWithImageModel ExportButton { get; protected set; }


        public IJob Job => _job;

        /// <summary>
        /// Re-evaluated on every read; RefreshButtonEnableStates raises CanExecuteChanged on this
        /// command so that bindings query it again.
        /// </summary>
        public bool UpEnabled => DalViewModel.MoveAssemblyUpCommand.CanExecute(null);

        /// <summary>
        /// Set by MoveRow to the background data update, so a caller can await it after the sheet
        /// has already been reordered.
        /// </summary>
        public Task RowMovingTask { get; protected set; }

        private bool _isFirstLoad = true;

        /// <summary>
        /// Guards the one-time subscription to ExportAssemblyCommand.CanExecuteChanged, so that
        /// repeated button refreshes don't stack handlers.
        /// </summary>
        private bool _exportStateHandlerSet;

        public bool DownEnabled => DalViewModel.MoveAssemblyDownCommand.CanExecute(null);

        public List<ButtonWithImageModel> Menu { get; internal set; }
        public BindingList<ToolAssemblyTableViewEntry_Base> AssemblyViewEntriesAsTableView { get; set; }

        public Task BackgroundTask { get; internal set; }
        internal Task FeedsAndSpeedsUpdateTask { get; set; }

        /// <summary>
        /// These names are compared by exact string equality against
        /// PropertyChangedEventArgs.PropertyName in DalViewModel_PropertyChanged, so they must
        /// match the data view model's property names.
        /// </summary>
        private static readonly string AssembliesCollectionPropertyName = "AssembliesCollection";
        private static readonly string SelectedJobAssemblyItemPropertyName = "SelectedJobAssemblyItem";
        private static readonly string ShowPartLegendPropertyName = "ShowPartLegend";
        private static readonly string ExecuteAsyncTaskPropertyName = "ExecuteAsyncTask";

        public bool ShowPartLegend => DalViewModel.ShowPartLegend;

        public AssemblySummaryMobileViewModel(
            IJob job,
            IWorkflowAggregator workflowAggregator,
            IRenameDialog renameDialog,
            DownloadModelDropDownGenerator downloadModelDropDownGenerator)
        {
            _job = job;
            _workflowAggregator = workflowAggregator;
            _renameDialog = renameDialog;
            _downloadModelDropDownGenerator = downloadModelDropDownGenerator;
            // Placeholder so SpreadSheet is never null before Initialize; InitializeSpreadSheet
            // replaces it unless setup throws first.
            SpreadSheet = new ToolAssembliesSpreadSheetModel(new List<SpreadSheetRow>());
        }

        /// <summary>
        /// Must run before any member that reads DalViewModel, since every command, button state
        /// and the sheet itself come from it.
        /// </summary>
        public void Initialize(AssemblySummaryViewModel dalViewModel)
        {
            DalViewModel = dalViewModel;
            // The handler is routed through the host argument instead of capturing this, so the
            // lambda holds no strong reference to the presenter.
            WeakEventManager.SetPropertyChangedHandler<AssemblySummaryMobileViewModel>(
                this,
                e => DalViewModel.PropertyChanged += e,
                e => DalViewModel.PropertyChanged -= e,
                (host, sender, e) => host.DalViewModel_PropertyChanged(sender, e));
            // Buttons are built before the sheet, because the checkbox column created during sheet
            // setup hooks RefreshButtonEnableStates, which reads the button properties.
            Menu = GetMenuButtons();
            InitializeSpreadSheet();
        }

        private void InitializeSpreadSheet()
        {
            // If column creation or generation throws, the error becomes ExceptionMessage.
            // SpreadsheetGenerator may then stay null, which DalViewModel_PropertyChanged checks
            // before regenerating.
            try
            {
                var generateKeyValueModels = GetSpreadsheetColumnDefinitions();
                SpreadsheetGenerator = new SpreadsheetFromDalModelCreator(DalViewModel, generateKeyValueModels)
                {
                    UpdateGridWhenPropertyChanges = true,
                    EnableNeutralSorting = false,
                    RowClickAction = (row) =>
                    {
                        // A row click is forwarded to the checkbox template, if one exists; the
                        // work is synchronous, so a completed task is returned.
                        _checkboxTemplate?.HandleSelectionOnRowClick(row);
                        return TaskHelper.CompletedTask;
                    },
                };
                SpreadSheet = SpreadsheetGenerator.CreateSpreadsheetFromListOfKeyValueModels(DalViewModel.AssembliesCollection);
                SpreadSheet.AlwaysShowChildrenWhenFiltering = true;
                SpreadSheet.UseHeaders2 = true;
                // Mirrors the data view model's current selection into the newly built rows.
                SelectNodeOnDalSynchronization();
            }
            catch (Exception ex)
            {
                ExceptionMessage = Bootstrapper.CreateErrorViewModel(ex, "", false);
            }
        }

        /// <summary>
        /// Derived classes include this column in their definitions. As a side effect each call
        /// stores a new _checkboxTemplate and weakly hooks its CheckableStateChanged, so every
        /// check change refreshes the button enable states.
        /// </summary>
        protected SpreadsheetColumnDefinition CreateCheckboxColumnDefinition()
        {
            var checkboxColumnDefinition = new SpreadsheetColumnDefinition(
                                x => x.IsSelectCheckboxVisible)
            {
                Header = "",
                IsVisible = true,
                CellTemplateSelector = _checkboxTemplate = new CheckboxCellTemplateSelector<AssemblyNodeViewModel>(
                DalViewModel.SelectedItems,
                row =>
                {
                    DalViewModel.SelectedJobAssemblyItem = row as KeyValueModel;
                })
                {
                    CheckboxVisibleFunc = (x) => x.IsSelectCheckboxVisible,
                    AllowSelectionForNonCheckboxedItems = true
                }
            };
            WeakEventManager.SetAnyHandler<AssemblySummaryMobileViewModel>(
                this,
                e => _checkboxTemplate.CheckableStateChanged += e,
                e => _checkboxTemplate.CheckableStateChanged -= e,
                (host, sender, e) => host.RefreshButtonEnableStates());

            return checkboxColumnDefinition;
        }

        /// <summary>
        /// Static factory that receives the presenter explicitly. Only AssemblyNodeViewModel rows
        /// whose IsShoppingCartVisible is true get a cart icon; any other row gets an empty image
        /// cell with no action.
        /// </summary>
        public static GenericCellTemplateSelector CreateShoppingCartCellTemplateSelector(AssemblySummaryMobileViewModel model)
        {
            return new GenericCellTemplateSelector((row, cell) =>
            {
                var toolItemDalModel = row as AssemblyNodeViewModel;

                if (toolItemDalModel != null && toolItemDalModel.IsShoppingCartVisible)
                {
                    return new ImageCellModel("/Icons/FromDesktop/shoppingcartadd.png", async () =>
                    {
                        // The cart command runs on a long-running task, and the visible rows are
                        // refreshed only after it finishes, so the cells reflect the new cart
                        // state.
                        await TaskHelper.StartNewLongRunning(() => toolItemDalModel.ShoppingCartCommand.Execute(toolItemDalModel));
                        model.SpreadSheet.RefreshVisibleRows();
                    })
                    { EnabledFunction = () => { try { return toolItemDalModel.ShoppingCartCommand.CanExecute(toolItemDalModel); } catch (Exception) { return false; } } };
                }
                return new ImageCellModel(string.Empty, (Action)null);
            });
        }

        /// <summary>
        /// Assigns the shared button properties used by RefreshButtonEnableStates; overrides are
        /// expected to assemble the actual Menu list.
        /// </summary>
        protected virtual List<ButtonWithImageModel> GetMenuButtons()
        {
            AddToCartButton = GetAddToCartButton();
            DownloadModelButton = new ButtonWithImageModel("/Icons/FromDesktop/downloadmodel.png",Resource.DownloadModel, () =>
            {
                // Maps each download command to its data view model handler. The generated menu
                // for the selected item is both raised through ShowDownloadMenu and returned to
                // the button.
                var handlers = new Dictionary<RoutedUICommand, Action<FileMenuItem>>
                {
                    { Commands.Download3DAssembly, DalViewModel.Download3DAssembly},
                    { Commands.DownloadObjectFile, DalViewModel.DownloadItemFile}
                };
                var menu = _downloadModelDropDownGenerator.GenerateMenu(DalViewModel.SelectedJobAssemblyItem, handlers);
                OnShowDownloadMenu(null, new ShowDownloadMenuEventArgs(menu));
                return menu;
            }) { Enabled = false };

            CheckAvailabilityButton = GetAvailabilityButton();
            SendCopyToButton = GetSendCopyToButton();
            ExportButton = new ButtonWithImageModel("/Icons/FromDesktop/exporttofile.png", Resource.Export,
                () =>
                {
                    // Clears the loading text before export, so a message left over from an
                    // earlier async task isn't shown during export.
                    LoadingMessage = "";
                    DalViewModel.ExportAssemblyCommand.Execute(null);
                    return TaskHelper.CompletedTask;
                });

            return null;
        }

        /// <summary>
        /// Rebuilds the whole sheet from the current collection, then restores the selection and
        /// sorting on the header at index 1. It raises SpreadSheet so views rebind, and refreshes
        /// the buttons because the selection may have changed.
        /// </summary>
        protected void RegenerateSpreadsheet()
        {
            SpreadSheet = SpreadsheetGenerator.CreateSpreadsheetFromListOfKeyValueModels(DalViewModel.AssembliesCollection);
            SpreadSheet.AlwaysShowChildrenWhenFiltering = true;
            SelectNodeOnDalSynchronization();
            ((SpreadSheetHeader)SpreadSheet.Headers2[1]).ApplySorting(true);
            OnPropertyChanged("SpreadSheet");
            _isFirstLoad = false;
            RefreshButtonEnableStates();
        }

        /// <summary>
        /// Does nothing without a checkbox column. The check against existing rows runs even when
        /// nothing is selected, so the selection set is matched to the current rows after every
        /// regeneration.
        /// </summary>
        private void SelectNodeOnDalSynchronization()
        {
            if (_checkboxTemplate == null)
            {
                return;
            }

            if (DalViewModel.SelectedJobAssemblyItem != null)
            {
                _checkboxTemplate.SelectSingleNodeOnDalSynchronization(DalViewModel.SelectedJobAssemblyItem as AssemblyNodeViewModel);
            }

            _checkboxTemplate.VerifyThatAllSelectedItemsExistInTable();
        }

        /// <summary>
        /// Runs the cart update on a long-running task and returns it, so the caller can await
        /// completion.
        /// </summary>
        public Task AddToolToShoppingCartAsync(ToolAssemblyTableViewEntry_Base entry)
        {
            return TaskHelper.StartNewLongRunning(() => AddToolToShoppingCart(entry));
        }

        private void AddToolToShoppingCart(ToolAssemblyTableViewEntry_Base entry)
        {
            entry.AddToShoppingCart();
            EventAggregator.Hub.Publish(new OnShoppingCartUpdatedEvent(this));
            foreach (var assemblyEntry in this.AssemblyViewEntriesAsTableView)
            {
                // Each entry's flag is recomputed after the update; an entry with no delegate
                // counts as disabled.
                assemblyEntry.IsAddToShoppingCartEnabled = assemblyEntry.GetIsAddToShoppingCartEnabled != null && assemblyEntry.GetIsAddToShoppingCartEnabled();
            }
        }

        /// <summary>
        /// The move commands are cast to SimpleCommand to raise CanExecuteChanged, which makes
        /// UpEnabled and DownEnabled re-query. The other buttons read their state straight from the
        /// data view model.
        /// </summary>
        protected virtual void RefreshButtonEnableStates()
        {
            ((SimpleCommand)(object)DalViewModel.MoveAssemblyUpCommand).RaiseCanExecuteChanged();
            ((SimpleCommand)(object)DalViewModel.MoveAssemblyDownCommand).RaiseCanExecuteChanged();
            DownloadModelButton.Enabled = DalViewModel.CanDownloadModel;
            AddToCartButton.Enabled = DalViewModel.AddItemToCartCommand.CanExecute(null);
            CheckAvailabilityButton.Enabled = DalViewModel.CheckAvailabilityCommand.CanExecute(null);
            SendCopyToButton.Enabled = DalViewModel.SendCopyToCommand.CanExecute(null);
            if (!_exportStateHandlerSet)
            {
                _exportStateHandlerSet = true;
                WeakEventManager.SetAnyHandler<AssemblySummaryMobileViewModel>(
                    this,
                    e => DalViewModel.ExportAssemblyCommand.CanExecuteChanged += e,
                    e => DalViewModel.ExportAssemblyCommand.CanExecuteChanged -= e,
                    (host, sender, e) =>
                    {
                        // Export state is checked against SelectedAssembly and the tooltip is
                        // copied from the data view model each time the command's CanExecute
                        // changes.
                        host.ExportButton.Enabled = host.DalViewModel.ExportAssemblyCommand.CanExecute(host.DalViewModel.SelectedAssembly);
                        host.ExportButton.Tooltip = host.DalViewModel.ExportAssemblyButtonToolTip;
                    });
            }

        }

        /// <summary>
        /// Visible indices are turned into positions among all assembly rows, hidden ones included.
        /// Example with A,B,C,D at 0..3, all visible: moving A (0) above D (3) gives newIndex 3,
        /// then 2 because the move is downward, giving B,C,A,D. Moving D above B gives newIndex 1,
        /// giving A,D,B,C.
        /// </summary>
        public Task MoveRow(int movingRowVisibleIndex, int insertAboveVisibleRowIndex)
        {
            if (!IsMovingAllowed(movingRowVisibleIndex, insertAboveVisibleRowIndex))
            {
                return TaskHelper.CompletedTask;
            }
            var movingAssemblyViewModel = SpreadSheet.VisibleRows[movingRowVisibleIndex].Model as AssemblyViewModel;
            var movingItem = movingAssemblyViewModel?.ToolAssembly;
            if (movingItem == null)
            {
                return TaskHelper.CompletedTask;
            }
            var items = SpreadSheet.AllRowsIncludingHidden.Select(x => x.Model).OfType<AssemblyViewModel>().Select(x => x.ToolAssembly).ToList();
            var movingIndex = items.IndexOf(movingItem);
            int newIndex = 1;
            // Dropping below the last visible row sends the item to the last position.
            if (insertAboveVisibleRowIndex == SpreadSheet.VisibleRows.Count)
            {
                newIndex = items.Count - 1;
            }
            else
            {
                var insertingAboveItem = (SpreadSheet.VisibleRows[insertAboveVisibleRowIndex].Model as AssemblyViewModel).With(x => x.ToolAssembly);
                if (insertingAboveItem == null)
                {
                    return TaskHelper.CompletedTask;
                }
                var insertingAboveIndex = items.IndexOf(insertingAboveItem);
                newIndex = insertingAboveIndex;

                // The target directly follows the moving item, so the order would not change.
                if (newIndex - 1 == movingIndex)
                {
                    return TaskHelper.CompletedTask;
                }

                // When moving down, removing the item first shifts later items up by one, so the
                // target position shrinks by one.
                if (insertAboveVisibleRowIndex > movingRowVisibleIndex)
                {
                    newIndex--;
                }
            }
            RowMovingTask = TaskHelper.StartNewLongRunning(() =>
                {
                    DalViewModel.UpateAssemblyToolItemCollectionIndex(movingAssemblyViewModel, newIndex);
                    movingAssemblyViewModel.NotifyAssemblyMoved();
                });
            // The sheet is shifted at once by the position difference (2 in the A-above-D example)
            // while the data update is still running.
            SpreadSheet.MoveRootRowUpOrDown2(SpreadSheet.VisibleRows[movingRowVisibleIndex], newIndex - movingIndex);
            SpreadSheet.RefreshVisibleRows();
            return RowMovingTask;
        }

        public void DownClick()
        {
            DalViewModel.MoveAssemblyDownCommand.Execute(null);
            // BackgroundTask takes whatever ExecuteAsyncTask holds after the command returns.
            BackgroundTask = DalViewModel.ExecuteAsyncTask;
        }

        public void UpClick()
        {
            DalViewModel.MoveAssemblyUpCommand.Execute(null);
            BackgroundTask = DalViewModel.ExecuteAsyncTask;
        }

        /// <summary>
        /// An index past the end returns false; only assembly rows can be dragged, not their child
        /// rows.
        /// </summary>
        public bool IsRowMovable(int movingRowVisibleIndex)
        {
            if (SpreadSheet.VisibleRows.Count <= movingRowVisibleIndex)
            {
                return false;
            }

            return SpreadSheet.VisibleRows[movingRowVisibleIndex].Model is AssemblyViewModel;
        }

        /// <summary>
        /// insertAboveVisibleRowIndex may equal VisibleRows.Count, which means dropping below the
        /// last row; the moving index must point at an existing row.
        /// </summary>
        public bool IsMovingAllowed(int movingRowVisibleIndex, int insertAboveVisibleRowIndex)
        {
            if (movingRowVisibleIndex == insertAboveVisibleRowIndex)
            {
                return false;
            }
            if (movingRowVisibleIndex < 0 || insertAboveVisibleRowIndex < 0
                || movingRowVisibleIndex > SpreadSheet.VisibleRows.Count - 1 || insertAboveVisibleRowIndex > SpreadSheet.VisibleRows.Count)
            {
                return false;
            }
            if (!(SpreadSheet.VisibleRows[movingRowVisibleIndex].Model is AssemblyViewModel))
            {
                return false;
            }
            if (insertAboveVisibleRowIndex != SpreadSheet.VisibleRows.Count && !(SpreadSheet.VisibleRows[insertAboveVisibleRowIndex].Model is AssemblyViewModel))
            {
                return false;
            }
            // When moving down, child rows above the drop target are skipped to find the nearest
            // assembly. Example: rows A, a child of A, B; dropping A above B (2) skips row 1,
            // reaches A at 0, and is refused because A would stay in place.
            if (movingRowVisibleIndex < insertAboveVisibleRowIndex)
            {
                var upperRow = insertAboveVisibleRowIndex - 1;
                while (upperRow > -1 && !(SpreadSheet.VisibleRows[upperRow].Model is AssemblyViewModel))
                {
                    upperRow--;
                }
                if (upperRow == movingRowVisibleIndex)
                {
                    return false;
                }
            }
            return true;
        }

        public void ApplyDefaultAction()
        {
            // Executes only when the command allows it, so an unavailable default action is a
            // silent no-op.
            if (DalViewModel.ApplyDefaultActionCommand.CanExecute(null))
            {
                DalViewModel.ApplyDefaultActionCommand.Execute(null);
            }
        }

        protected ButtonWithImageModel GetAdditionalItemsButton()
        {
            return new ButtonWithImageModel("/Icons/FromDesktop/plus.png", Resource.AddAdditionalItems, () =>
            {
                // Assigning ExecuteAsyncTask lets the loading state pick up the task through
                // DalViewModel_PropertyChanged, if the data view model raises that change. Errors
                // are logged, not rethrown, and the click returns at once.
                DalViewModel.ExecuteAsyncTask = TaskHelper.StartNewLongRunning(() =>
                {
                    try
                    {
                        DalViewModel.AddMiscellaneousItemsCommand.Execute(DalViewModel.SelectedAssembly);
                    }
                    catch (Exception e)
                    {
                        Logger.Log.Error("Error adding additional items {0}", e);
                    }
                });
                return TaskHelper.CompletedTask;
            }) { Enabled = false };

        }

        protected ButtonWithImageModel GetDetailsButton()
        {
            return new ButtonWithImageModel("/Icons/FromDesktop/details.png", Resource.Details, () =>
            {
                // Fire-and-forget: the button returns a completed task while the details command
                // still runs.
                TaskHelper.StartNewLongRunning(() => DalViewModel.DetailsToolCommand.Execute(null));
                return TaskHelper.CompletedTask;
            }) { Enabled = false };

        }

        protected ButtonWithImageModel GetAvailabilityButton()
        {
            return new ButtonWithImageModel(Consts.GetDesktopIconPath("availability.png"), Resource.CheckAvailability, () =>
            {
                TaskHelper.StartNewLongRunning(() => DalViewModel.CheckAvailabilityCommand.Execute(null));
                return TaskHelper.CompletedTask;
            }) { Enabled = false };
        }

        protected ButtonWithImageModel GetSendCopyToButton()
        {
            return new ButtonWithImageModel(Consts.GetDesktopIconPath("sendjob.png"), Resource.SendCopyTo, () =>
            {
                TaskHelper.StartNewLongRunning(() => DalViewModel.SendCopyToCommand.Execute(null));
                return TaskHelper.CompletedTask;
            }) { Visible = DalViewModel.IsSendCopyToVisible, Enabled = false };
        }

        protected ButtonWithImageModel GetAddToCartButton()
        {
            return new ButtonWithImageModel("/Icons/FromDesktop/newshoppingcart.png", Resource.AddItemToCart,
                null)
            {
                GetSubmenuItems = () =>
                {
                    // The command runs first so the data view model can fill MenuItems, which are
                    // then shown with no workflow aggregator.
                    DalViewModel.AddItemToCartCommand.Execute(null);
                    return DalViewModel.MenuItems.ShowMenuItems(null, true);
                }
            };
        }

        protected ButtonWithImageModel GetRenameButton()
        {
            return new ButtonWithImageModel("/Icons/FromDesktop/rename.png", Resource.Rename, () =>
            {
                TaskHelper.StartNewLongRunning(() => DalViewModel.RenameAssemblyCommand.Execute(null));
                return TaskHelper.CompletedTask;
            })
            { Enabled = false };

        }

        protected ButtonWithImageModel GetDeleteButton()
        {
            return new ButtonWithImageModel("/Icons/FromDesktop/delete.png", Resource.Delete,
                async () =>
                {
                    await TaskHelper.StartNewLongRunning(() =>
                       DalViewModel.DeleteAssemblyCommand.Execute(null));
                    // Falls back to a completed task, so BackgroundTask is never null after a
                    // delete.
                    BackgroundTask = DalViewModel.ExecuteAsyncTask ?? TaskHelper.CompletedTask;
                })
            { Enabled = false };
        }

        protected ButtonWithImageModel GetEditButton()
        {
            return new ButtonWithImageModel("/Icons/FromDesktop/toolopen.png", Resource.Open,
              () =>
                {
                    // Runs on a long-running task; the click returns before the edit finishes.
                    TaskHelper.StartNewLongRunning(() =>
                    {
                        DalViewModel.EditAssemblyCommand.Execute(null);
                        return Job.CurrentToolAssembly;
                    });
                    return TaskHelper.CompletedTask;
                })
            { Enabled = false };
        }

        protected ButtonWithImageModel GetCopyButton()
        {
            return new ButtonWithImageModel("/Icons/FromDesktop/mytoolstojob.png", Resource.CopyTo,
                null)
            {
                Enabled = false,
                GetSubmenuItems = () =>
                {
                    DalViewModel.CopyToolToCommand.Execute(null);
                    // Unlike the add-to-cart submenu, the copy targets are built with the workflow
                    // aggregator.
                    return DalViewModel.MenuItems.ShowMenuItems(_workflowAggregator, true);
                }
            };
        }

        private void DalViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == AssembliesCollectionPropertyName)
            {
                // The generator is null if sheet setup failed, and then the collection change is
                // ignored.
                if (SpreadsheetGenerator != null)
                {
                    RegenerateSpreadsheet();
                }
            }
            else if (e.PropertyName == SelectedJobAssemblyItemPropertyName)
            {
                SelectNodeOnDalSynchronization();
            }
            else if (e.PropertyName == ExecuteAsyncTaskPropertyName)
            {
                // The message is set before the task, so the view already has the text when it
                // reacts to the new LoadingTask.
                LoadingMessage = DalViewModel.WaitMessage;
                LoadingTask = DalViewModel.ExecuteAsyncTask;
            }
            else if (e.PropertyName == ShowPartLegendPropertyName)
            {
                OnPropertyChanged("ShowPartLegend");
            }
        }

        public override Task Close()
        {
            // The template is disposed and cleared, so later row clicks and selection syncs fall
            // through their null checks.
            if (_checkboxTemplate != null)
            {
                _checkboxTemplate.Dispose();
                _checkboxTemplate = null;
            }
            base.Close();
            return TaskHelper.CompletedTask;
        }

        /// <summary>
        /// The download button raises this with a null sender and the generated menu.
        /// </summary>
        public event EventHandler<ShowDownloadMenuEventArgs> ShowDownloadMenu;
        protected virtual void OnShowDownloadMenu(object sender, ShowDownloadMenuEventArgs e)
        {
            ShowDownloadMenu?.Invoke(sender, e);
        }
    }
}
