using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition.Hosting;
using System.Dynamic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Material;
using MiviNor.Client.Infrastructure.Menu;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models.Artwork;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.View_Models.Generic;
using MiviNor.Client.Infrastructure.View_Models.Inventory;
using MiviNor.Client.Infrastructure.View_Models.Order;
using MiviNor.Client.Infrastructure.View_Models.Workbench;
using MiviNor.Client.Serializable.Api;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.ReportMcud;
using MiviNor.Enumerations.Shop;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.ApplicationData;
using KeyValueModel = MiviNor.Client.Infrastructure.Data.KeyValueModel;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    /// <summary>
    /// Product page of a catalogue leaf node: the products of the node as rows (composite products
    /// as a parent row with their parts), its description, application and brand icons, and the
    /// commands on the selected rows. Initialize sets the node; UpdateData loads the rows.
    /// </summary>
    public class ToolItemArtworkPageViewModel : ActivityViewModel, ISupportsDataUpdate, IRequiresSidePanel, IExceptionReportingModel
    {
        private static readonly PropId[] ModelFileProperties = { PropId.ToolAttachement2D, PropId.ToolAttachement3DDetailed, PropId.ToolAttachement3DLight };

        private readonly IApplicationContext _context;
        private readonly IActivity _activity;
        private readonly IWorkpieceMaterialService _materialService;
        private readonly ObjectFileDownloadViewModel _fileDownloadViewModel;
        private ICopyToolsToInventoryViewModel _copyToolsToInventoryViewModel;
        private IAddItemToOrderViewModel _addItemToOrderViewModel;
        private ObservableCollection<SidePanelTabViewModel> _tabsCollection;
        private SidePanelDocumentsTabViewModel _documentsTab;

        private List<ToolItemViewModel> _artworkToolItems;
        private dynamic _selectedItem;
        private ToolItemViewModel _itemToBeSelected;
        private object _tileLogoRight;
        private List<MenuItemViewModel> _menuItems;

        private SimpleCommand _addItemToCartCommand;
        private SimpleCommand _addItemToCommand;
        private SimpleCommand _addToConfiguratorCommand;
        private SimpleCommand _checkAvailabilityCommand;
        private SimpleCommand _configureCustomToolCommand;
        private SimpleCommand _sendCopyToCommand;

        public ToolItemArtworkPageViewModel(IApplicationContext context, IActivity activity, IWorkpieceMaterialService materialService)
            : base(context)
        {
            _context = context;
            _activity = activity;
            _materialService = materialService;
            _fileDownloadViewModel = new ObjectFileDownloadViewModel(context, activity);
            DataTransfer = new ArtworkDataTransfer(this);
            SelectedItems = new ObservableCollection<ToolItemViewModel>();
        }

        #region Properties

        /// <summary>The leaf node shown.</summary>
        public ITreeItemsLeafSourceInfo Descriptions { get; private set; }

        public string Name => Descriptions?.Name;

        public string SecondaryName => Descriptions?.SecondaryName;

        public List<string> InformationBullets { get; private set; }

        public List<ToolItemViewModel> ArtworkToolItems => _artworkToolItems;

        /// <summary>Application icons: description to image, one entry per application.</summary>
        public List<KeyValuePair<string, BrandedImageId>> ApplicationRows { get; private set; }

        public List<KeyValuePair<string, BrandedImageId>> ProductBrandRows { get; private set; } = new List<KeyValuePair<string, BrandedImageId>>();

        public ArtworkDataTransfer DataTransfer { get; }

        /// <summary>Column headers of the properties, as the catalogue names them.</summary>
        public IDictionary<PropId, string> PropertyNames { get; private set; }

        public IDictionary<PropId, string> PropertyToolTips { get; private set; }

        public IDictionary<PropId, ITypedPropertyExt> PropertiesInfo { get; private set; }

        /// <summary>The product the page was opened on (the details popup); null otherwise.</summary>
        public long? __targetChildId { get; private set; }

        /// <summary>Product picked in the search; its row starts selected.</summary>
        public long? SelectedSearchResultId { get; private set; }

        /// <summary>False for the details popup, which can not add to the assembly being built.</summary>
        public bool IsForModuleView { get; private set; }

        public bool IsDetailsView => !IsForModuleView;

        /// <summary>Units the properties are loaded in; takes effect on the next UpdateData.</summary>
        public Units Unit { get; set; }

        public Exception ExecuteAsyncException { get; set; }

        public ClientBrandingItem ClientBrandingInfo =>
            ClientBranding.Instance.Brands.FirstOrDefault(b => Descriptions != null && b.Brand == Descriptions.Brand) ?? ClientBranding.Instance.SelectedBrand;

        /// <summary>Logo of the brand of the selected product, or of the node; set by UpdateImagesAsyncPublic.</summary>
        public object TileLogoRight
        {
            get => _tileLogoRight;
            private set => SetProperty(ref _tileLogoRight, value, () => TileLogoRight);
        }

        /// <summary>Checked rows.</summary>
        public ObservableCollection<ToolItemViewModel> SelectedItems { get; }

        /// <summary>The highlighted grid row: a row dictionary whose "Model" is its ToolItemViewModel.</summary>
        public dynamic SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                RaisePropertyChanged(() => SelectedItem);
                RaisePropertyChanged(() => SelectedToolItem);
                RaisePropertyChanged(() => CanDownloadModel);
                _documentsTab?.ShowDocsByObjectIds(SelectedProducts.Select(x => x.ToolItem.Item.ID));
            }
        }

        /// <summary>Row to select in the grid, e.g. after the product was picked elsewhere.</summary>
        public ToolItemViewModel ItemToBeSelected
        {
            get => _itemToBeSelected;
            set => SetProperty(ref _itemToBeSelected, value, () => ItemToBeSelected);
        }

        public ToolItemViewModel SelectedToolItem
        {
            get
            {
                IDictionary<string, object> row = _selectedItem;
                return row != null && row.TryGetValue("Model", out var model) ? model as ToolItemViewModel : null;
            }
        }

        public bool CanDownloadModel => SelectedToolItem?.ToolItem != null;

        public List<MenuItemViewModel> MenuItems => _menuItems;

        public string AddItemToText => Resource.AddToToolAssembly;

        public bool IsAddToConfiguratorVisible => IsForModuleView;

        public bool IsAddItemToVisible => ClientBrandingInfo.CanUseInventorySystem && CopyToolsToInventoryViewModel.MenuItems.Any();

        public bool IsAddToCartAllowed => Descriptions != null && ClientBranding.CanAccessECommerce(Descriptions.Brand);

        public bool IsCheckAvailabilityVisible => ClientBrandingInfo.CanCheckAvailability;

        public bool IsConfigureCustomToolVisible => ClientBrandingInfo.CanAccessCustomTool && AllRows.Any(r => GetCustomToolType(r) != UserCustomToolType.Unknown);

        public bool IsSendCopyToVisible => GetApplicationConfiguration().EnableSendCopyTo;

        public bool CanShowSidePanel => !IsDetailsView && Descriptions != null && Descriptions.CanEditFilters;

        public ObservableCollection<SidePanelTabViewModel> TabsCollection
        {
            get
            {
                if (_tabsCollection == null)
                {
                    var filterTab = _activity.SearchActions.GetFilterSelectionViewModel();
                    filterTab.IsSelected = true;
                    _tabsCollection = new ObservableCollection<SidePanelTabViewModel> { filterTab };
                    if (_documentsTab != null)
                    {
                        _tabsCollection.Add(_documentsTab);
                    }
                }
                return _tabsCollection;
            }
        }

        public bool SupportsOwnBusyIndicator => false;

        /// <summary>Call-out artwork of the node.</summary>
        public ToolImagePagerViewModel CalloutPagerViewModel { get; } = new ToolImagePagerViewModel();

        /// <summary>Tool artwork of the node: its tool images, then its ISO ones.</summary>
        public ToolImagePagerViewModel ToolPagerViewModel { get; } = new ToolImagePagerViewModel();

        /// <summary>True when a column is held in another unit system than Unit, so its values are calculated.</summary>
        public bool HasConvertedValues => PropertiesInfo != null && PropertiesInfo.Values.Any(p => p?.TypedProperty != null && !p.TypedProperty.Units.IsCompatibleUnitsSystem(Unit));

        /// <summary>
        /// Link of the node, from the first information bullet that marks one with
        /// Constants.BeginHyperLink and Constants.EndHyperLink; null when none does. That bullet
        /// is shown as HyperLinkStart, HyperLinkText and HyperLinkEnd instead of in InformationBullets.
        /// </summary>
        public string HyperLink { get; private set; }

        public string HyperLinkStart { get; private set; }

        public string HyperLinkText { get; private set; }

        public string HyperLinkEnd { get; private set; }

        #endregion

        #region Commands

        /// <summary>Fills MenuItems with the orders the selected products can be added to.</summary>
        public SimpleCommand AddItemToCartCommand => _addItemToCartCommand ?? (_addItemToCartCommand = new SimpleCommand(p =>
        {
            var catalogFolder = new CatalogToolItemViewModel(ItemOriginType.Search) { Brand = Descriptions.Brand };
            foreach (var product in SelectedProducts)
            {
                catalogFolder.Items.Add(new CatalogToolItemViewModel(product.ToolItem.Item.ID, ItemOriginType.Search) { Brand = BrandOf(product), OrderNumber = product.OrderNumber });
            }

            AddItemToOrderViewModel.ItemOriginType = ItemOriginType.Search;
            AddItemToOrderViewModel.ItemsToAdd = new List<AssemblyNodeViewModel> { catalogFolder };
            _menuItems = AddItemToOrderViewModel.MenuItems;
            RaisePropertyChanged(() => MenuItems);
        }, p => IsAddToCartAllowed && SelectedProducts.Any()));

        /// <summary>
        /// Fills MenuItems with the inventories the selected products can be added to. A catalogue row carries no
        /// product info of its own, so it goes as its catalogue item.
        /// </summary>
        public SimpleCommand AddItemToCommand => _addItemToCommand ?? (_addItemToCommand = new SimpleCommand(p =>
        {
            var inventoryViewModel = (CopyToolsToInventoryViewModel)CopyToolsToInventoryViewModel;
            inventoryViewModel.ToolProductsToCopy = SelectedProducts.Select(x => x.Info?.ProductInfo ?? new MiviNor.DataContracts.ToolProductInfo { ObjectId = x.ToolItem.Item.ID, Brand = BrandOf(x) }).ToList();
            _menuItems = inventoryViewModel.MenuItems;
            RaisePropertyChanged(() => MenuItems);
        }, p => SelectedProducts.Any()));

        /// <summary>Adds the selected product to the assembly being built.</summary>
        public SimpleCommand AddToConfiguratorCommand => _addToConfiguratorCommand ?? (_addToConfiguratorCommand = new SimpleCommand(p =>
        {
            var info = SelectedProducts.FirstOrDefault()?.Info;
            var assembly = GetCurrentAssembly();
            if (info != null && assembly != null)
            {
                // A temporary assembly is the client's own: the first product starts an assembly in a job of the user's
                // (a new job for a temporary one), on the page the temporary assembly was at, as CreateToolAssemblyTask does;
                // that page is only put in the history, not shown again: the product page's presenter would restart the
                // history from its node once the assembly page below is on top of it.
                if (assembly is ITempToolAssembly)
                {
                    var job = IsCurrentJobTempOrNullOrInactive() ? (GetUser().CurrentJob = GetUser().AddJob(new MiviNor.Data.JobInfo(), true)) : GetCurrentJob();
                    var page = assembly.CurrentToolsSourceInfo;
                    assembly = job.CurrentToolAssembly = job.AddToolAssembly(new MiviNor.Data.ToolAssemblyInfoExtended(), true);
                    assembly.CurrentNavigationHistory.ReplaceCurrentPages(new List<IHistoryPage> { page });
                }
                assembly.AddToolItem(info, true, true);
                // The assembly page shows the assembly with the product in it.
                assembly.CurrentNavigationHistory.AddHistoryPage(assembly);
            }
        }, p => IsForModuleView && GetCurrentAssembly() != null && SelectedProducts.Count() == 1 && SelectedProducts.First().Info != null));

        public SimpleCommand CheckAvailabilityCommand => _checkAvailabilityCommand ?? (_checkAvailabilityCommand = new SimpleCommand(p =>
        {
            var orderNumbers = new Dictionary<Brand, Dictionary<long, string>>();
            foreach (var product in SelectedProducts.Where(x => !string.IsNullOrEmpty(x.OrderNumber)))
            {
                var brand = BrandOf(product);
                if (!orderNumbers.TryGetValue(brand, out var byObjectId))
                {
                    orderNumbers[brand] = byObjectId = new Dictionary<long, string>();
                }
                byObjectId[product.ToolItem.Item.ID] = product.OrderNumber;
            }

            new ShowGlobalAvailabilityViewModel(orderNumbers, SelectedProducts.Select(x => x.Info?.ProductInfo).Where(x => x != null).ToList(), Name).OnShowAvailability(this);
        }, p => IsCheckAvailabilityVisible && SelectedProducts.Any(x => !string.IsNullOrEmpty(x.OrderNumber))));

        /// <summary>Starts the custom tool configuration based on the selected product.</summary>
        public SimpleCommand ConfigureCustomToolCommand => _configureCustomToolCommand ?? (_configureCustomToolCommand = new SimpleCommand(p =>
        {
            var product = SelectedProducts.FirstOrDefault(x => GetCustomToolType(x) != UserCustomToolType.Unknown);
            if (product != null)
            {
                new ConfigureCustomToolViewModel(GetCustomToolType(product), UserCustomToolConfigMode.Inventory, product.ToolItem.Item.ID, product.OrderNumber, Descriptions, BrandOf(product))
                    .ConfigureCustomToolCommand.Execute(null);
            }
        }, p => SelectedProducts.Any(x => GetCustomToolType(x) != UserCustomToolType.Unknown)));

        public SimpleCommand SendCopyToCommand => _sendCopyToCommand ?? (_sendCopyToCommand = new SimpleCommand(p =>
        {
            var view = ApplicationObjectsProvider.Instance.Get<CompositionContainer>().GetExportedValue<ISendEntityView>();
            new SendEntityViewModel(_context, view, SendProducts, SelectedProducts.Select(x => x.Info).Where(x => x != null).ToList(), Resource.SendCopyTo, false, true).ShowWindow();
        }, p => SelectedProducts.Any(x => x.Info != null)));

        #endregion

        #region Public methods

        /// <summary>
        /// Sets the node shown. toolItemModelId is the product a details popup is opened on;
        /// isForModuleView is false for that popup.
        /// </summary>
        public void Initialize(ITreeItemsLeafSourceInfo treeItemsLeafSourceInfo, long? toolItemModelId, long? selectedSearchResultId, bool isForModuleView = true)
        {
            Descriptions = treeItemsLeafSourceInfo;
            __targetChildId = toolItemModelId;
            SelectedSearchResultId = selectedSearchResultId ?? toolItemModelId;
            IsForModuleView = isForModuleView;
            Unit = GetUser().Preferences.BaseUnit;
        }

        /// <summary>
        /// Loads the products of the node with their properties in Unit. A failure is kept in
        /// ExecuteAsyncException and reported through messageViewModel.
        /// </summary>
        public bool UpdateData(out object messageViewModel, CancellationTokenSource cancellationTokenSource = null)
        {
            messageViewModel = null;
            ExecuteAsyncException = null;
            try
            {
                _activity.ApplicationActions.CanSwitchBrand = false;
                LoadRows();
                UpdateBrandSwitch();
            }
            catch (Exception ex)
            {
                ExceptionsCollector.Add(ex);
                ExecuteAsyncException = ex;
                messageViewModel = new ExceptionMessageViewModel();
            }

            RaisePropertyChanged(() => ArtworkToolItems);
            RaisePropertyChanged(() => HasConvertedValues);
            UpdateImagesAsyncPublic();
            return messageViewModel == null;
        }

        /// <summary>
        /// Selects the row of the product; false when the page has no such product.
        /// </summary>
        public bool SelectProductInArtworkView(long productObjectId)
        {
            var row = AllRows.FirstOrDefault(r => r.ToolItem != null && r.ToolItem.Item.ID == productObjectId);
            if (row == null)
            {
                return false;
            }

            ItemToBeSelected = row;
            return true;
        }

        /// <summary>
        /// Updates the logo after the selection changed: the logo of the selected product's brand,
        /// or of the node's brand.
        /// </summary>
        public Task UpdateImagesAsyncPublic()
        {
            var product = SelectedProducts.FirstOrDefault();
            var brand = product != null ? BrandOf(product) : Descriptions?.Brand ?? ClientBranding.Instance.DefaultBrand;
            return Task.Run(() => TileLogoRight = ClientBranding.Instance.GetBrandingResources(brand)?.TileLogoRight);
        }

        public void DownloadItemFile(FileMenuItem fileMenuItem)
        {
            var product = SelectedToolItem;
            if (product?.ToolItem == null)
            {
                return;
            }

            _fileDownloadViewModel.DownloadItemFile(product.Name, fileMenuItem, DocumentRequester.ClientAppGeneral, BrandOf(product), product.ToolItem.Item.ID);
        }

        /// <summary>
        /// Downloads the model file of a grid cell. propertyName names a model file column; its
        /// value is "fileId,extension,...". False when the cell holds no model file.
        /// </summary>
        public bool DownloadItemFile(ExpandoObject row, string propertyName)
        {
            IDictionary<string, object> values = row;
            if (values == null || !ModelFileProperties.Any(p => p.ToString() == propertyName) ||
                !values.TryGetValue(propertyName, out var value) || !(values.TryGetValue("Model", out var model) && model is ToolItemViewModel product))
            {
                return false;
            }

            var parts = value?.ToString().Split(',');
            if (parts == null || parts.Length < 2 || !int.TryParse(parts[0], out var fileId))
            {
                return false;
            }

            var fileType = System.Enum.TryParse(parts[1].Trim(), true, out FileType type) ? type : FileType.Step;
            return _fileDownloadViewModel.DownloadItemFile(product.Name, fileId, DocumentRequester.ClientAppGeneral, BrandOf(product), fileType);
        }

        /// <summary>Copies the grid's rows from source into target.</summary>
        public void Transfer(IList source, IList target)
        {
            target.Clear();
            foreach (object o in source)
            {
                target.Add(o);
            }
        }

        public void RefreshPanelData()
        {
            if (_tabsCollection != null && _tabsCollection.AnyOpt())
            {
                _tabsCollection[0].RefreshData();
            }
        }

        #endregion

        #region Private methods

        private ICopyToolsToInventoryViewModel CopyToolsToInventoryViewModel =>
            _copyToolsToInventoryViewModel ?? (_copyToolsToInventoryViewModel = new CopyToolsToInventoryViewModel(_context));

        private IAddItemToOrderViewModel AddItemToOrderViewModel =>
            _addItemToOrderViewModel ?? (_addItemToOrderViewModel = new AddItemToOrderViewModel(_context, new OrderManagementHelper(_context, null)));

        /// <summary>Every row, parts of composite products included.</summary>
        private IEnumerable<ToolItemViewModel> AllRows => (_artworkToolItems ?? new List<ToolItemViewModel>()).SelectMany(r => new[] { r }.Concat(r.Items));

        /// <summary>
        /// The products the commands work on: the checked rows, else the highlighted row; a
        /// composite row stands for its parts.
        /// </summary>
        private IEnumerable<ToolItemViewModel> SelectedProducts
        {
            get
            {
                IEnumerable<ToolItemViewModel> rows = SelectedItems.Any() ? SelectedItems.ToList() : new[] { SelectedToolItem }.Where(x => x != null);
                return rows.SelectMany(r => r.ToolItem != null ? new[] { r } : r.Items.ToArray()).Distinct();
            }
        }

        private Brand BrandOf(ToolItemViewModel row)
        {
            return row.Info?.Brand ?? Descriptions.Brand;
        }

        private static UserCustomToolType GetCustomToolType(ToolItemViewModel row)
        {
            var properties = (row.ParentGroup ?? row).ModelProperties;
            return properties != null && properties.TryGetValue(PropId.CustomToolFactoryToolTypeID, out var value)
                ? value.ToEnum<UserCustomToolType>()
                : UserCustomToolType.Unknown;
        }

        private void UpdateBrandSwitch()
        {
            _activity.ApplicationActions.CanSwitchBrand = !(GetCurrentAssembly()?.IsInRelatedItemSelectionMode ?? false);
        }

        private void LoadRows()
        {
            var leaf = Descriptions;
            var provider = GetProvider<IToolsTreeDataProvider>(leaf.Brand);
            var result = (INodeCallOutChildrenProperties)provider.GetToolItemProperties(Unit, leaf.Brand, leaf, leaf.FilterList, Unit, GetCurrentAssembly()?.Info.Id);
            var infos = (leaf.ToolItemsList ?? Enumerable.Empty<IToolItemInfoExtended>()).GroupBy(x => x.ObjectId).ToDictionary(g => g.Key, g => g.First());
            var makeToOrder = result.ProductsToFlag != null && result.ProductsToFlag.TryGetValue(ProductFlag.MakeToOrder, out var flagged) ? flagged : new List<long>();
            var libraryIds = result.ProductsInInventory ?? new List<long>();

            var products = result.PropertiesValues.Select(p =>
            {
                // The leaf holds placeholders (id -1) until its items are loaded; a product without an entry there gets one of its own.
                if (!infos.TryGetValue(p.Key.ID, out var info))
                    info = new MiviNor.Data.ToolItemInfo(p.Key.ID, leaf.NodeId, leaf.ToolItemSide, brand: leaf.Brand);
                var row = new ToolItemViewModel(p.Key.ID, p.Value, result.PublisherPropertyMapping, info, leaf)
                {
                    MakeToOrder = makeToOrder.Contains(p.Key.ID),
                    ToolLibraryType = libraryIds.Contains(p.Key.ID) ? result.TargetLibraryType : ToolLibraryType.Unknown
                };
                SetMaterials(row, info?.Brand ?? leaf.Brand);
                return row;
            }).ToList();

            // Products sharing a product key (else a view id) are the parts of one composite
            // product; a product without either key is a row of its own.
            var rows = new List<ToolItemViewModel>();
            foreach (var group in products.GroupBy(ModelKeyOf))
            {
                if (group.Key == null || group.Count() == 1)
                {
                    rows.AddRange(group);
                    continue;
                }

                var parent = new ToolItemViewModel(group.First().ModelProperties, result.PublisherPropertyMapping, leaf) { IsSelectable = false };
                foreach (var part in group)
                {
                    part.ParentGroup = parent;
                    parent.Items.Add(part);
                }
                parent.IsBestFit = parent.Items.Any(x => x.IsBestFit);
                rows.Add(parent);
            }

            _artworkToolItems = rows;
            PropertyNames = result.PropertyNames;
            PropertyToolTips = result.PropertyToolTips;
            PropertiesInfo = result.PropertiesExt;
            InformationBullets = result.InformationBullets?.ToList() ?? provider.GetDescription(leaf)?.ToList() ?? new List<string>();
            SetHyperLink();
            CalloutPagerViewModel.SetImages(ToolImages(leaf, (NodeImageType.ArtCallout, ImageType.ArtCallout)));
            ToolPagerViewModel.SetImages(ToolImages(leaf, (NodeImageType.ArtTool, ImageType.ArtTool), (NodeImageType.ArtISO, ImageType.ArtISO)));
            ApplicationRows = ToImageRows(result.ApplicationPropertiesValues, leaf.Brand);
            ProductBrandRows = ToImageRows(result.ProductBrandValues, leaf.Brand);
            if (result.AdditionalDocuments.AnyOpt() && _documentsTab == null)
            {
                _documentsTab = new SidePanelDocumentsTabViewModel(_context, result.AdditionalDocuments.ToList());
                _tabsCollection?.Add(_documentsTab);
            }
        }

        private void SetHyperLink()
        {
            HyperLink = HyperLinkStart = HyperLinkText = HyperLinkEnd = null;
            foreach (var bullet in InformationBullets)
            {
                var match = bullet == null ? Match.Empty : Regex.Match(bullet, Regex.Escape(Constants.BeginHyperLink) + "(.+?)" + Regex.Escape(Constants.EndHyperLink));
                if (match.Success)
                {
                    HyperLinkStart = bullet.Substring(0, match.Index);
                    HyperLink = HyperLinkText = match.Groups[1].Value;
                    HyperLinkEnd = bullet.Substring(match.Index + match.Length);
                    InformationBullets.Remove(bullet);
                    return;
                }
            }
        }

        /// <summary>The node's images of the given kinds, in that order, as found in the image cache.</summary>
        private List<ToolImageViewModel> ToolImages(ITreeItemsLeafSourceInfo leaf, params (NodeImageType Node, ImageType Image)[] kinds)
        {
            var names = leaf.ImageTypeToNameDictionary;
            var imageCache = _context.Get<IImageCacheService>();
            return kinds.Where(k => names != null && names.ContainsKey(k.Node))
                .SelectMany(k => names[k.Node].Select(name => imageCache.FindSynchronous(name, k.Image, leaf.Brand)))
                .Where(uri => uri != null).Select(uri => new ToolImageViewModel(uri)).ToList();
        }

        private static string ModelKeyOf(ToolItemViewModel row)
        {
            return row.ModelProperties.TryGetValue(PropId.HiddenProductKey, out var key) ? key
                : row.ModelProperties.TryGetValue(PropId.ViewId, out var viewId) ? viewId : null;
        }

        /// <summary>One image per image id, so rows sharing an image group together.</summary>
        private static List<KeyValuePair<string, BrandedImageId>> ToImageRows(IList<KeyValuePair<string, int>> values, Brand brand)
        {
            var images = new Dictionary<int, BrandedImageId>();
            return (values ?? new List<KeyValuePair<string, int>>()).Select(x => new KeyValuePair<string, BrandedImageId>(x.Key,
                images.TryGetValue(x.Value, out var image) ? image : images[x.Value] = new BrandedImageId { ImageId = x.Value, Brand = brand })).ToList();
        }

        /// <summary>
        /// Fills the first-choice and alternate workpiece materials of the row's grade: one item
        /// per main material group, supported when the grade suits any of its groups.
        /// </summary>
        private void SetMaterials(ToolItemViewModel row, Brand brand)
        {
            if (_materialService == null || string.IsNullOrEmpty(row.Grade))
            {
                return;
            }

            var gradeInfo = _materialService.GetMaterialGroupInformation(row.Grade, new List<long> { row.ToolItem.Item.ID })?.FirstOrDefault();
            if (gradeInfo == null)
            {
                return;
            }

            row.GradeDescription = gradeInfo.GradeDescription;
            var mainGroups = WorkpieceMaterialHelper.GetParentMaterials(_materialService, brand);
            row.Materials.AddRange(mainGroups.Select(g => CreateMaterialItem(g, gradeInfo.PrimaryMaterialGroupInfos)));
            row.AlternateMaterials.AddRange(mainGroups.Select(g => CreateMaterialItem(g, gradeInfo.AltMaterialGroupInfos)));
        }

        private static MaterialItem CreateMaterialItem(IMaterialDescription mainGroup, List<IMaterialBasicInformation> gradeGroups)
        {
            var supported = (gradeGroups ?? new List<IMaterialBasicInformation>()).Where(x => x.MajorMaterialGroup == mainGroup.MaterialGroup).Select(x => x.MaterialGroup).ToList();
            var item = new MaterialItem(mainGroup.MaterialGroup, mainGroup.Description, supported.Any(), true) { IsTopLevelMaterial = true };
            supported.ForEach(item.SupportedMaterials.Add);
            return item;
        }

        private ISendOperationResults SendProducts(List<string> emailAddresses, string emailMessage, bool includeJobThread, object entityToSend)
        {
            var toolItems = (List<IToolItemInfoExtended>)entityToSend;
            var results = GetUser().CreateAndSendJob(emailAddresses, emailMessage, new List<long>(), toolItems.Select(x => x.ObjectId).ToList(), toolItems, Descriptions.FilterList, Unit);
            return DataHelpers.ConvertToOperationResults(results);
        }

        #endregion
    }
}
