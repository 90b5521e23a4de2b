/*
 * Backs a modal dialog that either adds a new inventory item or edits the grade, description and
 * catalog number of an existing uncataloged item. DisplayDialog must run first: it picks the mode,
 * fills or resets the fields, refreshes the brand-specific column headers and shows the dialog
 * through the popup service. The OK command sends the work to ExecuteAsync as either an add or an
 * update, and the dialog closes only on success. The outcome is kept in AddItemResult or
 * UpdateUncatalogedItemResult. Editing the fields that identify an item clears IsExisting, so a
 * duplicate found at OK blocks the button only until the user changes the item.
 */
#region

using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Common;
using MiviNor.Common.Core;
using MiviNor.DataContracts.InventoryServices;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;

#endregion

namespace MiviNor.Client.Infrastructure.View_Models.Inventory
{
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using MiviNor.Client.ImageResources;
    using MiviNor.Client.Infrastructure.Commands;
    using MiviNor.Client.Infrastructure.Services;
    using MiviNor.Common.ClientLocalizableResources;
    using MiviNor.Common.DrateDex;
    using MiviNor.Data;
    using MiviNor.Interface;
    using MiviNor.Mobile.CommonPCL;

    /// <summary>
    /// IsBusy, ExecuteAsync, SetProperty and RaisePropertyChanged are not declared here, so they
    /// come from the AsyncEnabledViewModel base.
    /// </summary>
    public class AddOrDetailsInventoryItemViewModel : AsyncEnabledViewModel
    {
        private ICommand _okCommand;
        private ICommand _cancelCommand;
        private bool _isExisting;
        private Brand _selectedBrand;
        /// <summary>
        /// Null means no quantity has been entered; the increase command treats null as 0.
        /// </summary>
        private int? _quantityToCreate;
        private string _otherBrandText;
        private string _orderNumber;
        private string _catalogNumber;
        private string _customerPartNumber;
        private string _warningErrorMessage;
        private readonly IContext _context;
        private readonly IActivity _activity;
        private IInventoryInfo _selectedInventory;
        private List<IInventoryInfo> _inventories;
        private SimpleCommand _increaseQuantityCommand;
        private SimpleCommand _decreaseQuantityCommand;
        /// <summary>
        /// A new source is created on every OK, and its token is passed to ExecuteAsync.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// When findExistItemFunc is omitted, IsItemExist always reports false, so no duplicate
        /// check takes place.
        /// </summary>
        public AddOrDetailsInventoryItemViewModel(IContext context, IActivity activity, string windowTitle, List<IInventoryInfo> userInventories, Func<IInventoryItemInfo, InventoryNodeViewModel> findExistItemFunc = null)
        {
            _context = context;
            _activity = activity;
            WindowTitle = windowTitle;
            FindExistItemFunc = findExistItemFunc;
            Inventories = userInventories;
        }

        #region Public properties

        public bool IsDetailsMode { get; private set; }

        public string WindowTitle { get; }

        public ImageSource TitleBarIcon
        {
            get
            {
                if (IsDetailsMode)
                    return StaticImageResource.Details;
                return StaticImageResource.MiviNorIcon;
            }
        }

        public string OrderNumberHeader { get; set; }

        public string CatalogNumberHeader { get; set; }

        public string GradeHeader { get; set; }

        public string DescriptionHeader { get; set; }

        /// <summary>
        /// Rebuilt on every read, so BrandToDescription, DisplayDialog and ParseOtherBrandText each
        /// get a fresh list; Other is offered only when the configured private label is an MC app.
        /// </summary>
        public List<Brand> Brands
        {
            get
            {
                var brands = ClientBranding.Instance.Brands
                    .Where(b => b.PublisherType == PublisherType.MC)
                    .Select(b => b.Brand).ToList();
                if (_context.Get<IApplicationConfiguration>().AppIdentity.PrivateLabel.IsMcApp())
                {
                    brands.Add(Brand.Other);
                }

                return brands;
            }
        }

        public Dictionary<Brand, string> BrandToDescription
        {
            get { return Managers.BrandHelper.GetBrandToDescription(Brands); }
        }

        public Brand SelectedBrand
        {
            get { return _selectedBrand; }
            set
            {
                // The follow-up runs only when SetProperty reports a change, so setting the same
                // brand again does not refresh headers or clear flags.
                if (SetProperty(ref _selectedBrand, value, () => SelectedBrand))
                {
                    RefreshHeaders();
                    RaisePropertyChanged(() => IsOtherBrandSelected);

                    // Clears stale free text when the user leaves Other, so an old brand name
                    // cannot reach the new item.
                    if (!IsOtherBrandSelected)
                    {
                        OtherBrandText = string.Empty;
                    }

                    // Any change to a field that identifies the item clears the duplicate flag, so
                    // CanOk can enable OK again. CatalogNumber and QuantityToCreate do not clear
                    // it.
                    IsExisting = false;
                }
            }
        }

        public bool IsOtherBrandSelected
        {
            get
            {
                return SelectedBrand == Brand.Other;
            }
        }

        public string OtherBrandText
        {
            get { return _otherBrandText; }
            set
            {
                if (SetProperty(ref _otherBrandText, value, () => OtherBrandText))
                {
                    IsExisting = false;
                }
            }
        }

        public List<IInventoryInfo> Inventories
        {
            get { return _inventories; }
            private set
            {
                SetProperty(ref _inventories, value, () => Inventories);
            }
        }

        private Func<IInventoryItemInfo, InventoryNodeViewModel> FindExistItemFunc { get; }

        public IInventoryInfo SelectedInventory
        {
            get { return _selectedInventory; }
            set
            {
                if (SetProperty(ref _selectedInventory, value, () => SelectedInventory))
                {
                    IsExisting = false;
                }
            }
        }

        public string OrderNumber
        {
            get { return _orderNumber; }
            set
            {
                if (SetProperty(ref _orderNumber, value, () => OrderNumber))
                {
                    IsExisting = false;
                }
            }
        }

        public string CatalogNumber
        {
            get { return _catalogNumber; }
            set
            {
                SetProperty(ref _catalogNumber, value, () => CatalogNumber);
            }
        }

        public string CustomerPartNumber
        {
            get { return _customerPartNumber; }
            set
            {
                if (SetProperty(ref _customerPartNumber, value, () => CustomerPartNumber))
                {
                    IsExisting = false;
                }
            }
        }

        public int? QuantityToCreate
        {
            get { return _quantityToCreate; }
            set
            {
                SetProperty(ref _quantityToCreate, value, () => QuantityToCreate);
            }
        }

        public string Grade { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Set only in details mode; CanOk compares the edited fields against it, and
        /// RefreshHeaders takes its brand.
        /// </summary>
        private IInventoryItemInfo UncatalogedInventoryItemInfo { get; set; }

        #endregion

        public string WarningErrorMessage
        {
            get { return _warningErrorMessage; }
            set { SetProperty(ref _warningErrorMessage, value, () => WarningErrorMessage); }
        }

        /// <summary>
        /// Set by IsItemExist when OK finds a matching item, and it keeps OK disabled until an
        /// identifying field changes.
        /// </summary>
        public bool IsExisting
        {
            get
            {
                return _isExisting;
            }
            set
            {
                SetProperty(ref _isExisting, value, () => IsExisting);
            }
        }

        /// <summary>
        /// Read after the dialog closes; every add-mode DisplayDialog resets it to null.
        /// </summary>
        public IAddInventoryItemResult AddItemResult { get; private set; }

        public bool UpdateUncatalogedItemResult { get; private set; }

        public SimpleCommand IncreaseQuantityCommand
        {
            get
            {
                // Commands are created lazily once, so bindings always receive the same instance.
                return _increaseQuantityCommand ?? (_increaseQuantityCommand = new SimpleCommand(IncreaseQuantityByOne, CanIncreaseQuantity));
            }
        }

        public SimpleCommand DecreaseQuantityCommand
        {
            get
            {
                return _decreaseQuantityCommand ?? (_decreaseQuantityCommand = new SimpleCommand(DecreaseQuantityByOne, CanDecreaseQuantity));
            }
        }

        public ICommand OkCommand
        {
            get { return _okCommand ?? (_okCommand = new SimpleCommand(OnOk, CanOk)); }
        }

        public ICommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new SimpleCommand(OnCancel, CanCancel)); }
        }

        /// <summary>
        /// In details mode the editable fields are copied from the given item. In add mode the
        /// previous result is cleared and the quantity starts at 1.
        /// </summary>
        public void DisplayDialog(bool isDetailsMode, IInventoryItemInfo uncatalogedInventoryItemInfo = null)
        {
            IsDetailsMode = isDetailsMode;
            if (IsDetailsMode)
            {
                UncatalogedInventoryItemInfo = uncatalogedInventoryItemInfo;
                if (uncatalogedInventoryItemInfo != null)
                {
                    Grade = uncatalogedInventoryItemInfo.Grade;
                    Description = uncatalogedInventoryItemInfo.Description;
                    CatalogNumber = uncatalogedInventoryItemInfo.CatalogNumber;
                }
            }
            else
            {
                AddItemResult = null;
                QuantityToCreate = 1;
                // When exactly one brand is available it is preselected, and its setter already
                // refreshes the headers before the refresh below.
                if (Brands.CountOpt() == 1)
                {
                    SelectedBrand = Brands.First();
                }
            }

            RefreshHeaders();

            var popupService = _context.Get<IWindowPopupService>();
            popupService.ShowDialog(this);
        }

        /// <summary>
        /// Clears any earlier message so that only the result of this attempt is shown.
        /// </summary>
        public void OnOk(object obj)
        {
            WarningErrorMessage = string.Empty;
            if (IsDetailsMode)
            {
                UpdateUncatalogedInventoryItemAsync();
            }
            else
            {
                // Turns free text that names a listed brand into that brand before the item is
                // built.
                ValidateOtherBrandAndResetSelectedBrand();
                AddItemAsync();
            }
        }

        private void AddItemAsync()
        {
            // CanOk guarantees that OrderNumber is non-blank and, when Other is chosen,
            // OtherBrandText too, so both are trimmed directly; the customer part number is
            // optional and may stay null.
            IInventoryItemInfo newItemInfo = new InventoryItemInfo
            {
                Brand = SelectedBrand,
                OtherBrandDescription = IsOtherBrandSelected ? OtherBrandText.Trim() : string.Empty,
                OrderNumber = OrderNumber.Trim(),
                ItemNumber = CustomerPartNumber?.Trim(),
                InventoryName = SelectedInventory.InventoryName,
                UserInventoryId = SelectedInventory.UserInventoryId,
                InventorySystemType = SelectedInventory.InventorySystemInfo.Type,
                Quantity = QuantityToCreate,
            };

            // A match sets IsExisting, which disables OK, and no add request is sent.
            if (IsItemExist(newItemInfo))
                return;

            _cancellationTokenSource = new CancellationTokenSource();
            // The first delegate performs the add and stores the result, the second handles it,
            // and the last sets the message for InventoryOperationResult.None.
            ExecuteAsync(_cancellationTokenSource.Token, () =>
            {
                AddItemResult = _activity.InventorySystemActions.AddInventoryItem(newItemInfo);
                return AddItemResult;
            },
            (token, result) =>
            {
                // Any result other than Failed counts as success, and the result stays available
                // in AddItemResult.
                if (result.OperationResult != InventoryOperationResult.Failed)
                {
                    CloseWindow();
                }
                else
                {
                    WarningErrorMessage = DataHelper.GetInventoryOperationResultMessage(result.OperationResult);
                }
            },
            Resource.AddingInventoryItem,
            () => WarningErrorMessage = DataHelper.GetInventoryOperationResultMessage(InventoryOperationResult.None));
        }

        private void UpdateUncatalogedInventoryItemAsync()
        {
            _cancellationTokenSource = new CancellationTokenSource();
            ExecuteAsync(_cancellationTokenSource.Token, () =>
            {
                // Sends the trimmed edited values together with the original item.
                UpdateUncatalogedItemResult = _activity.InventorySystemActions.UpdateUncatalogedInventoryItem(UncatalogedInventoryItemInfo,
                    Description?.Trim(), CatalogNumber?.Trim(), Grade?.Trim());
                return UpdateUncatalogedItemResult;
            },
            (token, result) =>
            {
                if (result)
                {
                    CloseWindow();
                }
                else
                {
                    WarningErrorMessage = Resource.FailedToUpdateInventoryItem;
                }
            },
            Resource.UpdatingItem,
            () => WarningErrorMessage = Resource.FailedToUpdateInventoryItem);
        }

        /// <summary>
        /// While work is running, neither OK nor Cancel can be used.
        /// </summary>
        public bool CanOk(object obj)
        {
            if (IsBusy)
                return false;

            // In details mode OK is enabled only when a trimmed field differs ordinally from the
            // stored item; for example, Grade "A1 " against a stored "A1" counts as unchanged.
            if (IsDetailsMode)
                return string.CompareOrdinal(Grade?.Trim(), UncatalogedInventoryItemInfo.Grade) != 0
                    || string.CompareOrdinal(Description?.Trim(), UncatalogedInventoryItemInfo.Description) != 0
                    || string.CompareOrdinal(CatalogNumber?.Trim(), UncatalogedInventoryItemInfo.CatalogNumber) != 0;

            // For example, with Other selected and the text "  " OK stays disabled, as it does
            // with Brand.Unknown, an empty order number, no inventory or a known duplicate.
            return ((!IsOtherBrandSelected && SelectedBrand != Brand.Unknown) || (IsOtherBrandSelected && !OtherBrandText.IsNullOrEmptyOrWhiteSpace()))
                && !OrderNumber.IsNullOrEmptyOrWhiteSpace() && SelectedInventory != null && !IsExisting;
        }

        private bool IsItemExist(IInventoryItemInfo itemInfo)
        {
            // Stores the lookup outcome in IsExisting and returns it in one step, so the flag
            // shown to the UI matches the decision.
            return IsExisting = FindExistItemFunc?.Invoke(itemInfo) != null;
        }

        private bool CanCancel(object obj)
        {
            return !IsBusy;
        }
        public void OnCancel(object param)
        {
            CloseWindow();
        }

        private void IncreaseQuantityByOne(object obj)
        {
            // Null becomes 1, otherwise the quantity goes up by one.
            QuantityToCreate = (QuantityToCreate ?? 0) + 1;
        }

        private bool CanIncreaseQuantity(object obj)
        {
            // Stops at int.MaxValue so the next increment cannot overflow.
            return QuantityToCreate == null || QuantityToCreate < int.MaxValue;
        }

        private void DecreaseQuantityByOne(object obj)
        {
            if (QuantityToCreate != null)
            {
                // Lowering a null quantity does nothing, because the decrease command is also
                // disabled for null.
                QuantityToCreate -= 1;
            }
        }

        private bool CanDecreaseQuantity(object obj)
        {
            // The lifted comparison is false for null, and the quantity stops at 0: from 1 one
            // step gives 0, after which the command is disabled.
            return QuantityToCreate > 0;
        }

        /// <summary>
        /// Matches the trimmed text case-insensitively against each brand's enum name and display
        /// name and returns the first match, or the default Brand value when none matches.
        /// </summary>
        private Brand ParseOtherBrandText()
        {
            var otherBrandText = OtherBrandText?.Trim();
            return Brands.ToDictionary(b => b, b => new List<string> { b.ToString(), BrandHelper.ToDisplayName(b) })
                .Where(pair => pair.Value.Any(s => string.Equals(s, otherBrandText, StringComparison.OrdinalIgnoreCase)))
                .Select(pair => pair.Key).FirstOrDefault();
        }

        /// <summary>
        /// The SelectedBrand setter clears OtherBrandText itself whenever the new brand is not
        /// Other.
        /// </summary>
        public void ValidateOtherBrand()
        {
            var convertedBrand = ParseOtherBrandText();

            if (convertedBrand != Brand.Other && convertedBrand != Brand.Unknown)
            {
                SelectedBrand = convertedBrand;
            }
        }

        private void ValidateOtherBrandAndResetSelectedBrand()
        {
            var convertedBrand = ParseOtherBrandText();
            // A match that is Other or Unknown leaves the selection as it is, so the free text is
            // kept.
            if (convertedBrand != Brand.Other && convertedBrand != Brand.Unknown)
            {
                // Looks the parsed brand up again in the current list, and the switch below
                // ignores Other and Unknown.
                var selectedBrand = Brands.FirstOrDefault(b => b == convertedBrand);
                switch (selectedBrand)
                {
                    case Brand.Unknown:
                    case Brand.Other:
                        return;
                    default:
                        SelectedBrand = selectedBrand;
                        // Clears the free text explicitly once the brand is known.
                        OtherBrandText = string.Empty;
                        return;
                }
            }
        }

        private void CloseWindow()
        {
            // The busy flag is cleared before closing, so a reopened dialog does not start out
            // busy.
            IsBusy = false;
            var popupService = _context.Get<IWindowPopupService>();
            popupService.CloseDialog(this);
        }

        /// <summary>
        /// Details mode takes its headers from the edited item's brand, add mode from the selected
        /// brand. Branding is asked for the names of three attributes.
        /// </summary>
        private void RefreshHeaders()
        {
            var brands = IsDetailsMode ? new List<Brand> { UncatalogedInventoryItemInfo.Brand } : new List<Brand> { SelectedBrand };
            var attributes = new List<string> { nameof(IInventoryItemInfo.CatalogNumber), nameof(IInventoryItemInfo.OrderNumber), nameof(IInventoryItemInfo.Description) };
            var headers = ClientBranding.Instance.GetHeaderForBrands(brands, attributes);
            var orderNumberHeader = headers?.GetValueOrDefault(nameof(IInventoryItemInfo.OrderNumber));
            var catalogNumberHeader = headers?.GetValueOrDefault(nameof(IInventoryItemInfo.CatalogNumber));

            // The generic caption and the brand caption are joined with ToCsv and "/", after
            // blanks are dropped and Distinct removes a brand caption equal to the generic one,
            // which leaves a single caption.
            OrderNumberHeader = new List<string> { Resource.PartNumber, orderNumberHeader }.Where(h => !h.IsNullOrEmptyOrWhiteSpace()).Distinct().ToCsv("/");
            CatalogNumberHeader = new List<string> { Resource.Designation, catalogNumberHeader }.Where(h => !h.IsNullOrEmptyOrWhiteSpace()).Distinct().ToCsv("/");
            GradeHeader = Resource.GradeOrCoating;
            // Falls back to the generic description caption when branding returns no headers or no
            // Description entry.
            DescriptionHeader = headers?.GetValueOrDefault(nameof(IInventoryItemInfo.Description)) ?? Resource.Description;

            // The header properties are plain auto-properties, so bindings learn of the new values
            // only through these calls.
            RaisePropertyChanged(() => OrderNumberHeader);
            RaisePropertyChanged(() => CatalogNumberHeader);
            RaisePropertyChanged(() => GradeHeader);
            RaisePropertyChanged(() => DescriptionHeader);
        }
    }
}
