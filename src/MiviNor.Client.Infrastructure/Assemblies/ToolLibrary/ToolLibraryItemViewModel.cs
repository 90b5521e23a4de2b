/*
 * Wraps one tool product as a node in a tool library list. It exposes the product's brand,
 * numbers, name, grade, image, availability status and origin sources. The constructor copies
 * these values from the product info and settles the customer part number: inventory part numbers,
 * when present, are shown read-only, and otherwise the editable part number is used. Editing the
 * part number raises OnItemPartNumberModified with the product id, the new value and the brand.
 * UpdateCustomerPartNumber applies such a change to the item whose id and brand match, and also
 * writes it into the product info. The product image is looked up lazily, the first time it is
 * read.
 */
using System;
using MiviNor.Common.Helpers;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiviNor.Interface;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Helpers;
using MiviNor.Common.DrateDex;
using MiviNor.Enumerations.Shop;
using ClrLocRes = MiviNor.Common.ClientLocalizableResources.Resource;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Client.Infrastructure.Controllers;

namespace MiviNor.Client.Infrastructure.Assemblies.ToolLibrary
{
    public class ToolLibraryItemViewModel : AssemblyNodeViewModel
    {
        #region Member variables

        #region Readonly

        private readonly IToolProductInfoExt _toolProductInfoExt;
        private readonly IContext _context;

        #endregion

        private string _customerPartNumber;
        private bool _isPartNumberReadOnly;

        private readonly IImageCacheService _imageCacheService;
        private List<string> _itemOriginSourceCollection;

        private Uri _itemImage;

        #endregion

        #region Events

        /// <summary>
        /// Starts with an empty handler, so the event always has at least one subscriber. Its
        /// arguments are the object id, the part number and the brand.
        /// </summary>
        public event ItemPartNumberHandler OnItemPartNumberModified = (a, b, c) => { };

        #endregion

        #region Properties

        public long ObjectId
        {
            get { return _toolProductInfoExt.ObjectId; }
        }

        public override string Manufacturer
        {
            get
            {
                // Converts the brand value into its display name.
                return BrandHelper.ToDisplayName(_toolProductInfoExt.Brand);
            }
        }

        public IToolProductInfoExt ToolProductInfoExt
        {
            get { return _toolProductInfoExt; }
        }

        public override string ImageName
        {
            get { return _toolProductInfoExt.ImageName; }
        }

        public override Uri ItemImage
        {
            get
            {
                // While no image is set, each read starts a lookup and returns null. The found URI
                // is stored later on the dispatcher. A lookup that finds nothing leaves the field
                // null, so the next read tries again.
                if (_itemImage == null)
                {
                    LoadImageAsync();
                }
                return _itemImage;
            }
        }

        public List<string> ItemOriginSourceCollection
        {
            get { return _itemOriginSourceCollection; }
        }

        public override bool IsPartNumberReadOnly
        {
            get
            {
                return _isPartNumberReadOnly;
            }
            set
            {
                // An equal value returns early, so no change notification fires.
                if (_isPartNumberReadOnly == value)
                {
                    return;
                }
                _isPartNumberReadOnly = value;
                RaisePropertyChanged(() => IsPartNumberReadOnly);
            }
        }

        public override string CustomerPartNumber
        {
            get
            {
                return _customerPartNumber;
            }
            set
            {
                // Only a real change notifies and raises OnItemPartNumberModified, which is raised
                // after the property notification. This setter does not write the product info's
                // McPartNumber; only UpdateCustomerPartNumber does that.
                if (_customerPartNumber != value)
                {
                    _customerPartNumber = value;
                    RaisePropertyChanged(() => CustomerPartNumber);
                    OnItemPartNumberModified?.Invoke(_toolProductInfoExt.ObjectId, CustomerPartNumber, _toolProductInfoExt.Brand);
                }
            }
        }

        public override bool IsStatusVisible
        {
            // Status text is shown for products that are obsolete or unavailable.
            get { return IsObsolete || IsUnavailable; }
        }

        public override string ItemStatusMessage
        {
            get
            {
                if (IsStatusVisible)
                {
                    // Obsolete takes priority when both statuses apply. A product that is
                    // unavailable but not obsolete gets the no-details text instead.
                    return ToolStatusHelper.IsObsolete(_toolProductInfoExt.ToolStatus)
                        ? ClrLocRes.ProductObsolete
                        : ClrLocRes.ProductItemNoDetails;
                }
                // Returns null when the product is neither obsolete nor unavailable.
                return null;
            }
        }

        public override bool IsReadOnly => false;

        #endregion

        #region Constructor

        public ToolLibraryItemViewModel(IContext context, IToolProductInfoExt toolProductInfoExt, ItemOriginType targetType)
            : base(targetType)
        {
            _context = context;
            _toolProductInfoExt = toolProductInfoExt;
            // These display fields are copied once, here in the constructor.
            Brand = toolProductInfoExt.Brand;
            CatalogNumber = _toolProductInfoExt.CatalogNumber;
            OrderNumber = _toolProductInfoExt.MaterialNumber;
            Name = _toolProductInfoExt.Description;
            Grade = _toolProductInfoExt.Grade;
            // Must be resolved before ItemImage is read, because LoadImageAsync uses it.
            _imageCacheService = _context.Get<IImageCacheService>();
            // Runs after the product info is stored, because it reads it. It sets the backing
            // fields directly, so no notifications or part-number events fire during construction.
            InitializeCustomerPartNumber();
            GetToolLibraryItemSourceStringCollection(_toolProductInfoExt.ItemOriginSources);
        }

        #endregion

        #region Functions

        private void LoadImageAsync()
        {
            var dispatcherContext = ApplicationObjectsProvider.Instance.Get<IDispatcherContext>();
            // The cache lookup runs synchronously on the calling thread. Only the field assignment
            // and the change notification are posted to the dispatcher.
            var imageUrl = _imageCacheService.FindSynchronous(ImageName, ImageType.ProductImage, _toolProductInfoExt.Brand);
            if (imageUrl != null)
            {
                dispatcherContext.BeginInvoke(false, () =>
                {
                    _itemImage = imageUrl;
                    RaisePropertyChanged(() => ItemImage);
                });
            }
        }

        public void GetToolLibraryItemSourceStringCollection(List<ToolLibraryItemSource> sources)
        {
            // The list is rebuilt from scratch on each call, with one display string per source in
            // the same order. A source value that the switch does not name adds an empty string.
            _itemOriginSourceCollection = new List<string>();

            foreach (var itemSource in sources)
            {
                var source = string.Empty;
                switch (itemSource)
                {
                    case ToolLibraryItemSource.Assembly:
                        source = ClrLocRes.Assemblies;
                        break;
                    case ToolLibraryItemSource.CustomTool:
                        source = ClrLocRes.CustomTool;
                        break;
                    case ToolLibraryItemSource.ToolCatalogue:
                        source = ClrLocRes.ToolBOSS;
                        break;
                    case ToolLibraryItemSource.Workgroup:
                        source = ClrLocRes.Workgroup;
                        break;
                }

                _itemOriginSourceCollection.Add(source);
            }
        }

        private void InitializeCustomerPartNumber()
        {
            if (_toolProductInfoExt == null)
            {
                return;
            }
            // With inventory part numbers present, for example, the item shows them and is
            // read-only. With none, meaning null or empty, it shows McPartNumber and allows
            // editing.
            if (_toolProductInfoExt.InventoryPartNumbersForDisplayOnly.IsNullOrEmpty())
            {
                _customerPartNumber = _toolProductInfoExt.McPartNumber;
                _isPartNumberReadOnly = false;
            }
            else
            {
                _customerPartNumber = _toolProductInfoExt.InventoryPartNumbersForDisplayOnly;
                _isPartNumberReadOnly = true;
            }
        }
        #endregion

        #region Smart Properties
        private bool IsObsolete
        {
            get
            {
                return ToolStatusHelper.IsObsolete(_toolProductInfoExt.ToolStatus);
            }
        }

        private bool IsUnavailable
        {
            get
            {
                return ToolStatusHelper.IsUnavailable(_toolProductInfoExt.ToolStatus);
            }
        }
        #endregion

        public void UpdateCustomerPartNumber(long objectId, string partNumber, Brand brand)
        {
            // Only an item with the same brand and object id accepts the change. It sets the
            // backing field directly rather than going through the setter, so
            // OnItemPartNumberModified is not raised again.
            if (_toolProductInfoExt.Brand == brand
                && objectId == _toolProductInfoExt.ObjectId)
            {
                _customerPartNumber = partNumber;
                _toolProductInfoExt.McPartNumber = partNumber;
                RaisePropertyChanged(() => CustomerPartNumber);
            }
        }
    }
}
