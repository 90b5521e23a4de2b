/*
 * Wraps one spare part as a node of the assembly tree, copying its text fields from the part and
 * its brand and cart visibility from the parent node. The customer part number comes from the
 * inventory part numbers, joined and locked read-only, or otherwise from the part's McPartNumber.
 * Setting CustomerPartNumber raises OnItemPartNumberModified with the object id, the number and
 * the brand. UpdateCustomerPartNumber also writes the number into the part and notifies the view,
 * but does not raise that event.
 */
namespace MiviNor.Client.Infrastructure.ViewModels
{
    using System;
    using System.Linq;
    using System.Windows.Input;
    using MiviNor.Client.Infrastructure.Services;
    using MiviNor.Client.Services.Proxy;
    using MiviNor.Client.ServicesInterface.Remote;
    using MiviNor.Common.ClientLocalizableResources;
    using MiviNor.Common.Helpers;
    using MiviNor.DataContractsInterface;
    using MiviNor.Enumerations.Constants;
    using MiviNor.Enumerations.Enum;
    using MiviNor.Enumerations.Shop;

    /// <summary>
    /// Tree node for one spare part of a tool item or additional item. The part carries its
    /// parent's brand. Inventory part numbers, when there are any, are shown read-only in place of
    /// the customer part number.
    /// </summary>
    public class SparePartViewModel : AssemblyNodeViewModel
    {
        private readonly IImageCacheService _imageCacheService;
        private Uri _itemImage;
        private string _customerPartNumber;

        public SparePartViewModel(IToolProductSparePart sparePart, AssemblyNodeViewModel parent, long objectId, IImageCacheService imageCacheService, ICommand shoppingCartCommand, ItemOriginType targetType)
            : base(targetType)
        {
            SparePart = sparePart;
            Parent = parent;
            ObjectId = objectId;
            _imageCacheService = imageCacheService;

            // Brand must be set before PartItem and the image lookup, which both read it;
            // GetValueOrDefault gives the enum's default when the parent has no brand.
            Brand = parent.Brand;
            PartItem = new BrandedItem(objectId, Brand.GetValueOrDefault());
            ShoppingCartCommand = shoppingCartCommand;
            IsShoppingCartVisible = parent.IsShoppingCartVisible;

            Name = sparePart.Description;
            CatalogNumber = sparePart.CatalogNumber;
            OrderNumber = sparePart.MaterialNumber;
            ImageName = sparePart.ImageFileName;

            if (sparePart.InventoryPartNumbers != null && sparePart.InventoryPartNumbers.Any())
            {
                // For example, inventory numbers "A1" and "B2" show as "A1, B2".
                _customerPartNumber = string.Join(", ", sparePart.InventoryPartNumbers);
                IsPartNumberReadOnly = true;
            }
            else
            {
                _customerPartNumber = sparePart.McPartNumber;
            }
        }

        public IToolProductSparePart SparePart { get; }

        public IBrandedItem PartItem { get; }

        public AssemblyNodeViewModel Parent { get; }

        public long ObjectId { get; }

        public bool IsObsolete => ToolStatusHelper.IsObsolete(SparePart.ToolStatus);

        public bool IsUnavailable => ToolStatusHelper.IsUnavailable(SparePart.ToolStatus);

        public override bool IsStatusVisible => IsObsolete || IsUnavailable;

        /// <summary>
        /// When a part is both obsolete and unavailable, the obsolete text wins.
        /// </summary>
        public override string ItemStatusTooltip => IsObsolete ? Resource.ToolItemObsolete : IsUnavailable ? Resource.ToolItemUnavailable : string.Empty;

        public override bool IsReadOnly => true;

        /// <summary>
        /// Starts with an empty handler, so raising it needs no subscriber.
        /// </summary>
        public event ItemPartNumberHandler OnItemPartNumberModified = (a, b, c) => { };

        public override string CustomerPartNumber
        {
            get => _customerPartNumber;
            set
            {
                // An unchanged value raises nothing; unlike UpdateCustomerPartNumber, this setter
                // leaves SparePart.McPartNumber as it is.
                if (_customerPartNumber != value)
                {
                    _customerPartNumber = value;
                    RaisePropertyChanged(() => CustomerPartNumber);
                    OnItemPartNumberModified?.Invoke(ObjectId, CustomerPartNumber, Brand.GetValueOrDefault());
                }
            }
        }

        /// <summary>
        /// Stores the number on the part without raising OnItemPartNumberModified.
        /// </summary>
        public void UpdateCustomerPartNumber(string partNumber)
        {
            _customerPartNumber = partNumber;
            SparePart.McPartNumber = partNumber;
            RaisePropertyChanged(() => CustomerPartNumber);
        }

        /// <summary>
        /// Looked up synchronously on first read and cached; a null result is not kept, so the
        /// lookup runs again on the next read.
        /// </summary>
        public override Uri ItemImage => _itemImage ?? (_itemImage = _imageCacheService.FindSynchronous(ImageName, ImageType.Icon, Brand.GetValueOrDefault()));
    }
}
