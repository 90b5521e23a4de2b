/*
 * Wraps a ToolLibraryViewModel (the DalViewModel) for mobile: it turns the item and assembly
 * collections into two spreadsheet models with checkbox selection and manages a set of toolbar
 * buttons. Initialize must run first. It stores the DAL model, builds the subclass's buttons and
 * both spreadsheets, then subscribes to DAL property changes. From then on DalPropertyChanged
 * rebuilds a spreadsheet when its source collection changes, mirrors DAL selection into the
 * checkbox selectors and refreshes button state. Subclasses supply column definitions and buttons,
 * and Close disposes both spreadsheet creators and drops the DAL reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.Assemblies.ToolLibrary;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.CommonMobile.Helpers;
using MiviNor.CommonMobile.Interfaces;
using MiviNor.CommonMobile.Models;
using MiviNor.CommonMobile.Presenters.AssemblyView;
using MiviNor.CommonMobile.Presenters.AssemblyView.MenuItems;
using MiviNor.CommonMobile.Presenters.Jobs;
using MiviNor.CommonMobile.Presenters.ProductView;
using MiviNor.CommonMobile.Presenters.TaskPanel;
using MiviNor.MobilePresenters.Components.Spreadsheet.Filter;
using MiviNor.MobilePresenters.Models.UiModelsBase;
using MiviNor._Stubs;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using Task = System.Threading.Tasks.Task;

namespace MiviNor.CommonMobile.Presenters.MyTools
{
    /// <summary>
    /// Abstract base: a subclass decides which columns and buttons exist through the three abstract
    /// methods, and the protected Create* helpers build the standard ones.
    /// </summary>
    public abstract class ToolLibraryMobileViewModel : ModelBase, IModel, IClosingAwareModel, IModelWithDalViewModel
    {
        protected IWorkflowAggregator _workflowAggregator;
        protected DownloadModelDropDownGenerator _downloadModelDropDownGenerator;
        /// <summary>
        /// Creators are kept so the previous one can be disposed when a spreadsheet is rebuilt and
        /// both can be disposed on Close.
        /// </summary>
        private SpreadsheetFromDalModelCreator _itemsSpreadsheetCreator;
        private SpreadsheetFromDalModelCreator _assembliesSpreadsheetCreator;
        private SpreadSheetModel _spreadSheetItems;
        private SpreadSheetModel _spreadSheetAssemblies;
        /// <summary>
        /// These selectors are assigned only as a side effect of
        /// CreateCheckboxColumnDefinitionForAssemblies/ForItems, so every rebuild of column
        /// definitions replaces them; they stay null if a subclass never uses those columns.
        /// </summary>
        private CheckboxCellTemplateSelector<AssemblyNodeViewModel> _checkboxAssembliesTemplate;
        private CheckboxCellTemplateSelector<AssemblyNodeViewModel> _checkboxItemsTemplate;

        #region DalViewModel
        /// <summary>
        /// Set by Initialize and cleared by Close; most members read it without a null check, so
        /// they assume Initialize has run.
        /// </summary>
        public ToolLibraryViewModel DalViewModel { get; internal set; }
        #endregion DalViewModel

       
        public SpreadSheetModel SpreadSheetItems
        {
            get { return _spreadSheetItems; }
            set { _spreadSheetItems = value; OnPropertyChanged(nameof(SpreadSheetItems)); }
        }

        

        public SpreadSheetModel SpreadSheetAssemblies
        {
            get { return _spreadSheetAssemblies; }
            set { _spreadSheetAssemblies = value; OnPropertyChanged(nameof(SpreadSheetAssemblies)); }
        }




        public List<ButtonWithImageModel> Menu { get; internal set; }
        public NavigationBarModel NavigationBarModel { get; set; }

        /// <summary>
        /// Called on every spreadsheet rebuild, so an implementation should return a fresh list
        /// each time.
        /// </summary>
        protected abstract List<SpreadsheetColumnDefinition> GetSpreadsheetColumnDefinitionsForItems();
        protected abstract List<SpreadsheetColumnDefinition> GetSpreadsheetColumnDefinitionsForAssemblies();
        /// <summary>
        /// Invoked from Initialize after DalViewModel is set, so button helpers such as
        /// CreateSendCopyToButton can read DAL state.
        /// </summary>
        protected abstract List<ButtonWithImageModel> CreateButtons();

        protected ToolLibraryMobileViewModel(IWorkflowAggregator workflowAggregator, DownloadModelDropDownGenerator downloadModelDropDownGenerator)
        {
            _workflowAggregator = workflowAggregator;
            _downloadModelDropDownGenerator = downloadModelDropDownGenerator;
            HandleIsBusyFromDal = true;
        }

        public virtual event EventHandler<ShowDownloadMenuEventArgs> ShowDownloadMenu;
        protected virtual void OnShowDownloadMenu(ShowDownloadMenuEventArgs e)
        {
            ShowDownloadMenu?.Invoke(this, e);
        }



        /// <summary>
        /// Reacts to five DAL property names; any other name only reaches the base handler.
        /// </summary>
        protected override void DalPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            base.DalPropertyChanged(sender, propertyChangedEventArgs);
            // Notifications arriving after Close has cleared DalViewModel are ignored here.
            if (DalViewModel == null) return;


            if (propertyChangedEventArgs.PropertyName == nameof(DalViewModel.MyItems))
            {
                // Rebuilding also rebuilds the column definitions and hence the checkbox selector,
                // so the deselect below acts on the new selector.
                CreateSpreadsheetItems();

                _checkboxItemsTemplate.DeselectAll();
                UpdateButtonsState();
                // Row refresh and the IsItemsSourceEmpty notification are posted to the UI thread
                // after the new model is in place.
                TaskHelper.BeginInvokeOnUIThread(() =>
                {
                    SpreadSheetItems.RefreshVisibleRows();
                    DalViewModel.RaisePropertyChanged("IsItemsSourceEmpty");
                });
            }
            else if (propertyChangedEventArgs.PropertyName == nameof(DalViewModel.AssembliesFolderCollection))
            {
                // The rebuilt assembly table is sorted by the header whose title equals the
                // LastModifiedDate resource; First throws if no column has that title.
                CreateSpreadsheetAssemblies();
                ((SpreadSheetHeader)SpreadSheetAssemblies.Headers2.First(x => x.Title == Resource.LastModifiedDate)).ApplySorting(false);

                _checkboxAssembliesTemplate.DeselectAll();
                UpdateButtonsState();
                TaskHelper.BeginInvokeOnUIThread(() =>
                {
                    SpreadSheetAssemblies.RefreshVisibleRows();
                    DalViewModel.RaisePropertyChanged("IsItemsSourceEmpty");
                });
            }
            else if (propertyChangedEventArgs.PropertyName == nameof(DalViewModel.IsToolsView))
            {
                UpdateButtonsState();
            }
            else if (propertyChangedEventArgs.PropertyName == nameof(DalViewModel.SelectedAssemblyItem))
            {
                // Scrolling and button refresh happen only when the selector reports that it
                // changed the selection to match the DAL.
                if (_checkboxAssembliesTemplate != null &&
                    _checkboxAssembliesTemplate.SelectSingleNodeOnDalSynchronization(DalViewModel.SelectedAssemblyItem))
                {
                    _spreadSheetAssemblies.ScrollToSelected();
                    UpdateButtonsState();
                }
            }
            else if (propertyChangedEventArgs.PropertyName == nameof(DalViewModel.SelectedItem))
            {
                // Same sync as for assemblies, with the null-conditional and "?? false" skipping
                // it when no item checkbox column exists.
                if (_checkboxItemsTemplate?.SelectSingleNodeOnDalSynchronization(DalViewModel.SelectedItem) ?? false)
                {
                    _spreadSheetItems.ScrollToSelected();
                    UpdateButtonsState();
                }
            }
        }
        

        protected void CreateSpreadsheetItems()
        {
            // The old creator is disposed before replacement; on the first call the field is null
            // and nothing is disposed.
            _itemsSpreadsheetCreator?.Dispose();
            _itemsSpreadsheetCreator = GetSpreadSheetCreatorForItems();
            var spreadSheetModel = _itemsSpreadsheetCreator.CreateSpreadsheetFromListOfKeyValueModels(DalViewModel.MyItems);

            // A double tap on any row runs the DAL's default action through
            // ActiveTableDoubleTapped.
            spreadSheetModel.DoubleTapAction = () => { ActiveTableDoubleTapped(); };

            SpreadSheetItems = spreadSheetModel;
        }

        /// <summary>
        /// Builds a two-slot image cell for AssemblyViewModel rows: slot one holds the shared icon,
        /// slot two the padlock with the locking user's name as tooltip. An unused slot gets a null
        /// image, so a shared, unlocked row yields [shared icon, empty]. Rows of any other type get
        /// an empty image list.
        /// </summary>
        public static GenericCellTemplateSelector CreateSharedCellColumnTemplateSelector()
        {
            return new GenericCellTemplateSelector((row, cell) =>
            {
                var images = new List<ImageCellModel>();
                var model = row as AssemblyViewModel;
                if (model != null)
                {
                    images.Add(new ImageCellModel(model.IsShared ? "/Icons/FromDesktop/sharedok.png" : null));
                    // IsLocked is compared with true, so a null value is shown like unlocked.
                    images.Add(new ImageCellModel(model.IsLocked == true ? "/Icons/FromDesktop/padlock.png" : null)
                    {
                        Tooltip = model.LockedByUserName
                    });
                }

                return new MultiImageCellModel(images);
            });
        }

        private SpreadsheetFromDalModelCreator GetSpreadSheetCreatorForItems()
        {
            List<SpreadsheetColumnDefinition> columnDefinitions = GetSpreadsheetColumnDefinitionsForItems();
            // With UpdateGridWhenPropertyChanges the grid follows property changes on the DAL
            // rows; EnableNeutralSorting false leaves no unsorted state in the header cycle.
            var result = new SpreadsheetFromDalModelCreator(DalViewModel, columnDefinitions)
            {
                UpdateGridWhenPropertyChanges = true,
                EnableNeutralSorting = false,
                RowClickAction = row =>
                {
                    // Row clicks go to the item checkbox selector when one exists; the action
                    // finishes synchronously and returns a completed task.
                    if (_checkboxItemsTemplate != null)
                    {
                        _checkboxItemsTemplate.HandleSelectionOnRowClick(row);
                    }

                    return TaskHelper.CompletedTask;
                },
            };

            return result;
        }

        protected void CreateSpreadsheetAssemblies()
        {
            _assembliesSpreadsheetCreator?.Dispose();
            _assembliesSpreadsheetCreator = GetSpreadSheetCreatorForAssemblies();
            var spreadSheetModel = _assembliesSpreadsheetCreator.CreateSpreadsheetFromListOfKeyValueModels(DalViewModel.AssembliesFolderCollection);

            // Children of matching folder rows stay visible while a filter is active.
            spreadSheetModel.AlwaysShowChildrenWhenFiltering = true;
            spreadSheetModel.DoubleTapAction = () => { ActiveTableDoubleTapped(); };

            SpreadSheetAssemblies = spreadSheetModel;
        }

        private SpreadsheetFromDalModelCreator GetSpreadSheetCreatorForAssemblies()
        {
            List<SpreadsheetColumnDefinition> columnDefinitions = GetSpreadsheetColumnDefinitionsForAssemblies();

            var result = new SpreadsheetFromDalModelCreator(DalViewModel, columnDefinitions)
            {
                UpdateGridWhenPropertyChanges = true,
                EnableNeutralSorting = false,
                RowClickAction = row =>
                {
                    // Mirrors the items creator: clicks go to the assembly checkbox selector when
                    // it exists.
                    if (_checkboxAssembliesTemplate != null)
                    {
                        _checkboxAssembliesTemplate.HandleSelectionOnRowClick(row);
                    }

                    return TaskHelper.CompletedTask;
                }
            };

            return result;
        }

        /// <summary>
        /// The column binds checkboxes to DalViewModel.SelectedItems and stores the selector in
        /// _checkboxAssembliesTemplate, which DalPropertyChanged and row clicks depend on.
        /// </summary>
        protected SpreadsheetColumnDefinition CreateCheckboxColumnDefinitionForAssemblies()
        {
            var spreadsheetColumnDefinition = new SpreadsheetColumnDefinition(x => x.IsSelectCheckboxVisible)
            {
                Header = "",
                IsVisible = true,
                CellTemplateSelector = _checkboxAssembliesTemplate = new CheckboxCellTemplateSelector<AssemblyNodeViewModel>(DalViewModel.SelectedItems,
                    row =>
                    {
                        // The "as" cast sets SelectedAssemblyItem to null when the row is not an
                        // AssemblyNodeViewModel.
                        DalViewModel.SelectedAssemblyItem = row as AssemblyNodeViewModel;
                        
                        UpdateButtonsState();
                    }
                )
                {
                    // Checkboxes show only where the row allows it, but rows without a checkbox
                    // can still be selected.
                    CheckboxVisibleFunc = x => x.IsSelectCheckboxVisible,
                    AllowSelectionForNonCheckboxedItems = true,
                },
            };

            return spreadsheetColumnDefinition;
        }

        protected SpreadsheetColumnDefinition CreateCheckboxColumnDefinitionForItems()
        {
            var spreadsheetColumnDefinition = new SpreadsheetColumnDefinition(x => x.IsSelectCheckboxVisible)
            {
                Header = "",
                IsVisible = true,
                CellTemplateSelector = _checkboxItemsTemplate = new CheckboxCellTemplateSelector<AssemblyNodeViewModel>(DalViewModel.SelectedItemsInItemsView,
                    row =>
                    {
                        // Rows that are not ToolLibraryItemViewModel clear SelectedItem through
                        // the "as" cast.
                        DalViewModel.SelectedItem = row as ToolLibraryItemViewModel;

                        UpdateButtonsState();
                    }
                )
                {
                    CheckboxVisibleFunc = x => x.IsSelectCheckboxVisible,
                    AllowSelectionForNonCheckboxedItems = true,
                },
            };

            return spreadsheetColumnDefinition;
        }

        /// <summary>
        /// Each button is optional because only subclasses create them; Enabled mirrors the
        /// matching DAL command's CanExecute.
        /// </summary>
        public virtual void UpdateButtonsState()
        {
            if (AddToCart != null)
            {
                AddToCart.Enabled = DalViewModel.AddItemToCartCommand.CanExecute(null);
            }

            if (CheckAvailabilityButton != null)
            {
                CheckAvailabilityButton.Enabled = DalViewModel.CheckAvailabilityCommand.CanExecute(null);
            }

            if (SendCopyToButton != null)
            {
                SendCopyToButton.Enabled = DalViewModel.SendCopyToCommand.CanExecute(null);
            }

            if (ExportButton != null)
            {
                // Export is shown only in the tools view, and its enablement is checked against
                // the currently selected assembly.
                ExportButton.Visible = DalViewModel.IsToolsView;
                ExportButton.Enabled = DalViewModel.ExportAssemblyCommand.CanExecute(DalViewModel.SelectedAssembly);
                ExportButton.Tooltip = DalViewModel.ExportAssemblyButtonToolTip;
            }
        }


        /// <summary>
        /// The default action runs on a thread-pool task while LoadingMessage and LoadingTask are
        /// copied from the DAL so the view can show a wait state.
        /// </summary>
        public void ActiveTableDoubleTapped()
        {
            Task.Factory.StartNew(() =>
            {
                DalViewModel.ApplyDefaultActionCommand.Execute(null);
            });
            LoadingMessage = DalViewModel.WaitMessage;
            LoadingTask = DalViewModel.ExecuteAsyncTask;
        }

        
       

        /// <summary>
        /// The base close runs first; clearing DalViewModel makes later DAL notifications return
        /// early. Creators are nulled after disposal so a second Close does nothing more.
        /// </summary>
        public override Task Close()
        {
            base.Close();
            if (DalViewModel != null) DalViewModel = null;
            if (_itemsSpreadsheetCreator != null)
            {
                _itemsSpreadsheetCreator.Dispose();
                _itemsSpreadsheetCreator = null;
            }
            if (_assembliesSpreadsheetCreator != null)
            {
                _assembliesSpreadsheetCreator.Dispose();
                _assembliesSpreadsheetCreator = null;
            }

            return TaskHelper.CompletedTask;
        }

        /// <summary>
        /// Order matters: DalViewModel must be set before buttons and spreadsheets read it, and
        /// subscribing last means notifications arrive only once both spreadsheets exist.
        /// </summary>
        public virtual void Initialize(ToolLibraryViewModel viewModel)
        {
            DalViewModel = viewModel;
            Menu = CreateButtons();
            CreateSpreadsheetItems();
            CreateSpreadsheetAssemblies();
            SubscribeToDalModelPropertyChanged(viewModel);

            
        }

        public ButtonWithImageModel AddToCart { get; set; }

        /// <summary>
        /// Opening the submenu first runs AddItemToCartCommand synchronously, then maps each DAL
        /// menu item to an entry that runs its command on a long-running task.
        /// </summary>
        protected ButtonWithImageModel CreateAddToCartButton()
        {
            AddToCart = new ButtonWithImageModel("/Icons/FromDesktop/newshoppingcart.png", Resource.AddItemToCart)
            {
                GetSubmenuItems = () =>
                {
                    DalViewModel.AddItemToCartCommand.Execute(null);
                    return DalViewModel.MenuItems.Select(x => new TaskPanelSubmenuItem(x.Name, x.Image.Url, z =>
                    {
                        TaskHelper.StartNewLongRunning(() => { x.SelectedCommand.Execute(null); });
                    })).ToList();
                }
            };

            return AddToCart;
        }

        /// <summary>
        /// Exposes the typed DAL model through the interface's IAsyncEnabledViewModel property.
        /// </summary>
        IAsyncEnabledViewModel IModelWithDalViewModel.DalViewModel => DalViewModel;

        public ButtonWithImageModel CheckAvailabilityButton { get; set; }

        protected ButtonWithImageModel CreateCheckAvailabilityButton()
        {
            // The command runs on a long-running task and the click handler returns at once.
            CheckAvailabilityButton = new ButtonWithImageModel(Consts.GetDesktopIconPath("availability.png"), Resource.CheckAvailability, () =>
            {
                TaskHelper.StartNewLongRunning(() =>
                {
                    DalViewModel.CheckAvailabilityCommand.Execute(null);
                });
                return TaskHelper.CompletedTask;
            });

            return CheckAvailabilityButton;
        }

        public ButtonWithImageModel SendCopyToButton { get; set; }

        protected ButtonWithImageModel CreateSendCopyToButton()
        {
            
            // Visibility is fixed from IsSendCopyToVisible at creation; UpdateButtonsState later
            // changes only Enabled.
            SendCopyToButton = new ButtonWithImageModel(Consts.GetDesktopIconPath("sendjob.png"), Resource.SendCopyTo, () =>
            {
                TaskHelper.StartNewLongRunning(() =>
                {
                    DalViewModel.SendCopyToCommand.Execute(null);
                });
                return TaskHelper.CompletedTask;
            }){Visible = DalViewModel.IsSendCopyToVisible};

            return SendCopyToButton;
        }


        public ButtonWithImageModel ExportButton { get; set; }

        protected ButtonWithImageModel CreateExportButton()
        {
            // Unlike the other buttons, export clears LoadingMessage and runs its command
            // synchronously on the calling thread.
            ExportButton = new ButtonWithImageModel("/Icons/FromDesktop/exporttofile.png", Resource.Export, () =>
            {
                LoadingMessage = "";
                DalViewModel.ExportAssemblyCommand.Execute(null);
                return TaskHelper.CompletedTask;
            });

            return ExportButton;
        }
    }
}
