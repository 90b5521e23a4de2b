/*
 * Presents one inventory item as an assembly node. Most display values are copied from an
 * InventoryItemInfo at construction, and the rest are read from it live. Edits to the customer
 * part number and quantity go out through events that carry that info object, and a part number
 * edit can be vetoed by a handler. Equality rests on inventory id, part number, order number and
 * brand, not on quantity.
 */
using System;
using MiviNor.Common.Helpers;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core.Helpers;
using MiviNor.Common.DrateDex;
using MiviNor.DataContracts.InventoryServices;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.Enumerations.User;
using MiviNor.Interface;

namespace MiviNor.Client.Infrastructure.View_Models.Inventory
{
    public class InventoryNodeViewModel : AssemblyNodeViewModel, IEquatable<InventoryNodeViewModel>
    {
        private int? _quantity;
        private Uri _itemImage;
        private string _customerPartNumber;
        private readonly IContext _context;

        /// <summary>
        /// A handler sets isExisting to true to report that the new number already exists. The
        /// setter reads the flag only after every handler has run.
        /// </summary>
        public delegate void CustomerPartNumberChangedHandler(InventoryItemInfo inventoryItemInfo, string newCustomerPartNumber, ref bool isExisting);

        /// <summary>
        /// Starting with an empty handler lets the event be raised with no subscribers.
        /// </summary>
        public event CustomerPartNumberChangedHandler CustomerPartNumberChanged = (InventoryItemInfo a, string b, ref bool c) => { };

        public delegate void QuantityChangedHandler(InventoryItemInfo inventoryItemInfo, int? quantity);

        public event QuantityChangedHandler QuantityChanged = (a, b) => { };
        public InventoryItemInfo ItemInfo { get; }
        public long ObjectId => ItemInfo.ObjectId;
        public string OtherBrandDescription => ItemInfo.OtherBrandDescription;
        /// <summary>
        /// An Unknown brand shows the free-text other-brand description, a null brand gives null,
        /// and any other brand gives its display name.
        /// </summary>
        public override string BrandDescription => Brand == MiviNor.Enumerations.Enum.Brand.Unknown ? ItemInfo.OtherBrandDescription : (Brand.HasValue ? BrandHelper.ToDisplayName(Brand.Value) : null);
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
        public override bool IsReadOnly { get; }
        public bool IsInCatalog => ItemInfo.IsInCatalog;
        public override string CustomerPartNumber
        {
            get => _customerPartNumber;
            set
            {
                // Values are trimmed before they are compared and stored, so " AB12" over "AB12 "
                // counts as no change and raises no event; null stays null.
                string newCustomer = value?.Trim();

                if (string.Equals(_customerPartNumber?.Trim(), newCustomer))
                {
                    return;
                }

                bool isExisting = false;
                CustomerPartNumberChanged?.Invoke(ItemInfo, newCustomer, ref isExisting);
                if (isExisting)
                {
                    // The throw comes before SetProperty, so the stored number keeps its old
                    // value.
                    throw new Exception(Resource.InventoryItemAlreadyExisting);
                }

                SetProperty(ref _customerPartNumber, newCustomer, () => CustomerPartNumber);
            }
        }
        public int? Quantity
        {
            get => _quantity;
            set
            {
                if (SetProperty(ref _quantity, value, () => Quantity))
                {
                    // This fires only when SetProperty returns true, after the field already holds
                    // the new value.
                    QuantityChanged?.Invoke(ItemInfo, _quantity);
                }
            }
        }
        public int UserInventoryId => ItemInfo.UserInventoryId;
        public string InventoryName => ItemInfo.InventoryName;
        public InventorySystemType InventorySystemType => ItemInfo.InventorySystemType;
        /// <summary>
        /// The status is shown for items missing from the catalog, or whose status ToolStatusHelper
        /// reports as not active.
        /// </summary>
        public override bool IsStatusVisible => !IsInCatalog || ToolStatusHelper.IsNotActive(ItemInfo.Status);
        public override string ItemStatusMessage
        {
            get
            {
                // The checks run in order, so an item missing from the catalog reports that even
                // if its status is also obsolete. A status that is neither obsolete nor
                // unavailable gives null.
                if (!IsInCatalog)
                {
                    return Resource.ItemUnknownInCatalog;
                }

                if (ToolStatusHelper.IsObsolete(ItemInfo.Status))
                {
                    return Resource.ProductObsolete;
                }

                return ToolStatusHelper.IsUnavailable(ItemInfo.Status) ? Resource.ProductItemNoDetails : null;
            }
        }
        public DateTime ModifiedUtc => ItemInfo.ModifiedUtc;
        public InventoryNodeViewModel(IContext context, InventoryItemInfo itemInfo, bool isInventorySystemReadOnly) : base(ItemOriginType.Inventory)
        {
            _context = context;
            ItemInfo = itemInfo;
            // The backing fields are set directly, so construction raises no change or quantity
            // events. The item number stays untrimmed until its first edit.
            _quantity = ItemInfo.Quantity;
            _customerPartNumber = ItemInfo.ItemNumber;
            IsReadOnly = isInventorySystemReadOnly;
            Grade = ItemInfo.Grade;
            Name = ItemInfo.Description;
            OrderNumber = ItemInfo.OrderNumber;
            CatalogNumber = ItemInfo.CatalogNumber;
            ImageName = ItemInfo.ImageName;
            Brand = ItemInfo.Brand;
        }

        private void LoadImageAsync()
        {
        }

        public bool Equals(InventoryNodeViewModel other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Nulls count as empty strings, and part numbers compare case-sensitively while
            // other-brand descriptions ignore case, so "Acme" matches "ACME". Quantity and name
            // are not compared.
            return
                UserInventoryId == other.UserInventoryId
                && string.Equals(CustomerPartNumber ?? string.Empty, other.CustomerPartNumber ?? string.Empty, StringComparison.Ordinal)
                && OrderNumber == other.OrderNumber
                && Brand == other.Brand
                && string.Equals(OtherBrandDescription ?? string.Empty, other.OtherBrandDescription ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }
    }
}
