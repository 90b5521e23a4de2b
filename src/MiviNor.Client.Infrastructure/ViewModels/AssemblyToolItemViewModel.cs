using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface;
using MiviNor.Common.DrateDex.Property;
using MiviNor.Common.DrateDex;
using MiviNor.Common.ClientLocalizableResources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using Unit = MiviNor.Enumerations.Constants.Units;
using MiviNor.Enumerations.Mcd;
using MiviNor.Enumerations.Shop;
using FixedProperties = MiviNor.Common.DrateDex.Property.FixedProperties;
using MiviNor.Client.ImageResources;
using MiviNor.Enumerations.Enum;

namespace MiviNor.Client.Infrastructure.ViewModels
{
    public class AssemblyToolItemViewModel : AssemblyNodeViewModel
    {
        #region Fields

        private readonly IImageCacheService _imageCacheService = null;

        private Uri _itemImage = null;

        private readonly IContext _context = null;

        private readonly IToolAssembly _toolAssembly = null;

        private readonly IToolItem _toolItem;

        private string _customerPartNumber;

        private bool _isPartNumberReadOnly;

        #endregion Fields

        #region DragDrop

        public ImageSource DragDropImage { get { return StaticImageResource.CheckMark; } }

        #endregion DragDrop

        #region Properties

        public override string Manufacturer => Brand?.ToDisplayName();

        public long AssemblyToolItemId => _toolItem.Info.Id;

        public IToolItem ToolItem => _toolItem;

        public override string ImageName => _toolItem.Info.ImageName;

        /// <summary>
        /// Loads lazily; while no cached image is found this stays null and every read of the
        /// property retries the lookup.
        /// </summary>
        public override Uri ItemImage
        {
            get
            {
                if (_itemImage == null)
                {
                    LoadImageAsync();
                }

                return _itemImage;
            }
        }

        public bool IsObsolete =>
            _toolItem.Info.ToolStatus.IsObsolete();

        public bool IsUnavailable =>
            _toolItem.Info.ToolStatus.IsUnavailable();

        /// <summary>
        /// The customer part number text
        /// PartNumber - Get set
        /// </summary>
        public override string CustomerPartNumber
        {
            get { return _customerPartNumber; }
            set
            {
                // The equality guard keeps an unchanged value from raising PropertyChanged or
                // notifying listeners upward.
                if (_customerPartNumber == value)
                {
                    return;
                }
                _customerPartNumber = value;
                RaisePropertyChanged(() => CustomerPartNumber);
                if (OnItemPartNumberModified != null)
                {
                    // Passes the item's ObjectId and Brand so listeners can tell which item's part
                    // number changed.
                    OnItemPartNumberModified.Invoke(this._toolItem.Info.ObjectId, CustomerPartNumber, this._toolItem.Info.Brand);
                }
            }
        }

        /// <summary>
        /// Whether the customer part number is read only/editable.
        /// This will be set to True if the object has additional inventory part number information for display purposes only.
        /// In this case, set the <see cref="CustomerPartNumber"/> to the constructed, display only customer part number value.
        /// </summary>
        public override bool IsPartNumberReadOnly
        {
            get => _isPartNumberReadOnly;
            set
            {
                if (_isPartNumberReadOnly == value)
                {
                    return;
                }

                _isPartNumberReadOnly = value;
                RaisePropertyChanged(() => IsPartNumberReadOnly);
            }
        }

        /// <summary>
        /// Always false; whether the part number can be edited is governed separately by
        /// IsPartNumberReadOnly.
        /// </summary>
        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override bool IsStatusVisible => IsObsolete || IsUnavailable;

        public override string ItemStatusTooltip
        {
            get
            {
                // Obsolete takes precedence over unavailable when both statuses hold.
                if (IsObsolete)
                {
                    return Resource.ProductObsolete;
                }

                if (IsUnavailable)
                {
                    return Resource.ProductItemNoDetails;
                }

                return string.Empty;
            }
        }

        public override string ItemStatusMessage
        {
            get
            {
                // Returns null when no status applies, while ItemStatusTooltip returns an empty
                // string in that case.
                if (!IsStatusVisible)
                {
                    return null;
                }

                if (!_toolItem.Info.ToolStatus.IsObsolete())
                {
                    return Resource.ProductItemNoDetails;
                }

                return Resource.ProductObsolete;
            }
        }

        public bool IsCustomTool => _toolItem.Info.IsCustomTool;

        /// <summary>
        /// With some tools, the drive feed is controlled by Dynamic Tool so we need to ensure not to assign manual speed/feed value
        /// </summary>
        public override bool DrivesFeedAndSpeed => _toolItem.Info.DrivesFeedAndSpeed;

        #endregion Properties

        #region Events

        /// <summary>
        /// We need to notify upward when a part number gets updated.
        /// Using events to do this.
        /// </summary>
        public event ItemPartNumberHandler OnItemPartNumberModified = new ItemPartNumberHandler((long a, string b, Brand c) => { });

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"></param>
        /// <param name="toolAssembly"></param>
        /// <param name="toolItem"></param>
        /// <param name="unit"></param>
        /// <param name="shoppingCartCommand"></param>
        /// <param name="targetType"></param>
        public AssemblyToolItemViewModel(IContext context, IToolAssembly toolAssembly, IToolItem toolItem, Unit unit, ICommand shoppingCartCommand, ItemOriginType targetType) : base(targetType)
        {
            _context = context;
            _imageCacheService = _context.Get<IImageCacheService>();
            _toolAssembly = toolAssembly;
            _toolItem = toolItem;
            ShoppingCartCommand = shoppingCartCommand;

            Brand = _toolItem.Info.Brand;

            SourceBrandImageName = _toolItem.Info.ProductInfo?.SourceBrandImageName;

            // Brand.Value throws if the item's Brand is null.
            IsShoppingCartVisible = ClientBranding.CanAccessECommerce(Brand.Value);

            // Without ProductInfo, CatalogNumber, Grade, OrderNumber and Text keep their
            // base-class values.
            if (_toolItem.Info.ProductInfo != null)
            {
                CatalogNumber = _toolItem.Info.ProductInfo.CatalogNumber ?? "-";
                Grade = _toolItem.Info.ProductInfo.Grade;
                OrderNumber = _toolItem.Info.ProductInfo.MaterialNumber;
                Text = _toolItem.Info.ProductInfo.Description;
                Name = Text;
            }

            ModelProperties = new Dictionary<PropId, string>()
            {
                {
                    unit == Unit.Metric ? FixedProperties.MAS_CTLG_METR_METR : FixedProperties.MAS_CTLG_ANSI_UNPUNCT,
                    CatalogNumber ?? "-"
                },
                {FixedProperties.MAS_GRADE_KENN_ANSI, Grade ?? "-"},
                {FixedProperties.MAS_SAP_MM_NUM, OrderNumber},
                {FixedProperties.ProductDescription, Text}
            };

            // Spare parts are created with this item as parent and added to Items.
            BuildSpareParts(_imageCacheService, shoppingCartCommand);

            // Runs last and sets the backing fields directly, so construction raises no
            // part-number event.
            InitializeCustomerPartNumber();
        }

        public void UnhookEvents()
        {
        }

        private void LoadImageAsync()
        {
            IDispatcherContext ctx = ApplicationObjectsProvider.Instance.Get<IDispatcherContext>();

            // A synchronous cache lookup only; if it returns null, nothing is scheduled and no
            // notification is raised.
            Uri cachedImageUri = _imageCacheService.FindSynchronous(ImageName, ImageType.Connection, _toolItem.Info.Brand);

            if (cachedImageUri != null)
            {
                // The assignment and change notification run on the dispatcher, so bindings
                // re-read ItemImage there; the value is not available to the getter call that
                // started the load.
                ctx.BeginInvoke(false, () =>
                             {
                                 _itemImage = cachedImageUri;
                                 RaisePropertyChanged(() => ItemImage);
                             });
            }
        }



        /// <summary>
        /// Call when a tool partnumber was just changed. (should be CTL only today).
        /// </summary>
        /// <param name="partNumber"></param>
        public void UpdateCustomerPartNumber(string partNumber)
        {
            // Writes the field directly instead of using the setter, so OnItemPartNumberModified
            // is not raised for this change.
            this._customerPartNumber = partNumber;

            // Keep item info updated.
            if (this._toolItem.Info.ProductInfo != null)
                this._toolItem.Info.ProductInfo.McPartNumber = this._customerPartNumber;

            RaisePropertyChanged(() => CustomerPartNumber);
        }

        // Currently, spare parts can't have spare part
        private void BuildSpareParts(IImageCacheService imageCacheService, ICommand shoppingCartCommand)
        {
            if (_toolItem.Info.ProductInfo?.SpareParts == null)
            {
                return;
            }

            foreach (var spare in _toolItem.Info.ProductInfo.SpareParts)
            {
                var sparePartViewModel = AssemblyHelper.CreateSparePartViewModel(spare, this, imageCacheService, shoppingCartCommand, TargetType);
                Items.Add(sparePartViewModel);
            }
        }

        /// <summary>
        /// Initializes the customer part number and whether it is read only.
        /// </summary>
        private void InitializeCustomerPartNumber()
        {
            // Not having product info shouldn't happen, but something is happening on init every now and then - guarding against it to prevent crash
            if (_toolItem?.Info?.ProductInfo == null)
                return;

            // If there is inventory part numbers for display only, use this value (used for block specifically)
            if (!_toolItem.Info.ProductInfo.InventoryPartNumbersForDisplayOnly.IsNullOrEmpty())
            {
                _customerPartNumber = _toolItem.Info.ProductInfo.InventoryPartNumbersForDisplayOnly;
                _isPartNumberReadOnly = true;
                return;
            }

            // Normal part number - set the customer part number here
            _customerPartNumber = _toolItem.Info.ProductInfo.McPartNumber;
            _isPartNumberReadOnly = false;
        }

        #region Replacement
        /// <summary>
        /// Replacement is offered only for an end component that is obsolete and has a replacement.
        /// </summary>
        public override bool CanReplaceItem => _toolItem.IsExtremity && _toolItem.Info.HasReplacement && IsObsolete;

        protected override void ReplaceToolItem()
        {
            if (_toolItem != null)
            {
                // The analytics event is recorded before the assembly performs the replacement.
                AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.ReplaceToolItem,
                    AnalyticsActivityName.MiviNorCatalog);

                _toolAssembly.ReplaceToolItem(_toolItem);
            }
        }

        /// <summary>
        /// Check if the item is connected to other obsolete items.
        /// </summary>
        /// <returns></returns>
        protected override bool ConnectedToOtherObsoleteItems()
        {
            var machineSideNeighborObsolete = false;
            var workSideNeighborObsolete = false;
            if (_toolItem != null)
            {
                if (_toolItem.MachineSideToolItemNeighbor != null)
                {
                    // Counts any status that is not active, so an unavailable neighbour counts as
                    // well as an obsolete one.
                    machineSideNeighborObsolete = !_toolItem.MachineSideToolItemNeighbor.Info.ToolStatus.IsActive();
                }

                if (_toolItem.WorkpieceSideToolItemNeighbors != null)
                {
                    // One non-active workpiece-side neighbour is enough to make this true.
                    workSideNeighborObsolete = _toolItem.WorkpieceSideToolItemNeighbors.Any(ti => !ti.Info.ToolStatus.IsActive());
                }
            }

            // Returns false when the item has no neighbours on either side.
            return machineSideNeighborObsolete || workSideNeighborObsolete;
        }
        #endregion Replacement
    }
}
