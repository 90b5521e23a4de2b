/*
 * Drives one order's shopping cart page: an origin tree and a flat list of grouped items, the
 * editable order fields, the formatted totals, and the checkout commands. Enter loads brand
 * catalogs and picks the sold-to recipient (or, for a read-only order, shows the recipient and
 * address it was placed with). It then builds the tree, copies fields and totals from the order
 * info and shows the order's warnings. The mode is stored on the order itself and is changed by
 * this code: DisplayOrderReviewPage sets Review, Submit and RequestQuote set Confirm, and
 * ReturnToEditing sets an editing mode. Most visibility and can-execute flags derive from that
 * mode and the order status. Edits go to the order or the user's e-commerce service, after which
 * the tree is rebuilt and the totals refreshed; ClientWebServiceException failures become a
 * notification.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex.Exceptions;
using MiviNor.Common.Helpers;
using MiviNor.Data.eCommerce;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Mcd;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.eCommerce;
using Brand = MiviNor.Enumerations.Enum.Brand;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    /// <summary>
    /// The shopping cart of one order: its item tree (by origin) and flat item list, the
    /// order fields and totals, and the commands that move the order through checkout.
    /// </summary>
    public partial class OrderDetailsViewModel
    {
        private readonly IContext _context;
        private readonly IActivity _activity;
        private readonly IDispatcherContext _dispatcherContext;
        private readonly IImageCacheService _imageCacheService;
        private readonly IToolsTreeDataProvider _dataProvider;
        private readonly bool _isPopup;
        /// <summary>
        /// This holds the ids of items whose quantity changed since the last pricing. While any id
        /// remains, IsOrderPriced is false, the totals are blank and those rows show the update
        /// icon.
        /// </summary>
        private HashSet<long> _orderItemsWithQuantityChanged = new HashSet<long>();
        private HashSet<long> _backupOrderItemsWithQuantityChanged;
        private int _currentNodeToRefresh;
        /// <summary>
        /// _cartItems caches the flat list. Setting ShoppingCartNodes clears the cache, and the
        /// next CartItems read rebuilds it from the order's items.
        /// </summary>
        private ObservableCollection<ShoppingCartNodeViewModel> _shoppingCartNodes;
        private ObservableCollection<ShoppingCartNodeViewModel> _cartItems;
        /// <summary>
        /// The list starts empty, so bindings have a value before Enter sets the real one.
        /// </summary>
        private List<ResultMessageViewModel> _errorAndWarningMessages = new List<ResultMessageViewModel>();
        private bool _getFocusOnShow = true;
        private bool _isInputEnabled = true;
        private Task _requestQuoteFromDistributorTask;

        /// <summary>
        /// These backing fields are written directly by UpdateOrderFieldsAndTotals, which then
        /// raises all their names at once through RefreshProperties.
        /// </summary>
        private string _voucherCode;
        private string _orderTotalNetPrice;
        private string _shippingCosts;
        private string _taxes;
        private string _totalGrossPrice;
        private decimal _totalGrossPriceInDecimal;
        private string _paymentTerms;
        private string _purchaseOrder;
        private string _endCustomerPurchaseOrderNumber;
        private string _customerContact;
        private string _carrierAccountNumber;
        private string _description;

        private List<RecipientInfoViewModel> _recipients;
        private RecipientInfoViewModel _selectedRecipient;
        private List<ShippingAddressViewModel> _shippingAddresses;
        private ShippingAddressViewModel _selectedShippingAddress;
        private IList<ICarrierInfo> _carrierShippingOptions;
        private ICarrierInfo _selectedCarrierShippingOption;

        /// <summary>
        /// These flags are set by IsValidInput and bound to the matching inputs.
        /// </summary>
        private bool _isToolCountInvalid;
        private bool _isPurchaseOrderInvalid;
        private bool _isSoldToAccountInvalid;
        private bool _isConfirmationEmailInvalid;
        private bool _isShipToAddressInvalid;

        /// <summary>
        /// The tools-tree data provider is always taken for the MiviNor brand. TaskScheduler
        /// defaults to TaskScheduler.Default and can be replaced through its setter.
        /// </summary>
        public OrderDetailsViewModel(IContext context, IOrder order, IJob job, bool isPopup)
            : base(context)
        {
            _context = context;
            _activity = context.Get<IActivity>();
            _dispatcherContext = context.Get<IDispatcherContext>();
            _imageCacheService = context.Get<IImageCacheService>();
            _dataProvider = context.GetProvider<IToolsTreeDataProvider>(Brand.MiviNor);
            Order = order;
            Job = job;
            _isPopup = isPopup;
            TaskScheduler = TaskScheduler.Default;
            SelectedItems = new ObservableCollection<ShoppingCartNodeViewModel>();
            SelectedItemsInItemsView = new ObservableCollection<ShoppingCartNodeViewModel>();

            // Checkout, export, review, submit and quote stay disabled while the order has no
            // items. Submit also needs an e-commerce login, and both submit and quote are blocked
            // in any confirm mode.
            UpdatePriceAndAvailabilityCommand = new SimpleCommand(OnUpdatePriceAndAvailability, CanUpdatePriceAndAvailability);
            // Delete follows the visible view: the items view uses SelectedItemsInItemsView, and
            // the tree uses SelectedItems.
            DeleteToolCommand = new SimpleCommand(p => DeleteSelectedItems(), p => IsEditable && (IsViewTypeItems ? SelectedItemsInItemsView.Any() : SelectedItems.Any()));
            AddFreeformItemCommand = new SimpleCommand(p => AddFreeformItem(), p => IsEditable);
            AddToolsCommand = new SimpleCommand(p => _activity.SearchActions.Start(), p => IsEditable);
            ShowToolDetailsCommand = new SimpleCommand(p => ShowToolDetails(), p => GetCatalogItemNode() != null);
            // Splitting is offered only when the order holds more than one brand; a null brand
            // list disables it.
            SplitCartsCommand = new SimpleCommand(p => SplitCarts(), p => IsEditable && Order.Info.Brands != null && Order.Info.Brands.Count > 1);
            ProceedToCheckoutCommand = new SimpleCommand(p => _activity.OrderActions.ShowCheckoutPurchasingAccounts(Order), p => Order.ItemsCount > 0);
            ExportShoppingCart = new SimpleCommand(p => _activity.OrderActions.SendOrders(new List<IOrder> { Order }), p => Order.ItemsCount > 0);
            // Review and the two return commands run inside RunSafely, so a
            // ClientWebServiceException becomes a notification. Returning to editing sets Edit,
            // while returning to the shopping cart sets Editing.
            ReviewTheOrderCommand = new SimpleCommand(p => RunSafely(DisplayOrderReviewPage), p => Order.ItemsCount > 0);
            ReturnToEditingCommand = new SimpleCommand(p => RunSafely(() => ReturnToEditing(ShoppingCartMode.Edit)));
            ReturnToShoppingCartCommand = new SimpleCommand(p => RunSafely(() => ReturnToEditing(ShoppingCartMode.Editing)));
            ReturnToCartManagerCommand = new SimpleCommand(p => _activity.OrderActions.ShowCartManagement());
            SubmitCommand = new SimpleCommand(p => RunSafely(Submit), p => IsUserLoggedToECommerce && !IsConfirmMode && Order.ItemsCount > 0);
            RequestQuoteCommand = new SimpleCommand(p => RunSafely(RequestQuote), p => !IsConfirmMode && Order.ItemsCount > 0);
            // The distributor request runs on the thread pool, and its task is published through a
            // notifying property. Nothing here awaits that task.
            RequestQuoteFromDistributorCommand = new SimpleCommand(p => RequestQuoteFromDistributorTask = Task.Run(() => _activity.OrderActions.RequestQuoteFromDistributor(Order)));
        }

        #region Order

        public IOrder Order { get; private set; }

        public IJob Job { get; private set; }

        public TaskScheduler TaskScheduler { get; set; }

        /// <summary>
        /// The mode is stored on the order object. Assigning the same value returns without raising
        /// anything. A change raises IsReadOnly and CanAddNewToolItems, which are derived from the
        /// mode.
        /// </summary>
        public ShoppingCartMode ShoppingCartMode
        {
            get { return Order.ShoppingCartStatus; }
            set
            {
                if (Order.ShoppingCartStatus == value)
                    return;
                Order.ShoppingCartStatus = value;
                RaisePropertyChanged(nameof(ShoppingCartMode));
                RaisePropertyChanged(nameof(IsReadOnly));
                RaisePropertyChanged(nameof(CanAddNewToolItems));
            }
        }

        public CheckoutMethod CheckoutMethod
        {
            get { return Order.CheckoutMethod; }
        }

        /// <summary>
        /// The view type is also stored on the order, so it is shared by everything holding that
        /// order object.
        /// </summary>
        public FindView ViewType
        {
            get { return Order.ViewType; }
            set
            {
                if (Order.ViewType == value)
                    return;
                Order.ViewType = value;
                RaisePropertyChanged(nameof(ViewType));
            }
        }

        /// <summary>
        /// Any view other than HierarchyView counts as the flat item list.
        /// </summary>
        public bool IsViewTypeItems
        {
            get { return ViewType != FindView.HierarchyView; }
        }

        public bool IsShared
        {
            // A null IsShared reads as not shared. The setter stores nothing itself and passes the
            // request to RequestIsSharedChange.
            get { return Order.Info.IsShared == true; }
            set { RequestIsSharedChange(value); }
        }

        public string PayeeOrderId
        {
            get { return Order.Info.PayeeOrderId; }
        }

        public bool IsConfirmMode
        {
            get { return ShoppingCartMode == ShoppingCartMode.Confirm || ShoppingCartMode == ShoppingCartMode.Confirmation || ShoppingCartMode == ShoppingCartMode.ConfirmOrder; }
        }

        private bool IsReviewMode
        {
            get { return ShoppingCartMode == ShoppingCartMode.Review || ShoppingCartMode == ShoppingCartMode.ReviewOrder; }
        }

        /// <summary>Reviewed, confirmed and no longer open orders cannot be changed.</summary>
        public bool IsReadOnly
        {
            // For example, an order in Editing mode whose status is no longer Open is still
            // read-only.
            get { return IsConfirmMode || IsReviewMode || Order.Info.Status != OrderStatus.Open; }
        }

        public bool IsEditable
        {
            get { return !IsReadOnly; }
        }

        /// <summary>The order can still be changed (not reviewed, confirmed or placed): its fields are shown as inputs.</summary>
        public bool IsEditMode => IsEditable;

        /// <summary>The order can be changed and no operation is running.</summary>
        public bool IsEnabled => IsEditable && IsInputEnabled;

        /// <summary>Once checkout has started, the order's parameters are shown with its items.</summary>
        public bool IsOrderParametersVisible => !CanAddNewToolItems;

        /// <summary>A popup shows the order without its commands.</summary>
        public bool IsOrderCommandsVisible => !_isPopup;

        /// <summary>Before checkout starts (Init) the cart only collects tools.</summary>
        public bool CanAddNewToolItems
        {
            get { return ShoppingCartMode == ShoppingCartMode.Init; }
        }

        public bool CanAddAdditionalItems
        {
            get { return IsEditable; }
        }

        public bool ExpandAll { get; set; }

        #endregion

        #region Account

        public bool IsUserLoggedToECommerce
        {
            // This is evaluated on every read. Logged in means credentials exist for the order's
            // brands and purchasing account.
            get { return _activity.UserAccountActions.GetEcommerceLoginCredentials(Order.Info.Brands, Order.Info.PurchasingAccountInfoExt) != null; }
        }

        public bool CanPromptUserToLogToECommerce
        {
            get { return !CanAddNewToolItems && !IsUserLoggedToECommerce; }
        }

        private PurchasingAccountType? AccountType
        {
            get { return Order.Info.PurchasingAccountInfoExt?.Type; }
        }

        public bool IsPELRITOCustomerAccount
        {
            // Both the Customer and RegionalCustomer account types count as customer accounts.
            get { return AccountType == PurchasingAccountType.Customer || AccountType == PurchasingAccountType.RegionalCustomer; }
        }

        public bool IsPELRITOSoltetorAccount
        {
            get { return AccountType == PurchasingAccountType.Soltetor; }
        }

        public bool IsDalnovelCenterAccount
        {
            get { return AccountType == PurchasingAccountType.DalnovelCenter; }
        }

        public bool OnlyForSoltetorUserOrCenterUser
        {
            // Price-related flags below build on this, so a user who is not logged in never sees
            // pricing commands.
            get { return IsUserLoggedToECommerce && (IsPELRITOSoltetorAccount || IsDalnovelCenterAccount); }
        }

        public bool OnlyForSoltetorUserOrCenterUserNotInConfirmMode
        {
            get { return OnlyForSoltetorUserOrCenterUser && !IsConfirmMode; }
        }

        /// <summary>Priced when some item has a price and no quantity waits for a refresh.</summary>
        public bool IsOrderPriced
        {
            get { return !_orderItemsWithQuantityChanged.Any() && Order.OrderItems.Any(i => i.PriceAndAvailability?.Price != null); }
        }

        public bool IsSoltetorUserOrCenterUserGotPrice
        {
            get { return OnlyForSoltetorUserOrCenterUser && IsOrderPriced; }
        }

        public bool IsUpdatePriceAndAvailabilityVisible
        {
            // Updating prices is offered only while the order can still be changed.
            get { return OnlyForSoltetorUserOrCenterUser && IsEditable; }
        }

        public bool IsReviewShoppingCartVisible
        {
            // Review is offered only for the SubmitOrder and PlaceOrder checkout methods, and only
            // while the order is editable.
            get { return IsEditable && (CheckoutMethod == CheckoutMethod.SubmitOrder || CheckoutMethod == CheckoutMethod.PlaceOrder); }
        }

        public bool IsReturnToShoppingCartVisible
        {
            get { return IsReviewMode; }
        }

        public bool IsReturnToCartMgmtVisible
        {
            // A popup never shows the way back to cart management.
            get { return IsConfirmMode && !_isPopup; }
        }

        public bool IsExportShoppingCartVisible
        {
            get { return CheckoutMethod == CheckoutMethod.SendShoppingCart; }
        }

        public string QuoteCommandText
        {
            // Customer accounts see the distributor wording; every other account type sees the
            // email-request wording.
            get { return IsPELRITOCustomerAccount ? Resource.EmailQuoteToDistributor : Resource.RequestForQuotebyEmail; }
        }

        #endregion

        #region Nodes

        public ObservableCollection<ShoppingCartNodeViewModel> ShoppingCartNodes
        {
            get { return _shoppingCartNodes; }
            // Replacing the tree drops the flat-list cache and raises the item-derived flags.
            // CartItems itself is not raised here; callers raise it on the dispatcher after a
            // rebuild.
            set
            {
                _shoppingCartNodes = value;
                _cartItems = null;
                RaisePropertyChanged(nameof(ShoppingCartNodes));
                RaisePropertyChanged(nameof(TotalQuantityVisible));
                RaisePropertyChanged(nameof(IsOrderPriced));
            }
        }

        /// <summary>One row per group of items sharing order number, brand and other-brand description.</summary>
        public ObservableCollection<ShoppingCartNodeViewModel> CartItems
        {
            // The list is built lazily on first read after the cache is cleared.
            get { return _cartItems ?? (_cartItems = CreateCartItems()); }
        }

        public ObservableCollection<ShoppingCartNodeViewModel> SelectedItems { get; private set; }

        public ObservableCollection<ShoppingCartNodeViewModel> SelectedItemsInItemsView { get; private set; }

        public ShoppingCartNodeViewModel SelectedNode { get; set; }

        public ShoppingCartNodeViewModel SelectedNodeItemView { get; set; }

        public bool TotalQuantityVisible
        {
            // This is true when two or more items share an order number, brand and other-brand
            // description, so a CartItems row merges several items. For example, the same order
            // number under two assemblies forms a group of 2.
            get { return Order.OrderItems.GroupBy(x => new { x.OrderNumber, x.Brand, x.OtherBrandDescription }).Any(g => g.Count() > 1); }
        }

        public bool IsBrandColumnVisible
        {
            // The brand column appears for more than one distinct brand, or when any item has an
            // other-brand description.
            get { return Order.OrderItems.Select(i => i.Brand).Distinct().Count() > 1 || Order.OrderItems.Any(i => i.OtherBrandDescription != null); }
        }

        public string DescriptionHeader => Resource.Description;
        public string CatalogNumberHeader => Resource.CatalogNumber;
        public string GradeHeader => Resource.Grade;
        public string OrderNumberHeader => Resource.OrderNumber;
        public string TotalQuantityHeader => Resource.TotalQuantity;

        public bool GetFocusOnShow
        {
            get { return _getFocusOnShow; }
            set { SetProperty(ref _getFocusOnShow, value, nameof(GetFocusOnShow)); }
        }

        public bool IsInputEnabled
        {
            get { return _isInputEnabled; }
            private set
            {
                // IsEnabled is derived from this value, so it is raised alongside it.
                SetProperty(ref _isInputEnabled, value, nameof(IsInputEnabled));
                RaisePropertyChanged(nameof(IsEnabled));
            }
        }

        public List<ResultMessageViewModel> ErrorAndWarningMessages
        {
            get { return _errorAndWarningMessages; }
            private set
            {
                _errorAndWarningMessages = value;
                RaisePropertyChanged(nameof(ErrorAndWarningMessages));
            }
        }

        #endregion

        #region Fields and totals

        public string PurchaseOrder { get { return _purchaseOrder; } set { SetProperty(ref _purchaseOrder, value, nameof(PurchaseOrder)); } }
        public string EndCustomerPurchaseOrderNumber { get { return _endCustomerPurchaseOrderNumber; } set { SetProperty(ref _endCustomerPurchaseOrderNumber, value, nameof(EndCustomerPurchaseOrderNumber)); } }
        public string CustomerContact { get { return _customerContact; } set { SetProperty(ref _customerContact, value, nameof(CustomerContact)); } }
        public string CarrierAccountNumber { get { return _carrierAccountNumber; } set { SetProperty(ref _carrierAccountNumber, value, nameof(CarrierAccountNumber)); } }
        public string VoucherCode { get { return _voucherCode; } set { SetProperty(ref _voucherCode, value, nameof(VoucherCode)); } }
        public string Description { get { return _description; } set { SetProperty(ref _description, value, nameof(Description)); } }

        public string OrderTotalNetPrice => _orderTotalNetPrice;
        public string ShippingCosts => _shippingCosts;
        public string Taxes => _taxes;
        public string TotalGrossPrice => _totalGrossPrice;
        public decimal TotalGrossPriceInDecimal => _totalGrossPriceInDecimal;
        public string PaymentTerms => _paymentTerms;

        public List<RecipientInfoViewModel> Recipients { get { return _recipients; } private set { SetProperty(ref _recipients, value, nameof(Recipients)); } }

        public RecipientInfoViewModel SelectedRecipient
        {
            get { return _selectedRecipient; }
            set
            {
                // SetProperty returns false when the value is unchanged, so the dependent lists
                // are rebuilt only on a real change. A new recipient loads its shipping addresses
                // and selects the first, and that selection in turn loads the carriers. A null
                // recipient clears the addresses.
                if (!SetProperty(ref _selectedRecipient, value, nameof(SelectedRecipient)))
                    return;
                ShippingAddresses = value == null ? null : Order.GetShippingAddresses(value.Model)?.Select(a => new ShippingAddressViewModel(a)).ToList();
                SelectedShippingAddress = ShippingAddresses?.FirstOrDefault();
            }
        }

        public List<ShippingAddressViewModel> ShippingAddresses { get { return _shippingAddresses; } private set { SetProperty(ref _shippingAddresses, value, nameof(ShippingAddresses)); } }

        public ShippingAddressViewModel SelectedShippingAddress
        {
            get { return _selectedShippingAddress; }
            set
            {
                if (!SetProperty(ref _selectedShippingAddress, value, nameof(SelectedShippingAddress)))
                    return;
                // Without an address or recipient, the carrier list becomes null. Otherwise the
                // option flagged IsDefault is chosen, or the first option when none is flagged.
                CarrierShippingOptions = value == null || SelectedRecipient == null ? null : Order.GetCarrierShippingOptions(SelectedRecipient.Model, value.Model);
                SelectedCarrierShippingOption = CarrierShippingOptions?.FirstOrDefault(c => c.IsDefault) ?? CarrierShippingOptions?.FirstOrDefault();
            }
        }

        public IList<ICarrierInfo> CarrierShippingOptions { get { return _carrierShippingOptions; } private set { SetProperty(ref _carrierShippingOptions, value, nameof(CarrierShippingOptions)); } }
        public ICarrierInfo SelectedCarrierShippingOption { get { return _selectedCarrierShippingOption; } set { SetProperty(ref _selectedCarrierShippingOption, value, nameof(SelectedCarrierShippingOption)); } }

        public bool IsToolCountInvalid { get { return _isToolCountInvalid; } set { SetProperty(ref _isToolCountInvalid, value, nameof(IsToolCountInvalid)); } }
        public bool IsPurchaseOrderInvalid { get { return _isPurchaseOrderInvalid; } set { SetProperty(ref _isPurchaseOrderInvalid, value, nameof(IsPurchaseOrderInvalid)); } }
        public bool IsSoldToAccountInvalid { get { return _isSoldToAccountInvalid; } set { SetProperty(ref _isSoldToAccountInvalid, value, nameof(IsSoldToAccountInvalid)); } }
        public bool IsConfirmationEmailInvalid { get { return _isConfirmationEmailInvalid; } set { SetProperty(ref _isConfirmationEmailInvalid, value, nameof(IsConfirmationEmailInvalid)); } }
        public bool IsShipToAddressInvalid { get { return _isShipToAddressInvalid; } set { SetProperty(ref _isShipToAddressInvalid, value, nameof(IsShipToAddressInvalid)); } }

        /// <summary>
        /// An order needs items; a submitted order also needs a purchase order number, a sold-to
        /// account and a ship-to address, and a confirmation email, when given, must be valid.
        /// </summary>
        public bool IsValidInput()
        {
            // The purchase-order, sold-to and ship-to flags are set only for SubmitOrder and
            // PlaceOrder; for other methods they keep their previous values. An empty confirmation
            // email passes, while a non-empty invalid one fails. For example, no items plus a
            // valid email gives IsToolCountInvalid and a false result.
            IsToolCountInvalid = Order.ItemsCount == 0;
            if (CheckoutMethod == CheckoutMethod.SubmitOrder || CheckoutMethod == CheckoutMethod.PlaceOrder)
            {
                IsPurchaseOrderInvalid = string.IsNullOrWhiteSpace(PurchaseOrder);
                IsSoldToAccountInvalid = SelectedRecipient == null;
                IsShipToAddressInvalid = SelectedShippingAddress == null;
            }
            var email = Order.Info.ConfirmationEmail;
            IsConfirmationEmailInvalid = !string.IsNullOrEmpty(email) && !ValidationsHandler.IsValidEmail(email);

            return !(IsToolCountInvalid || IsPurchaseOrderInvalid || IsSoldToAccountInvalid || IsShipToAddressInvalid || IsConfirmationEmailInvalid);
        }

        #endregion

        #region Commands

        public SimpleCommand UpdatePriceAndAvailabilityCommand { get; private set; }
        public SimpleCommand DeleteToolCommand { get; private set; }
        public SimpleCommand AddFreeformItemCommand { get; private set; }
        public SimpleCommand AddToolsCommand { get; private set; }
        public SimpleCommand ShowToolDetailsCommand { get; private set; }
        public SimpleCommand SplitCartsCommand { get; private set; }
        public SimpleCommand ProceedToCheckoutCommand { get; private set; }
        public SimpleCommand ExportShoppingCart { get; private set; }
        public SimpleCommand ReviewTheOrderCommand { get; private set; }
        public SimpleCommand ReturnToEditingCommand { get; private set; }
        public SimpleCommand ReturnToShoppingCartCommand { get; private set; }
        public SimpleCommand ReturnToCartManagerCommand { get; private set; }
        public SimpleCommand SubmitCommand { get; private set; }
        public SimpleCommand RequestQuoteCommand { get; private set; }
        public SimpleCommand RequestQuoteFromDistributorCommand { get; private set; }

        public Task RequestQuoteFromDistributorTask
        {
            get { return _requestQuoteFromDistributorTask; }
            private set
            {
                _requestQuoteFromDistributorTask = value;
                RaisePropertyChanged(nameof(RequestQuoteFromDistributorTask));
            }
        }

        public List<Key> SupportedKeys
        {
            // Delete is the only key routed to a command; GetCommand returns null for every other
            // key.
            get { return new List<Key> { Key.Delete }; }
        }

        public ICommand GetCommand(Key key)
        {
            return key == Key.Delete ? DeleteToolCommand : null;
        }

        #endregion

        public override void Enter(object obj)
        {
            // Brand catalogs are requested for the order's brands before anything else is loaded.
            LoadBrandCatalogs(Order.Info.Brands, true);
            if (IsUserLoggedToECommerce && !CanAddNewToolItems)
            {
                Recipients = Order.GetAllRecipients()?.Select(r => new RecipientInfoViewModel(r)).ToList();
                // The recipient is chosen in this order: the one already on the order, then the
                // default, then the first. Setting it cascades to the shipping address and
                // carrier.
                SelectedRecipient = Recipients?.FirstOrDefault(r => r.RecipientId == Order.Info.RecipientInfo?.RecipientId) ?? Recipients?.FirstOrDefault(r => r.IsDefault) ?? Recipients?.FirstOrDefault();
            }
            else if (IsReadOnly)
            {
                // A placed order shows what it was placed with: its own sold-to account, ship-to address and totals, from its full info.
                Order.UpdateOrderInfoWithoutIncludingPricing();
                // The backing fields are set directly, bypassing the setters, so no address or
                // carrier lookup runs. Each list holds only the value the order was placed with.
                _selectedRecipient = new RecipientInfoViewModel(Order.Info.RecipientInfo);
                _selectedShippingAddress = new ShippingAddressViewModel(Order.Info.ShippingAddress);
                Recipients = new List<RecipientInfoViewModel> { _selectedRecipient };
                ShippingAddresses = new List<ShippingAddressViewModel> { _selectedShippingAddress };
            }
            ShoppingCartNodes = CreateShopingCartNodes();
            UpdateOrderFieldsAndTotals(Order.Info);
            RefreshWarningAndErrors(Order);
        }

        public void UnhookEvents()
        {
            // With no tree built, there is nothing to detach.
            if (ShoppingCartNodes == null)
                return;
            // Handlers are detached from every node at every depth of the tree, not only from the
            // top nodes.
            foreach (var node in ShoppingCartNodes.SelectMany(Flatten))
            {
                node.OnItemQuantityUpdated -= model_OnOrderItemQuantityModified;
                node.OnItemPartNumberUpdated -= model_OnOrderItemPartNumberModified;
                node.OnRefreshPnA -= RefreshPnAHandler;
            }
        }

        private static IEnumerable<ShoppingCartNodeViewModel> Flatten(ShoppingCartNodeViewModel node)
        {
            // The node comes before its descendants, depth first.
            return new[] { node }.Concat(node.Children.SelectMany(Flatten));
        }

        /// <summary>
        /// Items of an assembly are grouped under it, the other items under one "individual items"
        /// node, all below one top node per origin.
        /// </summary>
        private ObservableCollection<ShoppingCartNodeViewModel> CreateShopingCartNodes()
        {
            // One top node is made per item origin type. Its expanded state is copied from the
            // previous tree's node with the same origin name, and a new origin starts expanded.
            // The origin's items, grouped by AssemblyId, are passed on with the node and the
            // top-node list.
            var topNodes = new ObservableCollection<ShoppingCartNodeViewModel>();
            var inventoryService = _context.Get<IInventoryService>();
            foreach (var origin in Order.OrderItems.GroupBy(i => i.ItemOriginType))
            {
                var originNode = new ShoppingCartNodeViewModel(Order, origin.Key.ToString(), null, model_OnOrderItemQuantityModified, model_OnOrderItemPartNumberModified, _imageCacheService, _dataProvider, inventoryService, null, origin.ToList(), null, null, null)
                {
                    IsExpanded = ShoppingCartNodes?.FirstOrDefault(n => n.OriginName == origin.Key.ToString())?.IsExpanded ?? true
                };
                CreateAssembliesShoppingCartNode(origin.GroupBy(i => i.AssemblyId), originNode, topNodes, inventoryService);
            }
            return topNodes;
        }

        private ObservableCollection<ShoppingCartNodeViewModel> CreateCartItems()
        {
            var inventoryService = _context.Get<IInventoryService>();
            var items = new ObservableCollection<ShoppingCartNodeViewModel>();
            // Each group becomes one row built from its first item. Quantity changes on these rows
            // go to TotalQunatityUpdateHandler rather than the tree's handler, and the group's
            // sibling infos come from GetSiblingOrderItemInfo.
            foreach (var group in Order.OrderItems.GroupBy(x => new { x.OrderNumber, x.Brand, x.OtherBrandDescription }))
            {
                var first = group.First();
                var node = new ShoppingCartNodeViewModel(Order, first.CatalogNumber, first, TotalQunatityUpdateHandler, model_OnOrderItemPartNumberModified, _imageCacheService, _dataProvider, inventoryService, first.OrderItemId, null, null, null, GetSiblingOrderItemInfo(first));
                node.OnRefreshPnA += RefreshPnAHandler;
                MakePnANull(node);
                items.Add(node);
            }
            return items;
        }

        private void RefreshPnAHandler(ShoppingCartNodeViewModel sourceNode)
        {
            // The items to reprice are chosen as follows. A parent node uses every id below it,
            // including its own. A flat row with siblings uses the siblings' ids. Otherwise the
            // node's own id is used, or 0 when it has none. For example, a row grouping items 5
            // and 9 reprices [5, 9].
            var ids = sourceNode.IsParentNode
                ? Flatten(sourceNode).Where(n => n.OrderItemId.HasValue).Select(n => n.OrderItemId.Value).ToList()
                : sourceNode.SiblingOrderItemInfos.AnyOpt() ? sourceNode.SiblingOrderItemInfos.Select(s => s.OrderItemId).ToList() : new List<long> { sourceNode.OrderItemId.GetValueOrDefault() };
            UpdatePriceAndAvailablitiy(ids);
        }

        /// <summary>Items whose quantity changed since the last pricing show the update icon instead of a price.</summary>
        private void MakePnANull(ShoppingCartNodeViewModel node)
        {
            // Rows without an item id never show the icon.
            if (node.OrderItemId.HasValue && _orderItemsWithQuantityChanged.Contains(node.OrderItemId.Value))
                node.ShowQuantityUpdateIcon();
        }

        private ShoppingCartNodeViewModel UpdateOrderItemInformation(long orderItemId, bool raise)
        {
            // The search covers the whole tree and returns null when there is no tree or no match.
            // Raising Quantity makes the found node's bound quantity re-read.
            var node = ShoppingCartNodes?.SelectMany(Flatten).FirstOrDefault(n => n.OrderItemId == orderItemId);
            if (node != null && raise)
                node.RaisePropertyChanged(nameof(ShoppingCartNodeViewModel.Quantity));
            return node;
        }

        private void RefreshCustomerPartNumber(List<long> orderItemIds)
        {
            // Both the tree and the flat list are covered. Reading CartItems here builds the flat
            // list if it is not cached.
            foreach (var node in (ShoppingCartNodes ?? new ObservableCollection<ShoppingCartNodeViewModel>()).SelectMany(Flatten).Concat(CartItems))
            {
                if (node.OrderItemId.HasValue && orderItemIds.Contains(node.OrderItemId.Value))
                    node.RaisePropertyChanged(nameof(ShoppingCartNodeViewModel.PartOrderNumber));
            }
        }

        /// <summary>
        /// Ids are collected depth first. Children are iterated over a copy because, with
        /// deleteFromVm, each child removes itself from that same collection.
        /// </summary>
        private void DeleteShoppingCartNode(ShoppingCartNodeViewModel node, HashSet<long> itemsToDelete, bool deleteFromVm)
        {
            if (node.OrderItemId.HasValue)
                itemsToDelete.Add(node.OrderItemId.Value);
            foreach (var child in node.Children.ToList())
                DeleteShoppingCartNode(child, itemsToDelete, deleteFromVm);

            if (deleteFromVm)
            {
                if (node.Parent != null)
                    node.Parent.Children.Remove(node);
                else
                    ShoppingCartNodes.Remove(node);
            }
        }

        private void DeleteSelectedItems()
        {
            var ids = GetOrderItemIdsToDelete(false);
            // When no ids are found, the order and the server are left untouched.
            if (!ids.Any())
                return;

            _cancellationTokenSource = new System.Threading.CancellationTokenSource();
            ExecuteAsync(_cancellationTokenSource.Token, () =>
            {
                try
                {
                    // The deleted ids are removed from the quantity-changed set, so pricing no
                    // longer waits on them. Sibling info is updated for each id, and then the tree
                    // is rebuilt from the remaining items.
                    Order.DeleteOrderItems(Order.OrderItems.Where(i => ids.Contains(i.OrderItemId)).ToList());
                    foreach (var id in ids)
                    {
                        _orderItemsWithQuantityChanged.Remove(id);
                        if (ShoppingCartNodes != null)
                            UpdateSiblingOrderItemInfo(id, ShoppingCartNodes);
                    }
                    ShoppingCartNodes = CreateShopingCartNodes();
                    return true;
                }
                catch (ClientWebServiceException ex)
                {
                    // A failure is shown as a notification, and returning false makes the
                    // completion step skip its UI updates.
                    HandleECommerceException(ex);
                    return false;
                }
            },
            (tok, result) =>
            {
                if (result)
                {
                    // On success the selections are cleared, the totals are blanked until the next
                    // pricing, and CartItems is raised so its dropped cache is rebuilt.
                    _dispatcherContext.Invoke(() =>
                    {
                        SelectedItems.Clear();
                        SelectedItemsInItemsView.Clear();
                        MakeOrderTotalsNullOnUi();
                        RaisePropertyChanged(nameof(CartItems));
                    });
                }
            }, Resource.DeletingOrderItems);
        }

        private void AddFreeformItem()
        {
            // The brand defaults to the order's first brand, or MiviNor when the order has none. A
            // null dialog result means the dialog was cancelled.
            var brand = Order.Info.Brands.AnyOpt() ? Order.Info.Brands.First() : Brand.MiviNor;
            var info = GetExportedService<IECommerceDialogService>().GetFreeFormToolItemInfo(brand, true, null, true);
            if (info == null)
                return;

            // The material number is used as both the order and the catalog number. The quantity
            // is at least 1, so a quantity of 0 becomes 1. The Manual origin puts the item under
            // the Manual top node.
            var item = new OrderItemInfoExtended.OrderItemInfoBuilder()
                .SetOwner(Order).SetBrand(info.Brand).SetOtherBrandDescription(info.OtherBrandText)
                .SetOrderNumber(info.MaterialNumber).SetCatalogNumber(info.MaterialNumber)
                .SetQuantity(Math.Max(1, info.Quantity)).SetItemOriginType(ItemOriginType.Manual).Build();
            RunSafely(() =>
            {
                Order.AddOrderItem(item);
                ShoppingCartNodes = CreateShopingCartNodes();
                _dispatcherContext.Invoke(() =>
                {
                    MakeOrderTotalsNullOnUi();
                    RaisePropertyChanged(nameof(CartItems));
                });
            });
        }

        private ShoppingCartNodeViewModel GetCatalogItemNode()
        {
            var node = IsViewTypeItems ? SelectedNodeItemView : SelectedNode;
            long orderNumber;
            // The node comes from the visible view. It needs an order item with catalog object ids
            // and an order number that parses as a long; for example, "12345" passes and "A-12"
            // returns null.
            return node?.OrderItem != null && node.OrderItem.CatalogItemObjectIds.AnyOpt() && long.TryParse(node.OrderItem.OrderNumber, out orderNumber) ? node : null;
        }

        private void ShowToolDetails()
        {
            var node = GetCatalogItemNode();
            if (node != null)
                _activity.SearchActions.DisplayToolItemDetailsUsingOrderId(node.OrderItem.CatalogItemObjectIds.First(), long.Parse(node.OrderItem.OrderNumber));
        }

        private void SplitCarts()
        {
            RunSafely(() =>
            {
                // Field edits are written to the order before the split call. The orders are then
                // refreshed, and the page switches to cart management.
                SaveOrderInfo();
                var userECommerce = _context.GetUserECommerce();
                userECommerce.SplitOrders(new List<long> { Order.Info.OrderId }, false);
                userECommerce.RefreshOrders();
                _activity.OrderActions.ShowCartManagement();
            });
        }

        /// <summary>Loads the order as the ordering service will take it and shows it read-only.</summary>
        public void DisplayOrderReviewPage()
        {
            SaveOrderInfo();
            var result = Order.GetOrderInfoForReview(Order.Info.OrderId);
            // When the review call fails, the fields and totals keep their current values, but the
            // mode still switches to Review.
            if (result.Success && result.Model != null)
                UpdateOrderFieldsAndTotals(result.Model);
            ShoppingCartMode = ShoppingCartMode.Review;
            ShoppingCartNodes = CreateShopingCartNodes();
            RefreshWarningAndErrors(Order);
        }

        private void ReturnToEditing(ShoppingCartMode mode)
        {
            ShoppingCartMode = mode;
            ReloadOrder(null);
        }

        private void Submit()
        {
            // Invalid input returns before anything is saved or sent.
            if (!IsValidInput())
                return;

            SaveOrderInfo();
            var result = Order.SubmitOrder(Order.Info.OrderId);
            if (!result.Success)
            {
                _activity.MessageActions.ShowErrorMessage(Resource.ErrorWhileRequestingQuote);
                return;
            }
            // The returned model replaces the order info while keeping its owner. PayeeOrderId is
            // then raised because it reads from the new info.
            Order.Info = new OrderInfoExtended(result.Model, Order.Info.Owner);
            ShoppingCartMode = ShoppingCartMode.Confirm;
            RaisePropertyChanged(nameof(PayeeOrderId));
        }

        private void RequestQuote()
        {
            SaveOrderInfo();
            // The order is already saved when the prompt opens, so cancelling it keeps the saved
            // fields. An empty answer sends nothing.
            var email = GetExportedService<IECommerceDialogService>().RequestQuoteEmail(Order.Info.ConfirmationEmail ?? GetUser()?.Info?.EmailAddress);
            if (string.IsNullOrEmpty(email))
                return;

            var result = _activity.OrderActions.RequestQuote(Order, email);
            // A null result is treated the same as a failed one.
            if (result == null || !result.Success)
            {
                _activity.MessageActions.ShowErrorMessage(Resource.ErrorWhileRequestingQuote);
                return;
            }
            ShoppingCartMode = ShoppingCartMode.Confirm;
            RaisePropertyChanged(nameof(PayeeOrderId));
        }

        private void RunSafely(Action action)
        {
            // Only ClientWebServiceException is caught; any other exception propagates to the
            // caller.
            try
            {
                action();
            }
            catch (ClientWebServiceException ex)
            {
                HandleECommerceException(ex);
            }
        }

        /// <summary>Sends the quantities changed in the tree to the order.</summary>
        private void SaveOrder()
        {
            // Only nodes marked quantity-dirty are sent. Each node's flag is cleared after its
            // update.
            foreach (var node in (ShoppingCartNodes ?? new ObservableCollection<ShoppingCartNodeViewModel>()).SelectMany(Flatten).Where(n => n.IsQuantityDirty))
            {
                Order.UpdateOrderItem(node.OrderItem.OrderItemId, node.Quantity, node.PartOrderNumber, node.OrderItem.Brand);
                node.IsQuantityDirty = false;
            }
        }

        /// <summary>Writes the order fields, recipient, address and carrier into the order.</summary>
        private void SaveOrderInfo()
        {
            // A read-only order is never written.
            if (IsReadOnly)
                return;

            var info = Order.Info;
            info.PurchaseOrderNo = PurchaseOrder;
            info.EndCustPurchaseOrderNo = EndCustomerPurchaseOrderNumber;
            info.CustomerContact = CustomerContact;
            info.PayeeCarrierAccount = CarrierAccountNumber;
            info.VoucherCode = VoucherCode;
            info.Description = Description;
            // Recipient, address and carrier are written only when a recipient is selected; the
            // address and carrier may be null.
            if (SelectedRecipient != null)
                Order.UpdateOrderRecipientDetails(SelectedRecipient.Model, SelectedShippingAddress?.Model, SelectedCarrierShippingOption);
            _context.GetUserECommerce().UpdateOrder(Order, info);
        }

        private void ReloadOrder(object obj)
        {
            // Only Soltetor or center users get the latest pricing; everyone else reloads the info
            // without prices.
            if (OnlyForSoltetorUserOrCenterUser)
                Order.UpdateOrderInfoWithLatestPricing();
            else
                Order.UpdateOrderInfoWithoutIncludingPricing();
            ShoppingCartNodes = CreateShopingCartNodes();
            UpdateOrderFieldsAndTotals(Order.Info);
            _dispatcherContext.Invoke(() => RaisePropertyChanged(nameof(CartItems)));
        }

        public void UpdateOrderFieldsAndTotals(IOrderInfo info)
        {
            // The backing fields are written directly, so the fields are raised once in
            // RefreshProperties instead of one by one.
            _purchaseOrder = info.PurchaseOrderNo;
            _endCustomerPurchaseOrderNumber = info.EndCustPurchaseOrderNo;
            _customerContact = info.CustomerContact;
            _carrierAccountNumber = info.PayeeCarrierAccount;
            _description = info.Description;
            _voucherCode = info.VoucherCode;
            _paymentTerms = info.PaymentTerms;
            // Totals are filled only when the order is priced; otherwise they are blank and the
            // decimal total is 0. For example, a Total of 1234.5 with currency EUR shows as
            // "1,234.50 EUR" under en-US.
            if (IsOrderPriced)
            {
                _orderTotalNetPrice = FormatAmount(info.Subtotal, info.Currency);
                _shippingCosts = FormatAmount(info.ShippingCosts, info.Currency);
                _taxes = FormatAmount(info.Taxes, info.Currency);
                _totalGrossPrice = FormatAmount(info.Total, info.Currency);
                _totalGrossPriceInDecimal = info.Total;
            }
            else
            {
                _orderTotalNetPrice = _shippingCosts = _taxes = _totalGrossPrice = string.Empty;
                _totalGrossPriceInDecimal = default(decimal);
            }
            RefreshProperties();
        }

        private static string FormatAmount(decimal amount, string currency)
        {
            // The N2 format uses the current culture's separators and always shows two decimals.
            return string.Format("{0:N2} {1}", amount, currency);
        }

        private void RefreshProperties()
        {
            foreach (var name in new[] { nameof(PurchaseOrder), nameof(EndCustomerPurchaseOrderNumber), nameof(CustomerContact), nameof(CarrierAccountNumber),
                nameof(Description), nameof(VoucherCode), nameof(OrderTotalNetPrice), nameof(ShippingCosts), nameof(Taxes), nameof(TotalGrossPrice),
                nameof(TotalGrossPriceInDecimal), nameof(PaymentTerms), nameof(IsOrderPriced), nameof(IsSoltetorUserOrCenterUserGotPrice) })
            {
                RaisePropertyChanged(name);
            }
        }

        private void RefreshWarningAndErrors(IOrder order)
        {
            ErrorAndWarningMessages = order.WarningsAndErrors.ToWarningAndErrorsViewModels();
        }

        private void HandleECommerceException(ClientWebServiceException ex)
        {
            // The composed e-commerce message is shown when it exists, otherwise the exception's
            // own message. It is shown on the dispatcher because this method is also called from
            // ExecuteAsync work.
            var message = UserAccountController.ComposeECommerceErrorMessage(new MiviNor.Common.Exceptions.ClientWebServiceExceptionParser(ex));
            _dispatcherContext.Invoke(() => _activity.MessageActions.ShowNotification(Resource.ECommerceServicesErrorTitle, string.IsNullOrEmpty(message) ? ex.Message : message));
        }

        private void NotifyAsyncActionStarted(string message)
        {
            WaitMessage = message;
            // Disabling input also turns IsEnabled false, through the IsInputEnabled setter.
            IsInputEnabled = false;
        }

        private void NotifyAsyncActionCompleted()
        {
            IsInputEnabled = true;
        }
    }
}
