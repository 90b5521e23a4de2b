/*
 * Shows a data-layer inventory view model as a mobile spreadsheet with a toolbar. Initialize
 * stores the MyInventoryViewModel, builds the buttons, builds the spreadsheet and then subscribes
 * to the model's property changes, which reach DalPropertyChanged. A change to InventoryItems
 * rebuilds the whole spreadsheet and selects its first row. A change to SelectedItem syncs the
 * checkbox selector and scrolls to the selected row. Button enablement is computed on a background
 * task and applied on the UI thread only if the selection has not changed meanwhile. Close drops
 * the data model and disposes the spreadsheet creator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Menu;
using MiviNor.Client.Infrastructure.View_Models.Inventory;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.AssemblyView.MenuItems;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;
using MiviNor.MobilePresenters.ComponentsOverrides.SpreadSheet.SpreadsheetTemplates;
using MiviNor.MobilePresenters.Helpers;
using System.Globalization;
using MiviNor.CommonMobile.Models;

namespace MiviNor.MobilePresenters.Presenters.Inventory
{
    public class MyInventoryMobileViewModel : Models.UiModelsBase.ModelBase, IModel, IModelWithDalViewModel {
        private readonly IWorkflowAggregator _workflowAggregator;
        private readonly DownloadModelDropDownGenerator _downloadModelDropDownGenerator;
        private SpreadsheetFromDalModelCreator _spreadSheetCreator;
        private SpreadSheetModel _spreadSheet;
        /// <summary>
        /// Assigned as a side effect inside GetSpreadsheetColumnDefinitions, so every
        /// CreateSpreadsheet call replaces it. It stays null until the spreadsheet is first built,
        /// which is why the SelectedItem branch checks it.
        /// </summary>
        private CheckboxCellTemplateSelector<InventoryNodeViewModel> _checkboxCellTemplateSelector;
        public NavigationBarModel NavigationBarModel { get; }

        public MyInventoryViewModel DalViewModel { get; private set; }
        MiviNor._Stubs.IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel { get { return DalViewModel; } }

        public MyInventoryMobileViewModel(IWorkflowAggregator workflowAggregator, DownloadModelDropDownGenerator downloadModelDropDownGenerator)
        {
            _workflowAggregator = workflowAggregator;
            _downloadModelDropDownGenerator = downloadModelDropDownGenerator;
            HandleIsBusyFromDal = true;
        }

        /// <summary>
        /// The order matters. The button closures and CreateSpreadsheet read DalViewModel, so it is
        /// set first. CreateSpreadsheet creates the checkbox selector that DalPropertyChanged uses.
        /// Subscribing last means no change event arrives before a spreadsheet exists.
        /// </summary>
        public void Initialize(MyInventoryViewModel dalViewModel)
        {
            DalViewModel = dalViewModel;
            Menu = CreateButtons();
            CreateSpreadsheet();
            SubscribeToDalModelPropertyChanged(dalViewModel);
        }

        public List<ButtonWithImageModel> Menu { get; internal set; }

        /// <summary>
        /// Raised by the download button with the pending menu-creation task, so a view can show
        /// the menu once that task completes.
        /// </summary>
        public virtual event EventHandler<ShowDownloadMenuEventArgs> ShowDownloadMenu;

        protected virtual void OnShowDownloadMenu(ShowDownloadMenuEventArgs e)
        {
            ShowDownloadMenu?.Invoke(this, e);
        }

        public SpreadSheetModel SpreadSheet
        {
            get
            {
                return _spreadSheet;
            }
            set
            {
                _spreadSheet = value;
                OnPropertyChanged(nameof(SpreadSheet));
            }
        }

        protected override void DalPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            base.DalPropertyChanged(sender, propertyChangedEventArgs);
            // Close sets DalViewModel to null, so events arriving after closing are ignored here.
            if (DalViewModel == null)
            {
                return;
            }
            if (propertyChangedEventArgs.PropertyName == nameof(DalViewModel.InventoryItems))
            {
                // The spreadsheet, its creator and the checkbox selector are all rebuilt from the
                // new item list, not patched in place.
                CreateSpreadsheet();
                // Rows hidden by filtering are counted, so the first row overall is selected. For
                // example, three items select row 0, while an empty list deselects everything.
                if (SpreadSheet.AllRowsIncludingHidden.Count > 0)
                {
                    _checkboxCellTemplateSelector.SelectSingleNode(SpreadSheet.AllRowsIncludingHidden[0].Model as InventoryNodeViewModel);
                }
                else
                {
                    _checkboxCellTemplateSelector.DeselectAll();
                }
                UpdateButtonsState();
                // The row refresh and the IsItemsSourceEmpty notification are deferred to the UI
                // thread and run in that order, after the rebuild above.
                TaskHelper.BeginInvokeOnUIThread(() =>
                {
                    SpreadSheet.RefreshVisibleRows();
                    DalViewModel.RaisePropertyChanged(nameof(DalViewModel.IsItemsSourceEmpty));
                });
            }
            else if (propertyChangedEventArgs.PropertyName == nameof(DalViewModel.SelectedItem))
            {
                // The scroll and the button refresh happen only when the selector returns true for
                // the data model's new SelectedItem.
                if (_checkboxCellTemplateSelector != null && _checkboxCellTemplateSelector.SelectSingleNodeOnDalSynchronization(DalViewModel.SelectedItem))
                {
                    _spreadSheet.ScrollToSelected();
                    UpdateButtonsState();
                }
            }
        }

        public ButtonWithImageModel OpenButton { get; set; }
        public ButtonWithImageModel DetailsButton { get; set; }
        public ButtonWithImageModel DeleteButton { get; set; }
        public ButtonWithImageModel DownloadModelButton { get; set; }
        public ButtonWithImageModel AddToButton { get; set; }
        public ButtonWithImageModel AddToCartButton { get; set; }
        public ButtonWithImageModel ManageInventoryButton { get; set; }

        /// <summary>
        /// Each button wraps a data-model command. The closures read DalViewModel when pressed, not
        /// when built, so they follow whichever model Initialize stored.
        /// </summary>
        protected List<ButtonWithImageModel> CreateButtons()
        {
            OpenButton = new ButtonWithImageModel(
                "/Icons/FromDesktop/toolopen.png", Resource.Open, () =>
                {
                     // The open command runs on a separate task. LoadingMessage and LoadingTask
                     // are taken from the data model at once, and a completed task is returned so
                     // the button itself does not wait.
                     Task.Factory.StartNew(() =>
                     {
                         DalViewModel.OpenCommand.Execute(null);
                     });
                     LoadingMessage = DalViewModel.WaitMessage;
                     LoadingTask = DalViewModel.ExecuteAsyncTask;
                     return TaskHelper.CompletedTask;
                });
            DetailsButton = new ButtonWithImageModel(
                "/Icons/FromDesktop/details.png", Resource.Details, () => {
                    DalViewModel.DetailsCommand.Execute(null);
                    return TaskHelper.CompletedTask;
                }
                );
            DeleteButton = new ButtonWithImageModel(
                "/Icons/FromDesktop/delete.png", Resource.Delete, () =>
                {
                    // Delete runs as a long-running task kept in NonUiLoadingTask. The click
                    // returns immediately.
                    NonUiLoadingTask = TaskHelper.StartNewLongRunning(() => { DalViewModel.DeleteCommand.Execute(null); }, true, false, true);
                    return TaskHelper.CompletedTask;
                }
                );
            DownloadModelButton = new ButtonWithImageModel(
                "/Icons/FromDesktop/downloadmodel.png", Resource.DownloadModel, () =>
                {
                    // The menu is generated for the current SelectedItem, with the
                    // DownloadObjectFile command mapped to DownloadItemFile. The same task goes to
                    // ShowDownloadMenu subscribers and is returned to the button.
                    var downloadModelMenuCreationTask =
                        _downloadModelDropDownGenerator.GenerateMenu(DalViewModel.SelectedItem, new Dictionary<RoutedUICommand, Action<FileMenuItem>>()
                        {
                            {MiviNor.Client.Infrastructure.Commands.Commands.DownloadObjectFile, DalViewModel.DownloadItemFile},
                        });
                    OnShowDownloadMenu(new ShowDownloadMenuEventArgs(downloadModelMenuCreationTask));
                    return downloadModelMenuCreationTask;
                }
                );
            // The null action means this button only opens a submenu. Its items are built on
            // demand by executing AddToCommand first and then reading MenuItems.
            AddToButton = new ButtonWithImageModel("/Icons/FromDesktop/briefcaseadd.png", Resource.AddTo, null)
            { 
                GetSubmenuItems = () =>
                {
                    DalViewModel.AddToCommand.Execute(null);
                    return DalViewModel.MenuItems.ShowMenuItems(_workflowAggregator, true);
                } 
            };
            AddToCartButton = new ButtonWithImageModel(
                "/Icons/FromDesktop/shoppingcartadd.png", Resource.AddItemToCart, null)
            {
                GetSubmenuItems = () =>
                {
                    // Unlike the other commands, this one receives the current SelectedItems as
                    // its parameter before the submenu items are read.
                    DalViewModel.AddToCartCommand.Execute(DalViewModel.SelectedItems);
                    return DalViewModel.MenuItems.ShowMenuItems(_workflowAggregator, true);
                }
            };
            // Enabled from the start, and UpdateButtonsState never changes it, so it is always
            // available.
            ManageInventoryButton = new ButtonWithImageModel(
                "/Icons/FromDesktop/usersettings.png", Resource.ManageMyInventory, () =>
                {
                    LoadingMessage = "";
                    DalViewModel.ManageMyInventoryCommand.Execute(null);
                    return TaskHelper.CompletedTask;
                })
            { Enabled = true };
            // The order of this list is the order in which the toolbar receives the buttons.
            return new List<ButtonWithImageModel>() { OpenButton, DetailsButton, DeleteButton, DownloadModelButton, AddToButton, AddToCartButton, ManageInventoryButton};
        }

        /// <summary>
        /// Does nothing before Initialize or after Close. Several calls can overlap, and only
        /// results matching the current selection are applied.
        /// </summary>
        public void UpdateButtonsState()
        {
            if (DalViewModel == null)
            {
                return;
            }
            // A copy of the selection at call time, compared later to detect a newer selection.
            var cache = new List<InventoryNodeViewModel>(DalViewModel.SelectedItems);
            TaskHelper.StartNewLongRunning(() =>
            {
                try
                {
                    // All CanExecute checks run off the UI thread. Only the resulting booleans are
                    // passed to the UI callback.
                    bool canOpen = DalViewModel.OpenCommand.CanExecute(null);
                    bool canShowDetails = DalViewModel.DetailsCommand.CanExecute(null);
                    bool canDelete = DalViewModel.DeleteCommand.CanExecute(null);
                    bool canDownloadModel = DalViewModel.CanDownloadModel;
                    bool canAddTo = DalViewModel.AddToCommand.CanExecute(null);
                    bool canAddToCart = DalViewModel.AddToCartCommand.CanExecute(null);

                    TaskHelper.BeginInvokeOnUIThread(() =>
                    {
                        try
                        {
                            // Results are discarded if the model was closed or the selection
                            // changed while computing. For example, if A was selected when the
                            // call started and B when the callback runs, [A] differs from [B], so
                            // the buttons keep their state and the call made for B applies its own
                            // results.
                            if (DalViewModel == null || !cache.SequenceEqual(DalViewModel.SelectedItems))
                            {
                                return;
                            }
                            OpenButton.Enabled = canOpen;
                            DetailsButton.Enabled = canShowDetails;
                            DeleteButton.Enabled = canDelete;
                            DownloadModelButton.Enabled = canDownloadModel;
                            AddToButton.Enabled = canAddTo;
                            AddToCartButton.Enabled = canAddToCart;
                        }
                        catch { }
                    });
                }
                catch (Exception)
                {
                }
            }, true, false, false);
        }

        /// <summary>
        /// The column definitions are built first because building them creates the checkbox
        /// selector that the row-click action below uses.
        /// </summary>
        protected void CreateSpreadsheet()
        {
            var columns = GetSpreadsheetColumnDefinitions();
            _spreadSheetCreator = new SpreadsheetFromDalModelCreator(DalViewModel, columns)
            {
                UpdateGridWhenPropertyChanges = true,
                EnableNeutralSorting = false
            };
            // A row click is handed to the checkbox selector. The null-conditional covers the case
            // where no selector exists.
            _spreadSheetCreator.RowClickAction = ((row) =>
            {
                _checkboxCellTemplateSelector?.HandleSelectionOnRowClick(row);
                return TaskHelper.CompletedTask;
            });

            var des = _spreadSheetCreator.CreateSpreadsheetFromListOfKeyValueModels(DalViewModel.InventoryItems);
            // The header at index 1 gets ApplySorting(true). The as-cast with ?. skips this if
            // that header is not a SpreadSheetHeader.
            var descheader = des.Headers2[1] as SpreadSheetHeader;
            descheader?.ApplySorting(true);
            // Assigned through the property so that PropertyChanged tells the view to swap
            // spreadsheets.
            SpreadSheet = des;
        }

        /// <summary>
        /// The checkbox column comes first. The selector created inside it is stored in
        /// _checkboxCellTemplateSelector and shares DalViewModel.SelectedItems.
        /// </summary>
        protected List<SpreadsheetColumnDefinition> GetSpreadsheetColumnDefinitions()
        {
            var list = new List<SpreadsheetColumnDefinition>
            {
                new SpreadsheetColumnDefinition(x => x.IsSelectCheckboxVisible)
                {
                    Header = "",
                    IsVisible = true,
                    CellTemplateSelector =
                        _checkboxCellTemplateSelector =
                            new CheckboxCellTemplateSelector<InventoryNodeViewModel>(DalViewModel.SelectedItems,
                                row =>
                                {
                                    // When a checkbox selection changes, the data model's single
                                    // SelectedItem is updated and the button states are
                                    // recomputed.
                                    DalViewModel.SelectedItem = row as InventoryNodeViewModel;
                                    UpdateButtonsState();
                                })
                            {
                                CheckboxVisibleFunc = x => x.IsSelectCheckboxVisible,
                                AllowSelectionForNonCheckboxedItems = true
                            }
                }
            };
            // The header text is taken from DalViewModel.DescriptionHeader through a
            // PropertyChangedDefinition on the data model, rather than from a fixed string.
            list.Add(new SpreadsheetColumnDefinition(x => x.Name)
            {
                HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.DescriptionHeader),
                IsVisible = true,
                IsSortable = true,
                IsFilterable = true,
                CellTemplateSelector = new ToolListViewFirstCellTemplateSelector(_workflowAggregator)
                { ShowExpandCollapse = false }
            });
            list.Add(new SpreadsheetColumnDefinition(x => x.CatalogNumber)
            {
                HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.CatalogNumberHeader),
                IsVisible = true,
                IsSortable = true,
                IsFilterable = true,
                CellTemplateSelector = new StringCellTemplateSelector()
            });
            list.Add(new SpreadsheetColumnDefinition(x => x.Grade)
            {
                HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.GradeHeader),
                IsVisible = true,
                IsSortable = true,
                IsFilterable = true,
                CellTemplateSelector = new StringCellTemplateSelector()
            });
            list.Add(new SpreadsheetColumnDefinition(x => x.OrderNumber)
            {
                HeaderSource = new PropertyChangedDefinition(DalViewModel, () => DalViewModel.OrderNumberHeader),
                IsVisible = true,
                IsSortable = true,
                IsFilterable = true,
                CellTemplateSelector = new StringCellTemplateSelector()
            });
            // The column is named by a string instead of a lambda. Its cell selector receives this
            // view model.
            list.Add(new SpreadsheetColumnDefinition("CustomerPartNumber")
            {
                Header = Resource.CustomerPartNumber,
                IsVisible = true,
                IsSortable = true,
                IsFilterable = true,
                CellTemplateSelector = new CustomerPartNumberTemplateSelector(this)
            });
            // The filter treats this column as integers.
            list.Add(new SpreadsheetColumnDefinition(nameof(InventoryNodeViewModel.Quantity))
            {
                Header = Resource.Quantity,
                IsVisible = true,
                IsSortable = true,
                IsFilterable = true,
                FilterDataType = ColumnDataType.NumericInteger,
                CellTemplateSelector = new GenericCellTemplateSelector(p =>
                {
                    // Read-only nodes get a plain text cell, formatted in the current culture, and
                    // a null quantity shows as empty. Other nodes get an editable int cell that
                    // shows null as 0 and writes edits back to node.Quantity.
                    var node = (InventoryNodeViewModel)p.DalRowModel;
                    if (node.IsReadOnly)
                        return new StringCellModel(node.Quantity?.ToString(CultureInfo.CurrentCulture) ?? string.Empty);

                    return new EditableCellModel<int>(() => node.Quantity ?? 0, value => node.Quantity = value);
                })
            });
            // Brand can be filtered but, unlike the neighbouring columns, does not set IsSortable.
            list.Add(new SpreadsheetColumnDefinition(nameof(InventoryNodeViewModel.BrandDescription))
            {
                Header = Resource.Brand,
                IsVisible = true,
                IsFilterable = true,
                CellTemplateSelector = new AssemblyItemBrandCellTemplateSelector()
            });
            // The status column comes from AssemblyViewPresenter2's factory instead of a local
            // definition.
            list.Add(AssemblyViewPresenter2.CreateStatusCellColumnTemplateSelector(true));
            list.Add(new SpreadsheetColumnDefinition(nameof(InventoryNodeViewModel.InventoryName))
            {
                Header = Resource.Inventory,
                IsVisible = true,
                IsSortable = true,
                IsFilterable = true,
                CellTemplateSelector = new StringCellTemplateSelector()
            });
            return list;
        }

        /// <summary>
        /// base.Close starts first, and its task is returned after local cleanup. Nulling
        /// DalViewModel makes the property handler and pending button updates stop early.
        /// </summary>
        public override Task Close()
        {
            var res = base.Close();
            if (DalViewModel != null)
            {
                DalViewModel = null;
            }
            if (_spreadSheetCreator != null)
            {
                _spreadSheetCreator.Dispose();
                _spreadSheetCreator = null;
            }

            return res;
        }
    }
}
