/*
 * Backs the inventory screen: it loads the current user's inventory items into bindable node view
 * models, tracks the user's selection, and drives the commands that act on that selection. Enter
 * starts the load, which also caches the inventory system types that decide whether each node is
 * read-only; Leave cancels the running operation and detaches handlers. Every long operation goes
 * through ExecuteAsync with a fresh token source kept in one field, and work that touches the UI
 * from a completion callback is often posted through the dispatcher. Adding to jobs or libraries
 * groups the selection by brand and parent node, then shows a notification whose hyperlink
 * navigates to the target, locking a shared job first when needed.
 */
using System;
using MiviNor.Common.Helpers;
using ClientLocalizableResources = MiviNor.Common.ClientLocalizableResources;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using System.Windows.Media;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Menu;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.Views;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.Generic;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;
using MiviNor.Data;
using MiviNor.Data.ProductTree;
using MiviNor.DataContracts.InventoryServices;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Mcd;
using MiviNor.Enumerations.ReportMcud;
using MiviNor.Enumerations.Shop;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.ApplicationData;
using MiviNor.Interface.ProductTree;
using MiviNor.Interface.Provider;
using MiviNor.Mobile.CommonPCL;
using AnalyticsActivityName = MiviNor.Enumerations.Mcd.AnalyticsActivityName;
using Constants = MiviNor.Client.ImageResources.StaticImageResource;

namespace MiviNor.Client.Infrastructure.View_Models.Inventory
{
    public class MyInventoryViewModel : ActivityViewModel, ISelectableItems<InventoryNodeViewModel>, IKeyboardCommandsProvider, IAddToolToJobAction
        , IAssemblage, ISendCopyTo
    {
        #region Constants & Data

        /// <summary>
        /// Backing fields for the four column headers; null means the getter falls back to the
        /// localized default text.
        /// </summary>
        private string _gradeHeader;
        private string _descriptionHeader;
        private string _orderNumberHeader;
        private string _catalogNumberHeader;

        private readonly IActivity _activity;
        private readonly FileHelper _fileHelper;
        private ICommand _importCommand;
        private ICommand _addItemCommand;
        private ICommand _doubleClickCommand;
        private SimpleCommand _openCommand;
        private SimpleCommand _copyCommand;
        private SimpleCommand _sendCopyToCommand;
        private SimpleCommand _addToCommand;
        private SimpleCommand _deleteCommand;
        private SimpleCommand _detailsCommand;
        private SimpleCommand _addToCartCommand;
        private ICommand _downloadTemplateCommand;
        private ICommand _manageMyInventoryCommand;
        /// <summary>
        /// One menu list is reused by the copy, add-to and add-to-cart commands; each of them
        /// replaces it before the menu is shown.
        /// </summary>
        private List<MenuItemViewModel> _menuItems;
        private InventoryNodeViewModel _selectedItem;
        /// <summary>
        /// Cache of the user's MiviNor-type inventories, filled by GetUserMcdbInventoryInfos and
        /// reused by the copy menu, import and add/details dialogs.
        /// </summary>
        private List<IInventoryInfo> _userMcdbInventoryInfos;
        /// <summary>
        /// Inventory system types loaded together with the items; CreateInventoryNode reads them to
        /// decide read-only state, so they must be set before nodes are built.
        /// </summary>
        private List<IInventorySystemInfo> _inventorySystemInfos;
        /// <summary>
        /// Replaced by each operation that starts a cancellable task, so Leave can cancel only the
        /// operation started last.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private readonly IAddItemToOrderViewModel _addItemToOrderViewModel;
        private readonly ObjectFileDownloadViewModel _fileDownloadViewModel;
        private ObservableCollection<InventoryNodeViewModel> _inventoryItems;
        private AddOrDetailsInventoryItemViewModel _addItemOrDetailsViewModel;

        /// <summary>
        /// Both subscriptions made here are removed in Leave. The add-to-order view model gets this
        /// instance through its helper, so order actions can reach back into the screen.
        /// </summary>
        public MyInventoryViewModel(IContext context, IActivity activity) : base(context)
        {
            _activity = activity;

            _fileHelper = new FileHelper();

            SelectedItems = new ObservableCollection<InventoryNodeViewModel>();
            SelectedItems.CollectionChanged += OnSelectedItemsChanged;

            _fileDownloadViewModel = new ObjectFileDownloadViewModel(GetApplicationContext(), _activity);
            _addItemToOrderViewModel = new AddItemToOrderViewModel(GetApplicationContext(), new OrderManagementHelper(context, this));

            OnOperationSuccessfullyCompleted += OnLoadInventoryItemsCompleted;
        }

        /// <summary>
        /// CanDownloadModel depends on the number of selected items, so any change to the selection
        /// must announce it again.
        /// </summary>
        private void OnSelectedItemsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged(() => CanDownloadModel);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Every command is created lazily on first access and then reused, so the view binds to
        /// the same instance each time.
        /// </summary>
        public ICommand AddItemCommand => _addItemCommand ?? (_addItemCommand = new SimpleCommand(AddItem));

        public SimpleCommand OpenCommand => _openCommand ?? (_openCommand = new SimpleCommand(Open, CanOpen));

        /// <summary>
        /// The copy command only builds the submenu of target inventories; the actual copy runs
        /// when one of those menu items is chosen.
        /// </summary>
        public SimpleCommand CopyCommand => _copyCommand ?? (_copyCommand = new SimpleCommand(PopulateCopyMenuItems, CanCopy));

        public SimpleCommand SendCopyToCommand => _sendCopyToCommand ?? (_sendCopyToCommand = new SimpleCommand(SendCopyTo, CanSendCopyTo));

        public SimpleCommand DetailsCommand => _detailsCommand ?? (_detailsCommand = new SimpleCommand(ShowDetails, CanShowDetails));

        public SimpleCommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new SimpleCommand(Delete, CanDelete));

        /// <summary>
        /// Like copy, this builds a submenu of destinations (current job, new job, library, other
        /// jobs) rather than acting directly.
        /// </summary>
        public SimpleCommand AddToCommand => _addToCommand ?? (_addToCommand = new SimpleCommand(InitAddToMenuItems, CanAddTo));

        public ICommand ImportCommand => _importCommand ?? (_importCommand = new SimpleCommand(Import));

        public SimpleCommand AddToCartCommand => _addToCartCommand ?? (_addToCartCommand = new SimpleCommand(InitAddToCartMenuItems, CanAddToCart));

        public ICommand DownloadTemplateCommand => _downloadTemplateCommand ?? (_downloadTemplateCommand = new SimpleCommand(DownloadTemplate));

        public ICommand ManageMyInventoryCommand => _manageMyInventoryCommand ?? (_manageMyInventoryCommand = new SimpleCommand(ManageMyInventory));

        public ICommand DoubleClickCommand => _doubleClickCommand ?? (_doubleClickCommand = new SimpleCommand(DoubleClickAction));

        #endregion

        #region Properties
        public ObservableCollection<InventoryNodeViewModel> InventoryItems
        {
            get { return _inventoryItems; }
            set
            {
                // SetProperty returns true only when the value really changes, so the dependent
                // notifications and header recomputation are skipped when the same collection is
                // assigned again.
                if (SetProperty(ref _inventoryItems, value, () => InventoryItems))
                {
                    RaisePropertyChanged(() => IsItemsSourceEmpty);
                    RaisePropertyChanged(() => IsStatusColumnVisible);
                    RefreshColumnsHeaders();
                }
            }
        }

        /// <summary>
        /// Reports empty only when no load is running, so the empty-state view is not shown while
        /// items are still being fetched.
        /// </summary>
        public bool IsItemsSourceEmpty => !IsBusy && !InventoryItems.AnyOpt();
        
        public string OrderNumberHeader
        {
            get { return _orderNumberHeader ?? ClientLocalizableResources.Resource.PartNumber; }
            set { SetProperty(ref _orderNumberHeader, value, () => OrderNumberHeader); }
        }

        public string CatalogNumberHeader
        {
            get { return _catalogNumberHeader ?? ClientLocalizableResources.Resource.Designation; }
            set { SetProperty(ref _catalogNumberHeader, value, () => CatalogNumberHeader); }
        }

        public string GradeHeader
        {
            get { return _gradeHeader ?? ClientLocalizableResources.Resource.GradeOrCoating; }
            set { SetProperty(ref _gradeHeader, value, () => GradeHeader); }
        }

        public string DescriptionHeader
        {
            get { return _descriptionHeader ?? ClientLocalizableResources.Resource.Description; }
            set { SetProperty(ref _descriptionHeader, value, () => DescriptionHeader); }
        }

        /// <summary>
        /// Download is offered for exactly one selected item that exists in the catalog;
        /// DownloadItemFile relies on this check because it reads SelectedItem directly.
        /// </summary>
        public bool CanDownloadModel => SelectedItems.CountOpt() == 1 && SelectedItem != null && SelectedItem.IsInCatalog;
                                         
        
        /// <summary>
        /// The status column appears as soon as a single loaded item has a visible status.
        /// </summary>
        public bool IsStatusColumnVisible => InventoryItems.AnyOpt(item => item.IsStatusVisible);
               
        /// <summary>
        /// A new list is built on every access; Delete is its only key, matching the single case
        /// handled in GetCommand.
        /// </summary>
        public List<Key> SupportedKeys => new List<Key>
            {
               Key.Delete
            };

        public ObservableCollection<InventoryNodeViewModel> SelectedItems { get; set; }

        public InventoryNodeViewModel SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set { SetProperty(ref _selectedItem, value, () => SelectedItem); }
        }

        public List<MenuItemViewModel> MenuItems
        {
            get { return _menuItems; }
            set { SetProperty(ref _menuItems, value, () => MenuItems); }
        }

        /// <summary>
        /// Collects the nonzero target library types of the selection and yields one only when they
        /// all agree. Example: types Tooling, Tooling and 0 reduce to the set {Tooling}, giving
        /// Tooling; two different nonzero types give a set of two, giving Undefined, and so does an
        /// empty selection.
        /// </summary>
        private MiviNor.Enumerations.User.ToolLibraryType SingleOrDefaultLibraryType
        {
            get
            {
                HashSet<MiviNor.Enumerations.User.ToolLibraryType> libraryTypes = SelectedItems.Select(item => item.ItemInfo.TargetLibraryType)
                    .Where(t => t != 0).ToHashSetOpt();

                return (libraryTypes.CountOpt() != 1) ? MiviNor.Enumerations.User.ToolLibraryType.Undefined : libraryTypes.FirstOrDefaultOpt();
            }
        }

        /// <summary>
        /// Each read returns a new, empty collection.
        /// </summary>
        public ObservableCollection<AssemblyViewModel> AssembliesCollection => new ObservableCollection<AssemblyViewModel>();

        #endregion

        #region Methods
        /// <summary>
        /// Records the page view and then starts loading the inventories and their items.
        /// </summary>
        public override void Enter(object obj)
        {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackPageView(AnalyticsActivityName.InventoryManagement);
            GetUserInventoriesAndItemsAsync();
        }

        /// <summary>
        /// Cancels the running task first, so its completion does not act on a screen that is being
        /// left, then detaches the handlers attached in the constructor and asks the current job,
        /// if any, to refresh its assemblies.
        /// </summary>
        public override void Leave()
        {
            _cancellationTokenSource?.Cancel();

            SelectedItems.CollectionChanged -= OnSelectedItemsChanged;
            OnOperationSuccessfullyCompleted -= OnLoadInventoryItemsCompleted;

            GetCurrentJob()?.RequireAssembliesRefresh();
        }

        /// <summary>
        /// Keys other than Delete yield null, which tells the caller there is no command for them.
        /// </summary>
        public ICommand GetCommand(Key key)
        {
            switch (key)
            {
                case Key.Delete:
                    return DeleteCommand;
            }
            return null;
        }

        /// <summary>
        /// Called through IAddToolToJobAction by the add-to-other-jobs dialog. The target's current
        /// assembly is cleared before the selection is turned into one assembly per item.
        /// </summary>
        public object PerformAddOrCopyOperation(IJob targetJob)
        {
            targetJob.CurrentToolAssembly = null;
            return targetJob.CreateToolAssembliesWithEachItem(GetParentNodeIdToChildObjectIdsPerBrandFromSelectedItems());
        }

        /// <summary>
        /// Expects the list of new assembly ids from PerformAddOrCopyOperation; the first id
        /// becomes the hyperlink target, and 0 is used when the result is not such a list or the
        /// list is empty.
        /// </summary>
        public bool AfterAddOrCopyOperation(object result, IJob targetJob)
        {
            long targetAssemblyId = 0;
            List<long> ids = result as List<long>;
            if (ids != null)
            {
                 targetAssemblyId = ids.FirstOrDefault();
            }
            ShowHyperlinkMessage(SelectedTarget.OtherJob, targetJob, targetAssemblyId);

            return true;
        }

        /// <summary>
        /// Uses SelectedItem alone, so it depends on the single-selection condition enforced by
        /// CanDownloadModel.
        /// </summary>
        public void DownloadItemFile(FileMenuItem fileMenuItem)
        {
            _fileDownloadViewModel.DownloadItemFile(SelectedItem.CatalogNumber, fileMenuItem, DocumentRequester.InventoryLibrary,
                    SelectedItem.ItemInfo.Brand, SelectedItem.ObjectId);
        }

        /// <summary>
        /// Runs after each successful operation; besides the empty state, it makes WPF query every
        /// command's CanExecute again, since loaded items change which commands apply.
        /// </summary>
        private void OnLoadInventoryItemsCompleted(object sender, EventArgs e)
        {
            RaisePropertyChanged(() => IsItemsSourceEmpty);

            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Loads the inventory system types and all of the user's items off the UI thread, then
        /// rebuilds InventoryItems. When selectedItemInfo is given, the matching node in the new
        /// list is selected, which is how a freshly added item is highlighted.
        /// </summary>
        private void GetUserInventoriesAndItemsAsync(IInventoryItemInfo selectedItemInfo = null)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            ExecuteAsync(_cancellationTokenSource.Token, () =>
            {
                // Stored before the items are returned, because GetInventoryItems builds nodes
                // that read these types in the completion step.
                _inventorySystemInfos = _activity.InventorySystemActions.GetInventorySystemTypes();
                return _activity.InventorySystemActions.GetAllInventoryItemsForCurrentUser();
            },
            (token, result) =>
            {
                InventoryItems =
                    new ObservableCollection<InventoryNodeViewModel>(GetInventoryItems(result));
                if (selectedItemInfo != null)
                {
                    InventoryNodeViewModel selectedItem = FindExistingItem(selectedItemInfo);
                    if (selectedItem != null)
                    {
                        SelectedItem = selectedItem;
                    }
                }
            }, ClientLocalizableResources.Resource.LoadingData, 
            () =>
            {
                InventoryItems = new ObservableCollection<InventoryNodeViewModel>();
            });
        }

        /// <summary>
        /// Wraps each item info in a node and attaches the quantity and part-number handlers, so
        /// edits made in the grid are sent back to the inventory service. No items gives an empty
        /// list.
        /// </summary>
        private IEnumerable<InventoryNodeViewModel> GetInventoryItems(IReadOnlyCollection<IInventoryItemInfo> itemsInfo)
        {
            List<InventoryNodeViewModel> inventoryItems = new List<InventoryNodeViewModel>();
            if (!itemsInfo.AnyOpt())
            {
                return inventoryItems;
            }

            foreach (IInventoryItemInfo item in itemsInfo)
            {
                InventoryNodeViewModel inventoryItem = CreateInventoryNode(item);
                 inventoryItem.QuantityChanged += OnQuantityChanged;
                inventoryItem.CustomerPartNumberChanged += OnCustomerPartNumberChanged;
                inventoryItems.Add(inventoryItem);
            }
            return inventoryItems;
        }

        private List<IInventoryInfo> GetUserMcdbInventoryInfos()
        {
            // The inventory list is cached after the first non-empty fetch. An empty result is
            // fetched again on every call. Only MiviNor-type inventories are kept, sorted by
            // name.
            if (!_userMcdbInventoryInfos.AnyOpt())
            {
                _userMcdbInventoryInfos =
                   _activity.InventorySystemActions.GetCurrentUserInventories(true).WhereOpt(inv => inv.InventorySystemInfo.Type == InventorySystemType.MiviNor)
                       .OrderBy(inv => inv.InventoryName).ToList();
            }

            return _userMcdbInventoryInfos;
        }

        /// <summary>
        /// Rejects a new part number that would duplicate another item: a copy of the info gets the
        /// new number so FindExistingItem can compare it without touching the real item. The ref
        /// flag tells the caller about the duplicate; otherwise the update is sent and the local
        /// number changes only if the service reports success.
        /// </summary>
        private void OnCustomerPartNumberChanged(InventoryItemInfo inventoryItemInfo, string newCustomerPartNumber, ref bool isExisting)
        {
            isExisting = false;
            InventoryItemInfo tempInfo = new InventoryItemInfo();
            inventoryItemInfo.CopyPropertiesTo(tempInfo).ItemNumber = newCustomerPartNumber;
            if (FindExistingItem(tempInfo) != null)
            {
                isExisting = true;
                return;
            }

                ExecuteAsync(() =>
                {
                    if (!_activity.InventorySystemActions.UpdateInventoryItem(inventoryItemInfo, null,
                        newCustomerPartNumber)) return;
                    if (newCustomerPartNumber != null)
                        inventoryItemInfo.ItemNumber = newCustomerPartNumber;
                });
           
        }

        /// <summary>
        /// Sends the new quantity as text, with null becoming an empty string, and passes null for
        /// the part number; the local quantity changes only after the service accepts the update.
        /// </summary>
        private void OnQuantityChanged(InventoryItemInfo inventoryItemInfo, int? quantity)
        {
                ExecuteAsync(() =>
                {
                    string strQuantity = quantity?.ToString()?.Trim() ?? string.Empty;
                    if (!_activity.InventorySystemActions.UpdateInventoryItem(inventoryItemInfo, strQuantity, null))
                        return;
                    inventoryItemInfo.Quantity = quantity;
                });
        }

        /// <summary>
        /// Opens the add dialog with FindExistingItem so the dialog can detect duplicates; the
        /// dialog result is read only after DisplayDialog returns.
        /// </summary>
        private void AddItem(object obj)
        {
            _addItemOrDetailsViewModel = new AddOrDetailsInventoryItemViewModel(GetApplicationContext(), _activity,
                ClientLocalizableResources.Resource.AddInventoryItem, GetUserMcdbInventoryInfos(), FindExistingItem);
            _addItemOrDetailsViewModel.DisplayDialog(false);
            IAddInventoryItemResult result = _addItemOrDetailsViewModel.AddItemResult;
            // Reloads when a result exists and is not Failed (the results that close the dialog),
            // and passes the item along so the reloaded list reselects it.
            if (result != null && result.OperationResult != InventoryOperationResult.Failed)
            {
                GetUserInventoriesAndItemsAsync(result.InventoryItemInfo);
            }
        }

        private void Open(object obj)
        {
            StartNewAssemblyAsync();
        }

        /// <summary>
        /// Opening builds an assembly from one item, so it needs exactly one selection, and items
        /// with a visible status are excluded.
        /// </summary>
        private bool CanOpen(object obj)
        {
            return SelectedItems.CountOpt() == 1 && SelectedItem != null && !SelectedItem.IsStatusVisible;
        }

        /// <summary>
        /// The inventory id arrives as an object from the menu lambda and is parsed from its text;
        /// anything non-numeric ends the call. The item infos are copied into a list before the
        /// task starts, so later selection changes do not affect what is copied.
        /// </summary>
        private void OnCopyInventoryItems(object obj)
        {
            int userInventoryId;
            if (!int.TryParse(obj?.ToString(), out userInventoryId))
            {
                return;
            }
            List<IInventoryItemInfo> inventoryItemInfos = SelectedItems.Select(item => (IInventoryItemInfo)item.ItemInfo).ToList();
            _cancellationTokenSource = new CancellationTokenSource();
            ExecuteAsync(_cancellationTokenSource.Token, () =>
            {
                return _activity.InventorySystemActions.CopyInventoryItems(inventoryItemInfos, userInventoryId);
            },
            (token, result) =>
            {
                // Only a positive result triggers a reload, and the reload is posted to the
                // dispatcher because it starts another UI-bound operation.
                if (result > 0)
                {
                    GetDispatcherContext().BeginInvoke(new Action(() =>
                    {
                        GetUserInventoriesAndItemsAsync();
                    }));
                }
            }, ClientLocalizableResources.Resource.Copying);
        }

        private void PopulateCopyMenuItems(object obj)
        {
            MenuItems = InitCopyInventoryItemsMenuItems();
        }

        /// <summary>
        /// Builds one menu entry per MiviNor inventory, leaving out the source inventory when the
        /// whole selection comes from a single one. Example: selected items all from inventory 5
        /// hide inventory 5; items from inventories 5 and 7 leave removeId at 0, so no entry is
        /// hidden unless an inventory has id 0.
        /// </summary>
        private List<MenuItemViewModel> InitCopyInventoryItemsMenuItems()
        {
            List<MenuItemViewModel> menuItems = new List<MenuItemViewModel>();
            int removeId = 0;
            IEnumerable<int> ids = SelectedItems.Select(item => item.ItemInfo.UserInventoryId).Distinct();
            if (ids.Count() == 1)
            {
                removeId = ids.FirstOrDefault();
            }

            GetUserMcdbInventoryInfos()?.ForEach(inventory =>
            {
                if (inventory.UserInventoryId == removeId)
                {
                    return;
                }

                menuItems.Add(new MenuItemViewModel()
                {
                    UniqueId = inventory.UserInventoryId.ToString(),
                    Visible = true,
                    IsEnabled = true,
                    Name = inventory.InventoryName,
                    Image = Constants.InventorySystem,
                    SelectedCommand =
                        new SimpleCommand(obj => {
                            // Each entry captures its own inventory, so the chosen entry copies
                            // into that inventory.
                            OnCopyInventoryItems(inventory.UserInventoryId);
                        })
                });
            });
            return menuItems;
        }

        private bool CanCopy(object obj)
        {
            // Copying needs at least two MiviNor inventories, because the only one would
            // otherwise be the source itself.
            return GetUserMcdbInventoryInfos().CountOpt() > 1 && SelectedItems.AnyOpt();
        }

        /// <summary>
        /// Items with ObjectId 0 are left out, the same rule CanSendCopyTo checks. The built list
        /// is handed to the send dialog, which passes it back to CreateAndSendJob as entityToSend.
        /// </summary>
        private void SendCopyTo(object obj)
        {
            List<IToolItemInfoExtended> itemsToSend = SelectedItems.Where(item => item.ObjectId != 0).Select(item => (IToolItemInfoExtended)new ToolItemInfo(item.ObjectId, item.ItemInfo.ParentNodeId, AssemblyToolItemSide.ToolItemsSideInvalid,
                item.ImageName, item.Text, 0, false, false, item.ItemInfo.Brand)).ToList();

            ISendEntityView sendEntityView =
                GetApplicationContext().Get<System.ComponentModel.Composition.Hosting.CompositionContainer>().GetExportedValue<ISendEntityView>();
            SendEntityViewModel sendEntityViewModel = new SendEntityViewModel(GetApplicationContext(), sendEntityView, CreateAndSendJob, itemsToSend, ClientLocalizableResources.Resource.SendCopyTo, canIncludeJobThread: false);
            sendEntityViewModel.ShowWindow();
        }

        /// <summary>
        /// Called by the send dialog with the addresses and message the user entered; the item list
        /// comes back as an object and is cast back before the job is created and sent.
        /// </summary>
        private ISendOperationResults CreateAndSendJob(List<string> emailAddresses, string emailMessage, bool includeJobThread, object entityToSend)
        {
            List<IToolItemInfoExtended> toolItems = entityToSend as List<IToolItemInfoExtended>;
            List<ISendJobResult> sendJobResults = GetUser().CreateAndSendJob(emailAddresses, emailMessage, null, null, toolItems, null);

            return DataHelpers.ConvertToOperationResults(sendJobResults);
        }

        private bool CanSendCopyTo(object obj)
        {
            return SelectedItems.AnyOpt(item => item.ObjectId != 0);
        }

        private void ShowDetails(object obj)
        {
            ShowItemDetails(SelectedItem);
        }

        /// <summary>
        /// Details need exactly one selected item that is not in an inactive status.
        /// </summary>
        private bool CanShowDetails(object obj)
        {
            if (SelectedItems.CountOpt() != 1)
            {
                return false;
            }
            if (SelectedItem == null)
            {
                return false;
            }
            if (ToolStatusHelper.IsNotActive(SelectedItem.ItemInfo.Status))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Asks for confirmation first; cancelling leaves everything as it was. The item infos are
        /// captured before the task starts.
        /// </summary>
        private void Delete(object obj)
        {
            if (!MessageHelper.ConfirmUserRequest(ClientLocalizableResources.Resource.AreYouSureDeleteInventoryItems,
                ClientLocalizableResources.Resource.DeleteInventoryItems))
            {
                return;
            }
            _cancellationTokenSource = new CancellationTokenSource();
            var inventoryItemInfos = SelectedItems.Select(item => (IInventoryItemInfo)item.ItemInfo).ToList();
            ExecuteAsync(_cancellationTokenSource.Token, () => 
            {
                return _activity.InventorySystemActions.DeleteInventoryItems(inventoryItemInfos);
            },
            (token, success) =>
            {
                if (success)
                {
                    // Iterates a copy of the selection, so the loop is unaffected if SelectedItems
                    // changes while nodes are removed from the list.
                    SelectedItems.ToList().ForEach(item =>
                    {
                        InventoryItems.Remove(item);
                    });
                    // Removing items does not go through the InventoryItems setter, so headers are
                    // recomputed here because the set of brands may have shrunk.
                    RefreshColumnsHeaders();
                }

            }, ClientLocalizableResources.Resource.DeletingInventoryItems);
        }

        /// <summary>
        /// Deletion is allowed only when something is selected and no selected item is read-only;
        /// one read-only item blocks the whole selection.
        /// </summary>
        private bool CanDelete(object obj)
        {
            if (SelectedItems.AnyOpt())
            {
                return SelectedItems.All(item => !item.IsReadOnly);
            }
            return false;
        }

        private void InitAddToMenuItems(object obj)
        {
            List<MenuItemViewModel> menuItems = new List<MenuItemViewModel>();
            IJob currentJob = GetCurrentJob();
            // The current-job entry is offered only for a real job that is active: temporary jobs
            // and the tool-library job are left out.
            if (currentJob != null && !(currentJob is ITempJob) && !(currentJob is MyToolJob) && currentJob.Info.IsActive == true)
            {
                menuItems.Add(new MenuItemViewModel()
                {
                    UniqueId = "CurrentJobId",
                    Name = ClientLocalizableResources.Resource.CurrentJobCaption,
                    Image = Constants.Briefcase,
                    IsEnabled = true,
                    Visible = true,
                    SelectedCommand = new SimpleCommand(AddToCurrentJob)
                });
            }
            menuItems.Add(new MenuItemViewModel()
            {
                UniqueId = "NewJobId",
                Name = ClientLocalizableResources.Resource.NewJob,
                Image = Constants.BriefcaseAdd,
                IsEnabled = true,
                Visible = true,
                SelectedCommand = new SimpleCommand(AddToNewJob)
            });
            // The label and icon follow SingleOrDefaultLibraryType; any value other than Tooling
            // shows the workholdings caption.
            menuItems.Add(new MenuItemViewModel()
            {
                UniqueId = "MyToolsWorkholdingsId",
                Name = SingleOrDefaultLibraryType == MiviNor.Enumerations.User.ToolLibraryType.Tooling ?
                    ClientLocalizableResources.Resource.MyToolsLibraryCaption : ClientLocalizableResources.Resource.MyWorkholdingsCaption,
                Image = SingleOrDefaultLibraryType == MiviNor.Enumerations.User.ToolLibraryType.Tooling ? Constants.MyToolsLibraryIcon : Constants.MyWorkholdingsIcon,
                IsEnabled = true,
                Visible = true,
                SelectedCommand = new SimpleCommand(AddToMyToolsWorkholdings)
            });
            menuItems.Add(new MenuItemViewModel()
            {
                UniqueId = "OtherJobsId",
                Name = ClientLocalizableResources.Resource.OtherJobsCaption,
                Image = Constants.PlusIcon,
                IsEnabled = true,
                Visible = true,
                SelectedCommand = new SimpleCommand(AddToOtherJobs)
            });
            MenuItems = menuItems;
        }

        /// <summary>
        /// Reads the current job once and uses that same instance in both the task and its
        /// completion; with no current job nothing happens.
        /// </summary>
        private void AddToCurrentJob(object obj)
        {
            IJob currentJob = this.GetCurrentJob();
            if (currentJob == null)
            {
                return;
            }

            _cancellationTokenSource = new CancellationTokenSource();
            ExecuteAsync(_cancellationTokenSource.Token,
                () =>
                {
                    return currentJob.CreateToolAssembliesWithEachItem(GetParentNodeIdToChildObjectIdsPerBrandFromSelectedItems());
                },
                (tok, result) =>
                {
                    if (result.AnyOpt())
                    {
                        GetDispatcherContext().BeginInvoke(new Action(() =>
                        {
                            // The first created assembly id becomes the target the hyperlink
                            // opens.
                            ShowHyperlinkMessage(SelectedTarget.CurrentJob, currentJob, result[0]);
                        }));
                    }
                },
                ClientLocalizableResources.Resource.AddingItemsToJob);
        }

        private void AddToNewJob(object obj)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            // Assigned inside the task and read in the completion callback, so the message links
            // to the job created by this run.
            IJob newJob = null;
            ExecuteAsync(_cancellationTokenSource.Token,
                () =>
                {
                    IUser user = GetUser();
                    newJob = user.AddJob(new JobInfo(), false);
                    // The new job starts with the current job's current assembly, or null when the
                    // user has no current job.
                    newJob.CurrentToolAssembly = user.CurrentJob?.CurrentToolAssembly;
                    return newJob.CreateToolAssembliesWithEachItem(GetParentNodeIdToChildObjectIdsPerBrandFromSelectedItems());
                },
                (tok, result) =>
                {
                    if (result.AnyOpt())
                    {
                        GetDispatcherContext().BeginInvoke(new Action(() =>
                        {
                            ShowHyperlinkMessage(SelectedTarget.NewJob, newJob, result[0]);
                        }));
                    }
                },
                ClientLocalizableResources.Resource.AddingItemsToJob);
        }

        /// <summary>
        /// Passes this instance as the add action, so the dialog calls back
        /// PerformAddOrCopyOperation and AfterAddOrCopyOperation for the chosen job.
        /// </summary>
        private void AddToOtherJobs(object obj)
        {
            AddToolToViewModel viewModel = new AddToolToViewModel(this, _activity, false, this);
            this.Get<IWindowPopupService>()?.ShowDialog(viewModel);
        }

        /// <summary>
        /// Adds the selection to the user's tool or workholding library, chosen by
        /// SingleOrDefaultLibraryType; CanAddTo ensures that type is not Undefined before this
        /// runs.
        /// </summary>
        private void AddToMyToolsWorkholdings(object obj)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            ExecuteAsync(_cancellationTokenSource.Token,
                () =>
                {
                    return GetUser().CreateToolsWithEachItem(SingleOrDefaultLibraryType, GetParentNodeIdToChildObjectIdsPerBrandFromSelectedItems());
                },
                (tok, result) =>
                {
                    if (result.AnyOpt())
                    {
                        SelectedTarget target = SingleOrDefaultLibraryType == MiviNor.Enumerations.User.ToolLibraryType.Tooling
                            ? SelectedTarget.MyTools
                            : SelectedTarget.MyWorkholdings;
                        GetDispatcherContext().BeginInvoke(new Action(() =>
                        {
                            ShowHyperlinkMessage(target, null, result[0]);
                        }));
                    }
                },
                ClientLocalizableResources.Resource.AddingItemsToLibrary);
        }

        /// <summary>
        /// Needs a selection in which no item shows a status and all items share one nonzero
        /// library type, since every destination targets a single library type.
        /// </summary>
        private bool CanAddTo(object obj)
        {
            if (SelectedItems.AnyOpt())
            {
                if (SelectedItems.All(item => !item.IsStatusVisible))
                {
                    return SingleOrDefaultLibraryType != MiviNor.Enumerations.User.ToolLibraryType.Undefined;
                }
            }
            return false;
        }

        /// <summary>
        /// Reloads only when the import dialog reports that items were imported.
        /// </summary>
        private void Import(object obj)
        {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.ImportInventoryItemsDialog,
                AnalyticsActivityName.InventoryManagement);
            ImportInventoryItemsViewModel viewModel = new ImportInventoryItemsViewModel(GetApplicationContext(), _activity, _fileHelper, GetUserMcdbInventoryInfos());
            bool imported = viewModel.DisplayDialog();
            if (imported)
            {
                GetUserInventoriesAndItemsAsync();
            }
        }

        /// <summary>
        /// Hands the selection to the order view model and shows its menu. The field is set
        /// directly and the change raised by hand, so the menu is announced again even when the
        /// same list instance comes back.
        /// </summary>
        private void InitAddToCartMenuItems(object obj)
        {
            _addItemToOrderViewModel.ItemsToAdd =
                new List<AssemblyNodeViewModel>(SelectedItems);
            _addItemToOrderViewModel.ItemOriginType = ItemOriginType.InventorySystem;
            _menuItems = _addItemToOrderViewModel.MenuItems;
            RaisePropertyChanged(() => MenuItems);
        }

        private void DownloadTemplate(object obj)
        {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.DownloadInventoryTemplate,
                AnalyticsActivityName.InventoryManagement);
            // Proposes a file name made of a prefix and a year-to-second timestamp, limited to the
            // txt extension, then writes the template to the chosen path.
            string saveAsPath = GetExportedService<IFileSaveAsDialogService>().GetFilePath(string.Format("template_{0:yyyyMMddHHmmss}", DateTime.Now), new List<string> { "txt" });
            _activity.InventorySystemActions.GenerateImportItemsTemplate(saveAsPath);
        }

        /// <summary>
        /// Opens user management on the inventory system pane, where inventories are managed.
        /// </summary>
        private void ManageMyInventory(object obj)
        {
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.ManageInventory,
                AnalyticsActivityName.InventoryManagement);
            _activity.UserManagementActions.ShowUserManagement(UserManagementPane.InventorySystem);
        }

        /// <summary>
        /// Adding to cart needs a selection in which each item's brand allows e-commerce access or
        /// is the generic brand.
        /// </summary>
        private bool CanAddToCart(object obj)
        {
            if (SelectedItems.AnyOpt())
            {
                return SelectedItems.All(item => ClientBranding.CanAccessECommerce(item.ItemInfo.Brand) || item.Brand == Brand.GenericBrands);
            }
            return false;
        }

        /// <summary>
        /// A double click does the same as Open, but only when Open is currently allowed.
        /// </summary>
        private void DoubleClickAction(object obj)
        {
            if (OpenCommand != null && OpenCommand.CanExecute(obj))
            {
                OpenCommand.Execute(obj);
            }
        }

        /// <summary>
        /// Catalog items show the catalog details view after their brand's catalog is loaded in the
        /// background; other items open the add/details dialog in details mode and trigger a reload
        /// when it reports an update.
        /// </summary>
        private void ShowItemDetails(InventoryNodeViewModel inventoryItem)
        {
            if (inventoryItem == null)
            {
                return;
            }

            if (inventoryItem.IsInCatalog)
            {
                // The parent and child ids both carry the item's brand, so the details view looks
                // in the right brand catalog.
                BrandedNodeId parentNodeId = new BrandedNodeId(inventoryItem.ItemInfo.ParentNodeId,
                    inventoryItem.ItemInfo.Brand);
                BrandedNodeId childId = new BrandedNodeId(inventoryItem.ObjectId, inventoryItem.ItemInfo.Brand);

                _cancellationTokenSource = new CancellationTokenSource();
                ExecuteAsync(_cancellationTokenSource.Token, () =>
                    {
                        LoadBrandCatalogs(new List<Brand> { childId.Brand });
                        return true;
                    },
                    (tok, result) =>
                    {
                        _activity.SearchActions.DisplayToolItemDetails(childId, parentNodeId, false);
                    }, ClientLocalizableResources.Resource.LoadingData);
            }
            else
            {
                _addItemOrDetailsViewModel = new AddOrDetailsInventoryItemViewModel(GetApplicationContext(), _activity,
                    ClientLocalizableResources.Resource.Details, GetUserMcdbInventoryInfos());
                _addItemOrDetailsViewModel.DisplayDialog(true, inventoryItem.ItemInfo);
                if (_addItemOrDetailsViewModel.UpdateUncatalogedItemResult)
                {
                    GetUserInventoriesAndItemsAsync();
                }
            }
        }

        /// <summary>
        /// Asks branding for header texts for the brands in the list, generic brands excluded, and
        /// falls back per key to the localized default when no headers are returned or a key is
        /// missing.
        /// </summary>
        private void RefreshColumnsHeaders()
        {
            Dictionary<string, string> headers = ClientBranding.Instance.GetHeaderForBrands(
                InventoryItems.Select(item => item.ItemInfo.Brand).Where(brand => brand != Brand.GenericBrands),
                new List<string> { "CatalogNumber", "Grade", "OrderNumber", "Description" });

            CatalogNumberHeader = headers?.GetValueOrDefault("CatalogNumber") ??
                ClientLocalizableResources.Resource.Designation;
            GradeHeader = headers?.GetValueOrDefault("Grade") ?? ClientLocalizableResources.Resource.GradeOrCoating;
            OrderNumberHeader = headers?.GetValueOrDefault("OrderNumber") ?? ClientLocalizableResources.Resource.PartNumber;
            DescriptionHeader = headers?.GetValueOrDefault("Description") ?? ClientLocalizableResources.Resource.Description;
        }

        /// <summary>
        /// Opens the selected item in an assembly. Order matters: the item's brand is selected, a
        /// job is ensured, a temporary assembly is made current, and only then is the item's tree
        /// leaf looked up and added.
        /// </summary>
        private void StartNewAssemblyAsync()
        {
            if (SelectedItem == null)
            {
                return;
            }
            ExecuteAsync(CancellationToken.None,
                () =>
                {
                    ClientBranding.Instance.SelectedBrand =
                        ClientBranding.Instance.Brands.FirstOrDefault(p => p.Brand == SelectedItem.Brand);
                    CreateTempJobAsCurrentIfNoJob();
                    CreateTempToolAssembly();
                    ITreeItemsLeafSourceInfo leafSourceInfo = GetTreeItemLeafSourceInfo(SelectedItem);
                    if (leafSourceInfo != null)
                    {
                        IToolItemInfoExtended addedItem = new ToolItemInfo(SelectedItem.ObjectId, leafSourceInfo.NodeId,
                            leafSourceInfo.ToolItemSide, SelectedItem.ImageName, SelectedItem.Name);
                        IToolsSourceInfo toolsSourceInfo;
                        // A null result leads to a new assembly containing the item; otherwise the
                        // item is added to the job's current assembly.
                        IToolAssembly tempAssembly = GetUser().ReplaceTempJobAssemblyIfNeeded(out toolsSourceInfo);
                        if (tempAssembly == null)
                        {
                            IToolAssembly currentAssembly = GetCurrentJob().CurrentToolAssembly;
                            IList<IToolItemInfoExtended> toolItemInfos = new List<IToolItemInfoExtended>{addedItem};
                            var newAssembly = GetCurrentJob().CreateToolAssemblyWithItems(toolItemInfos, true,
                                leafSourceInfo.FilterList);
                            // With an earlier assembly present, the new one takes over the current
                            // navigation page and becomes current before editing starts.
                            if (currentAssembly != null)
                            {
                                newAssembly.CurrentNavigationHistory.ReplaceCurrentPage(leafSourceInfo);
                                GetCurrentJob().CurrentToolAssembly = newAssembly;
                            }
                            newAssembly.StartEditingAssembly();
                        }
                        else
                        {
                            GetCurrentJob().CurrentToolAssembly.UpdateToolAssemblyItems(addedItem, true);
                        }
                    }
                    return true;
                },
                null,
                ClientLocalizableResources.Resource.AddingItemToAssembly);
        }

        /// <summary>
        /// Nothing is done without a session, or when a current job with a nonzero id exists; a job
        /// with id 0 counts as no job and is replaced by a new temporary job.
        /// </summary>
        private void CreateTempJobAsCurrentIfNoJob()
        {
            if (GetSession() == null || (GetCurrentJob() != null && GetCurrentJob().Info.Id != 0))
            {
                return;
            }

            GetUser().CurrentJob = GetUser().AddTempJob();
        }

        /// <summary>
        /// A temporary job gets a temporary assembly, any other job a newly added one; either way
        /// it becomes the job's current assembly.
        /// </summary>
        private void CreateTempToolAssembly()
        {
            IToolAssembly currentToolAssembly;
            if (GetCurrentJob() is TempJob)
            {
                currentToolAssembly = GetCurrentJob().AddTempToolAssembly();
            }
            else
            {
                currentToolAssembly = GetCurrentJob().AddToolAssembly(new ToolAssemblyInfoExtended(), true);
            }
            GetCurrentJob().CurrentToolAssembly = currentToolAssembly;
        }

        /// <summary>
        /// Builds the navigation history for the item's parent node in its brand's tool provider
        /// and returns the last entry if it is a tree leaf; no entries, or a last entry of another
        /// kind, give null.
        /// </summary>
        private ITreeItemsLeafSourceInfo GetTreeItemLeafSourceInfo(InventoryNodeViewModel inventoryItem)
        {
            if (inventoryItem == null)
            {
                return null;
            }

            BrandedNodeId parentNodeId = new BrandedNodeId(inventoryItem.ItemInfo.ParentNodeId,
                    inventoryItem.ItemInfo.Brand);
            BrandedNodeId childId = new BrandedNodeId(inventoryItem.ObjectId, inventoryItem.ItemInfo.Brand);
            var sourceInfos = this.GetProvider<IToolItemsProvider>(childId.Brand).PopulateHistoryForToolItem(parentNodeId, null, false, null, false);
            if (sourceInfos == null || sourceInfos.Count <= 0)
            {
                return null;
            }

            return sourceInfos.LastOrDefault() as ITreeItemsLeafSourceInfo;
        }

        private void LoadBrandCatalogs(IList<Brand> brands)
        {
            // Catalogs for every brand are loaded through the MiviNor tree provider.
            IToolsTreeDataProvider brandToolsTreeProvider = this.GetProvider<IToolsTreeDataProvider>(Brand.MiviNor);
            brandToolsTreeProvider.LoadBrandCatalogs(brands, true);
        }

        /// <summary>
        /// Builds the "added to" notification: a target-specific lead text, a hyperlink, and a
        /// closing period. For job targets the link shows the job title and opens its tools or
        /// workholdings; with no job, no message is shown. The library targets link to My Tools or
        /// My Workholdings.
        /// </summary>
        private void ShowHyperlinkMessage(SelectedTarget selectedTarget, IJob targetJob, long targetAssemblyId)
        {
            string targetText;
            string hyperlinkText = string.Empty;
            // The icon follows the library type of the current selection, read when the message is
            // built.
            ImageSource hyperlinkIcon = SingleOrDefaultLibraryType == MiviNor.Enumerations.User.ToolLibraryType.Tooling ? Constants.MyToolsLibraryIcon : Constants.MyWorkholdingsIcon;
            NotificationMessageHyperlinkEventType eventType = NotificationMessageHyperlinkEventType.Default;

            switch (selectedTarget)
            {
                case SelectedTarget.CurrentJob:
                    targetText = ClientLocalizableResources.Resource.AddedToCurrentJobMessage;
                    break;
                case SelectedTarget.NewJob:
                    targetText = ClientLocalizableResources.Resource.AddedToNewJobMessage;
                    break;
                case SelectedTarget.OtherJob:
                    targetText = ClientLocalizableResources.Resource.AddedToOtherJobMessage;
                    break;
                default:
                    targetText = ClientLocalizableResources.Resource.AddedTo;
                    break;
            }

            switch (selectedTarget)
            {
                case SelectedTarget.NewJob:
                case SelectedTarget.CurrentJob:
                case SelectedTarget.OtherJob:
                    {
                        if (targetJob == null)
                        {
                            return;
                        }
                        hyperlinkText = targetJob.Info.Title;
                        eventType = (SingleOrDefaultLibraryType == MiviNor.Enumerations.User.ToolLibraryType.Tooling) ? NotificationMessageHyperlinkEventType.NavigateJobTools : NotificationMessageHyperlinkEventType.NavigateJobWorkholdings;
                    }
                    break;
                case SelectedTarget.MyTools:
                    hyperlinkText = ClientLocalizableResources.Resource.MyToolsLibraryCaption;
                    eventType = NotificationMessageHyperlinkEventType.NavigateMyTools;
                    break;
                case SelectedTarget.MyWorkholdings:
                    hyperlinkText = ClientLocalizableResources.Resource.MyWorkholdingsCaption;
                    eventType = NotificationMessageHyperlinkEventType.NavigateMyWorkholdings;
                    break;
            }

            // Packed into the hyperlink's event arguments so the click handler knows where to
            // navigate.
            HyperLinkClickEventArgsParameter param = new HyperLinkClickEventArgsParameter
            {
                TargetJob = targetJob,
                TargetAssemblyId = targetAssemblyId,
                SelectedTarget = selectedTarget
            };
            List<ITextFormat> textFormats =
                new List<ITextFormat>
                {
                    new TextFormat(targetText),
                    new HyperLinkFormat(hyperlinkText, OnClickCopyToHyperlink, new HyperLinkClickEventArgs(eventType, param)),
                    new TextFormat(".")
                };
            MessageHelper.ShowHyperlinkMessage(ClientLocalizableResources.Resource.AddTo, hyperlinkIcon, textFormats);
        }

        /// <summary>
        /// Handles a click on the notification link: any dialog action on the arguments runs first,
        /// then the packed parameter picks the navigation. Job links may lock the job before
        /// editing; library links open My Tools or My Workholdings at the target assembly.
        /// </summary>
        private void OnClickCopyToHyperlink(object obj)
        {
            IHyperLinkClickEventArgs e = obj as IHyperLinkClickEventArgs;
            if (e == null)
            {
                return;
            }

            e.OnClickDialogAction?.Invoke();

            HyperLinkClickEventArgsParameter param;
            param = (HyperLinkClickEventArgsParameter)e.Parameter;
            IJob targetJob = param.TargetJob;
            long targetAssemblyId = param.TargetAssemblyId;
            SelectedTarget selectedTarget = param.SelectedTarget;
            switch (e.HyperlinkType)
            {
                case NotificationMessageHyperlinkEventType.NavigateJobTools:
                case NotificationMessageHyperlinkEventType.NavigateJobWorkholdings:
                    {
                        LockJobIfNeededAndStartEditingAssemblies(targetJob, targetAssemblyId, selectedTarget);
                        break;
                    }
                case NotificationMessageHyperlinkEventType.NavigateMyTools:
                    {
                        this.Get<IActivity>().MyShopActions.StartMyTools(targetAssemblyId, true);
                        break;
                    }
                case NotificationMessageHyperlinkEventType.NavigateMyWorkholdings:
                    {
                        this.Get<IActivity>().MyShopActions.StartMyWorkholdings(targetAssemblyId);
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Only a shared job reached through Other jobs is locked; a failed lock shows the
        /// workgroup error and stops the navigation. On success the job becomes current and
        /// assembly editing opens on the dispatcher.
        /// </summary>
        private void LockJobIfNeededAndStartEditingAssemblies(IJob targetJob, long targetAssemblyId, SelectedTarget selectedTarget)
        {
            if (targetJob == null)
            {
                return;
            }
            _cancellationTokenSource = new CancellationTokenSource();
            ExecuteAsync(_cancellationTokenSource.Token,
                () =>
                {
                    if (selectedTarget == SelectedTarget.OtherJob)
                    {
                        if (targetJob.Info.IsShared == true)
                        {
                            IWorkgroupDataProvider brandWorkgroupProvider = this.GetProvider<IWorkgroupDataProvider>(Brand.MiviNor);
                            ICollaborationServiceResult result = brandWorkgroupProvider.LockJob(targetJob.Info.Id);
                            if (result.CollaborationOperationResult != CollaborationOperationResult.Success)
                            {
                                this.Get<IActivity>().JobActions.ShowWorkgroupResultError(result);
                                return false;
                            }
                        }
                    }

                    return true;
                },
                (tok, result) =>
                {
                    if (result)
                    {
                        GetDispatcherContext().BeginInvoke(new Action(() =>
                        {
                            GetUser().CurrentJob = targetJob;
                            GetUser().CurrentJob.StartEditingAssemblies(SingleOrDefaultLibraryType, targetAssemblyId);
                        }));
                    }
                });
        }

        /// <summary>
        /// Groups the selection by brand, then by parent node, listing object ids. Example: MiviNor
        /// items with parent 10 and objects 1 and 2, plus parent 11 and object 3, give {MiviNor:
        /// {10: [1, 2], 11: [3]}}.
        /// </summary>
        private Dictionary<Brand, Dictionary<long, List<long>>> GetParentNodeIdToChildObjectIdsPerBrandFromSelectedItems()
        {
            return SelectedItems.GroupBy(item => item.ItemInfo.Brand)
                    .ToDictionary(g => g.Key, g => g.ToList().GroupBy(s => s.ItemInfo.ParentNodeId)
                        .ToDictionary(sg => sg.Key, sg => sg.Select(inv => inv.ItemInfo.ObjectId).ToList()));
        }

        /// <summary>
        /// Null input gives null. An item whose inventory system type is not among the loaded types
        /// is treated as read-only.
        /// </summary>
        private InventoryNodeViewModel CreateInventoryNode(IInventoryItemInfo itemInfo)
        {
            if (itemInfo == null) return null;

            bool isReadOnly =
                _inventorySystemInfos.FirstOrDefault(inv => inv.Type == itemInfo.InventorySystemType)?.IsReadOnly ??
                true;

            return new InventoryNodeViewModel(GetApplicationContext(), (InventoryItemInfo)itemInfo, isReadOnly);
        }
           
        /// <summary>
        /// Builds a temporary node and compares it with the loaded ones through
        /// InventoryNodeViewModel.Equals, so what counts as the same item is decided there.
        /// </summary>
        private InventoryNodeViewModel FindExistingItem(IInventoryItemInfo itemInfo)
        {
            InventoryNodeViewModel tempNode = CreateInventoryNode(itemInfo);
            return InventoryItems.FirstOrDefault(item => item.Equals(tempNode));
        }

        /// <summary>
        /// Carries the target job, assembly id and target kind from ShowHyperlinkMessage to
        /// OnClickCopyToHyperlink.
        /// </summary>
        private struct HyperLinkClickEventArgsParameter
        {
            public IJob TargetJob;
            public long TargetAssemblyId;
            public SelectedTarget SelectedTarget;
        }
        #endregion
    }
}
