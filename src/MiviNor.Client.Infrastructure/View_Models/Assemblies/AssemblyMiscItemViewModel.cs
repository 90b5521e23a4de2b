/*
 * Presents one miscellaneous item of a tool assembly as a tree node, with its spare parts as child
 * nodes and its product data exposed as bindable properties. The constructor copies the item's
 * product data into the properties while initialization is flagged, and only then stores the
 * update callback. After that, user edits to Text, CatalogNumber and Grade write back into the
 * item's ProductInfo and hand the whole item to that callback. Edits to the customer part number
 * raise OnItemPartNumberModified instead. The item icon is fetched from the image cache on first
 * read and published back on the dispatcher.
 */
using System;
using MiviNor.Common.Helpers;
using System.Linq.Expressions;
using System.Windows.Input;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Mcd;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.DrateDex;

namespace MiviNor.Client.Infrastructure.View_Models.Assemblies
{
    public class AssemblyMiscItemViewModel : AssemblyNodeViewModel
    {
        private string _catalogNumber;
        private string _grade;
        private string _text;

        /// <summary>
        /// Method used when the Grade or Catalog number is modified by the user
        /// </summary>
        private readonly Action<IMiscItemInfo> _updateMiscItemInfo;

        private Uri _itemImage;
        private readonly IImageCacheService _imageCacheService;
        private readonly IMiscItemInfo _itemInfo;

        private readonly AssemblyNodeViewModel _parent;

        public IMiscItemInfo ItemInfo => _itemInfo;

        public override Uri ItemImage
        {
            get
            {
                // A null field means no image has arrived yet, so each read before then starts a
                // new lookup. The getter returns the current value, which is null on the first
                // read, and the binding picks up the image from the later change notice.
                if (_itemImage == null)
                {
                    LoadImageAsync();
                }

                return _itemImage;
            }
        }

        public override bool IsStatusVisible => IsObsolete || IsUnavailable;

        /// <summary>
        /// When Brand equals MC the free-text OtherBrandDescription is shown; otherwise the brand's
        /// display name is shown, or null if Brand has no value.
        /// </summary>
        public override string Manufacturer => Brand == MiviNor.Enumerations.Enum.Brand.MC ? BrandDescription : Brand?.ToDisplayName();

        public bool IsObsolete => ToolStatusHelper.IsObsolete(_itemInfo.ToolStatus);

        public bool IsUnavailable => ToolStatusHelper.IsUnavailable(_itemInfo.ToolStatus);

        public AssemblyNodeViewModel Parent => _parent;

        private string _customerPartNumber;

        public override string CustomerPartNumber
        {
            get => _customerPartNumber;
            set
            {
                // Only a real change notifies and raises OnItemPartNumberModified with the item's
                // ObjectId, the new number and the brand, using the default brand value when Brand
                // is null.
                if (_customerPartNumber != value)
                {
                    _customerPartNumber = value;
                    RaisePropertyChanged(() => CustomerPartNumber);

                    OnItemPartNumberModified?.Invoke(_itemInfo.ObjectId, CustomerPartNumber, Brand.GetValueOrDefault());
                }
            }
        }

        private bool _isPartNumberReadOnly;
        public override bool IsPartNumberReadOnly
        {
            get => _isPartNumberReadOnly;
            set
            {
                if (_isPartNumberReadOnly != value)
                {
                    _isPartNumberReadOnly = value;
                    RaisePropertyChanged(() => IsPartNumberReadOnly);
                }
            }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override string ItemStatusTooltip
        {
            get
            {
                // Obsolete takes precedence: an item that is both obsolete and unavailable gets
                // the obsolete tooltip, and one that is neither gets an empty string.
                if (IsObsolete)
                {
                    return Resource.ToolItemObsolete;
                }

                return IsUnavailable ? Resource.ToolItemUnavailable : string.Empty;
            }
        }

        /// <summary>
        /// An ObjectId of 0 marks an item outside the publisher catalog; the same test locks the
        /// part number during initialization.
        /// </summary>
        public override bool IsItemInPublisherCatalog => _itemInfo.ObjectId != 0;

        public override string CatalogNumber
        {
            get => _catalogNumber;

            set
            {
                if (_catalogNumber != value)
                {
                    _catalogNumber = value;
                    RaisePropertyChanged(() => CatalogNumber);

                    // _isInitializing keeps the constructor's own assignments from writing back
                    // into ProductInfo, and the callback is still null at that point anyway. For
                    // example, a user changing the grade writes it to ProductInfo.Grade and passes
                    // the whole item to the callback.
                    if (_updateMiscItemInfo != null && !_isInitializing)
                    {
                        _itemInfo.ProductInfo.CatalogNumber = _catalogNumber;
                        _updateMiscItemInfo(_itemInfo);
                    }
                }
            }
        }

        public override string Grade
        {
            get => _grade;

            set
            {
                if (_grade != value)
                {
                    _grade = value;
                    RaisePropertyChanged(() => Grade);

                    if (_updateMiscItemInfo != null && !_isInitializing)
                    {
                        _itemInfo.ProductInfo.Grade = _grade;
                        _updateMiscItemInfo(_itemInfo);
                    }
                }
            }
        }

        public override string Text
        {
            get => _text;

            set
            {
                if (_text != value)
                {
                    _text = value;
                    RaisePropertyChanged(() => Text);

                    if (_updateMiscItemInfo != null && !_isInitializing)
                    {
                        // Text edits land in ProductInfo.Description, the same field Name is taken
                        // from at initialization.
                        _itemInfo.ProductInfo.Description = _text;
                        _updateMiscItemInfo(_itemInfo);
                    }
                }
            }
        }

        public override string BrandDescription => _itemInfo.OtherBrandDescription;

        /// <summary>
        /// Replacement is offered only when the item is obsolete and has a replacement;
        /// ReplaceToolItem performs it.
        /// </summary>
        public override bool CanReplaceItem => _itemInfo.HasReplacement && IsObsolete;

        /// <summary>
        /// Initialization is over when this runs, so a changed CatalogNumber or Grade also invokes
        /// the update callback, which receives values equal to those already in ProductInfo. Text
        /// is not refreshed here, while Name takes the description.
        /// </summary>
        public override void UpdateItemProperties()
        {
            CatalogNumber = _itemInfo.ProductInfo.CatalogNumber;
            Grade = _itemInfo.ProductInfo.Grade;
            OrderNumber = _itemInfo.ProductInfo.MaterialNumber;
            Name = _itemInfo.ProductInfo.Description;
        }

        /// <summary>
        /// Starts with an empty handler, so Invoke has a target even when nobody has subscribed.
        /// </summary>
        public event ItemPartNumberHandler OnItemPartNumberModified = (a, b, c) => { };

        public override string ItemStatusMessage
        {
            get
            {
                // Returns null when the item is neither obsolete nor unavailable; an item that is
                // only unavailable gets the no-details message.
                if (IsStatusVisible)
                {
                    return IsObsolete ? Resource.ProductObsolete : Resource.ProductItemNoDetails;
                }

                return null;
            }
        }

        protected override void ReplaceToolItem()
        {
            // Records the analytics event first, then lets the owning assembly swap the item.
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.ReplaceNonSharpenableCutter, AnalyticsActivityName.ToolConfiguratorSidebar);
            _toolAssembly.ReplaceMiscItem(_itemInfo);
        }

        private readonly IToolAssembly _toolAssembly;

        /// <summary>
        /// True until InitializeItemProperties finishes; while true it suppresses write-back from
        /// the property setters.
        /// </summary>
        private bool _isInitializing = true;

        /// <param name="updateMiscItemInfo">Method used when the Grade or Catalog number is modified by the user</param>
        public AssemblyMiscItemViewModel(IContext context, IToolAssembly toolAssembly, IMiscItemInfo miscItem, AssemblyNodeViewModel parent, IImageCacheService imageCacheService, ICommand shoppingCartCommand, Action<IMiscItemInfo> updateMiscItemInfo, ItemOriginType targetType)
            : base(targetType)
        {
            _itemInfo = miscItem;
            _imageCacheService = imageCacheService;
            _parent = parent;

            Brand = miscItem.Brand;
            SourceBrandImageName = miscItem.ProductInfo.SourceBrandImageName;

            _context = context;
            _toolAssembly = toolAssembly;

            ShoppingCartCommand = shoppingCartCommand;
            // Cart visibility is copied from the parent once, at construction.
            IsShoppingCartVisible = parent.IsShoppingCartVisible;

            // Spare parts are built first, then item properties, then the part number, and the
            // callback is stored last.
            BuildSpareParts(imageCacheService, shoppingCartCommand);

            InitializeItemProperties();
            InitializeCustomerPartNumber();

            // Assigned last so that none of the constructor's property assignments can reach it.
            _updateMiscItemInfo = updateMiscItemInfo;
        }

        private void InitializeItemProperties()
        {
            // With no ProductInfo the properties keep their defaults, but initialization still
            // ends below, which enables write-back.
            if (_itemInfo != null && _itemInfo.ProductInfo != null)
            {
                Text = _itemInfo.ProductInfo.Description;
                CatalogNumber = _itemInfo.ProductInfo.CatalogNumber;
                Grade = _itemInfo.ProductInfo.Grade;
                OrderNumber = _itemInfo.ProductInfo.MaterialNumber;
                Name = Text;

                if (_itemInfo.ObjectId == 0)
                {
                    _isPartNumberReadOnly = true;
                }

                // IsSparePart is nullable: only an explicit true switches the image name to the
                // spare-part file, and null or false leave it unchanged.
                if (_itemInfo.ProductInfo.IsSparePart != null)
                {
                    if (_itemInfo.ProductInfo.IsSparePart.Value)
                    {
                        UpdateItemImage(_itemInfo.ProductInfo.SparePartImageFileName);
                    }
                }
            }

            _isInitializing = false;
        }

        private void InitializeCustomerPartNumber()
        {
            if (_itemInfo?.ProductInfo == null)
            {
                return;
            }

            // Display-only inventory part numbers take priority over McPartNumber and always lock
            // the field. Otherwise McPartNumber is used and is locked only for items with ObjectId
            // 0. Both paths set fields directly, so neither raises a change notice nor
            // OnItemPartNumberModified.
            if (!_itemInfo.ProductInfo.InventoryPartNumbersForDisplayOnly.IsNullOrEmpty())
            {
                _customerPartNumber = _itemInfo.ProductInfo.InventoryPartNumbersForDisplayOnly;
                _isPartNumberReadOnly = true;
                return;
            }

            _customerPartNumber = _itemInfo.ProductInfo.McPartNumber;

            _isPartNumberReadOnly = _itemInfo.ObjectId == 0;
        }

        private void BuildSpareParts(IImageCacheService imageCacheService, ICommand shoppingCartCommand)
        {
            // A null list yields no child nodes. Each part becomes a child created with this node
            // as parent, the same cart command and the same target type.
            if (_itemInfo.ProductInfo.SpareParts == null)
            {
                return;
            }

            foreach (var part in _itemInfo.ProductInfo.SpareParts)
            {
                var sparePart = AssemblyHelper.CreateSparePartViewModel(part, this, imageCacheService, shoppingCartCommand,
                    TargetType);
                Items.Add(sparePart);
            }
        }

        public void UpdateItemImage(string imageName)
        {
            ImageName = imageName;
        }

        private IContext _context;

        public void UpdateCustomerPartNumber(string partNumber)
        {
            // Unlike the CustomerPartNumber setter, this always notifies, copies the number into
            // ProductInfo.McPartNumber, and does not raise OnItemPartNumberModified.
            _customerPartNumber = partNumber;

            if (_itemInfo != null)
            {
                _itemInfo.ProductInfo.McPartNumber = _customerPartNumber;
            }

            RaisePropertyChanged(() => CustomerPartNumber);
        }

        private void LoadImageAsync()
        {
            var dispatcher = _context.Get<IDispatcherContext>();
            // The lookup runs synchronously on the calling thread; only the assignment and the
            // change notice are posted to the dispatcher. If nothing is found the field stays
            // null, and the next read of ItemImage looks again.
            var image = _imageCacheService.FindSynchronous(ImageName, ImageType.Icon, _itemInfo.Brand);
            if (image != null)
            {
                dispatcher.BeginInvoke(false, () =>
                {
                    _itemImage = image;
                    RaisePropertyChanged(() => ItemImage);
                });
            }
        }
    }
}
