/*
 * Represents one row of a cart tree. A group node has no order item and holds child nodes and its
 * group's order items, while an item node wraps one order item. Item nodes edit quantity and part
 * number in place and report each edit, with the ids of the affected items, either through their
 * own events or through the handlers passed to the constructor. Prices are blanked while a
 * quantity change waits for a price-and-availability refresh, and RefreshPnA hands that refresh to
 * its subscribers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.ServicesInterface.Branding;
using MiviNor.Common;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.eCommerce;
using Brand = MiviNor.Enumerations.Enum.Brand;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    /// <summary>
    /// One row of the shopping cart: a group node (assembly or origin, no order item) holding item
    /// nodes, or an item node holding one order item and the items sharing its order number.
    /// </summary>
    public class ShoppingCartNodeViewModel : KeyValueModel
    {
        private readonly IOrder _order;
        /// <summary>
        /// Handlers from the constructor. Quantity and PartOrderNumber use them only when their
        /// events have no subscriber, while TotalQuantity prefers them over its event.
        /// </summary>
        private readonly OrderItemModifiedEventHandler _quantityModified;
        private readonly OrderItemModifiedEventHandler _partNumberModified;
        private bool _isExpanded;
        /// <summary>
        /// Read by FormatPrice, so both price columns show empty text while it is set.
        /// </summary>
        private bool _isOrderItemQuantityChanged;
        /// <summary>
        /// Set from outside; group nodes report this flag in HasErrorsOrWarnings instead of
        /// scanning their message collection.
        /// </summary>
        private bool _hasErrorOrWarningsAtParentNode;

        public event OrderItemModifiedEventHandler OnItemQuantityUpdated;
        public event OrderItemModifiedEventHandler OnItemPartNumberUpdated;
        public event RefreshPnAEventHandler OnRefreshPnA;

        public ShoppingCartNodeViewModel(IOrder order, string originName, IOrderItemInfoExtended orderItem,
            OrderItemModifiedEventHandler quantityModified, OrderItemModifiedEventHandler partNumberModified,
            IImageCacheService imageCacheService, IToolsTreeDataProvider dataProvider, IInventoryService inventoryService,
            long? orderItemId, List<IOrderItemInfoExtended> orderItems, long? assemblyId, ShoppingCartNodeViewModel parent,
            List<IOrderItemInfoExtended> siblingOrderItemInfos)
        {
            _order = order;
            _quantityModified = quantityModified;
            _partNumberModified = partNumberModified;
            OriginName = originName;
            OrderItem = orderItem;
            OrderItemId = orderItemId;
            OrderItems = orderItems;
            AssemblyId = assemblyId;
            Parent = parent;
            SiblingOrderItemInfos = siblingOrderItemInfos;
            Children = new ObservableCollection<ShoppingCartNodeViewModel>();
            ErrorsAndWarningsAtParentLevel = new ObservableCollection<ResultMessageViewModel>();
            // The root is level 0 and each child is one deeper than its parent, so an item under a
            // root group is level 1.
            HierarchyLevel = parent == null ? 0 : parent.HierarchyLevel + 1;
            UpdatePriceAndAvailabilityCommand = new SimpleCommand(p => RefreshPnA());

            // Group nodes pass no order item and keep these fields at their defaults.
            if (orderItem != null)
            {
                CatalogNumber = orderItem.CatalogNumber;
                OrderNumber = orderItem.OrderNumber;
                Grade = orderItem.Grade;
                // The lookup is skipped, leaving a null image, when the item has no image name or
                // no cache service was given.
                var imageUri = string.IsNullOrEmpty(orderItem.OrderItemImageName) || imageCacheService == null
                    ? null
                    : imageCacheService.FindSynchronous(orderItem.OrderItemImageName, ImageType.Thumbnail, orderItem.Brand);
                ImageName = imageUri;
            }
        }

        public IOrderItemInfoExtended OrderItem { get; private set; }

        /// <summary>The cached thumbnail of the item; null on group nodes.</summary>
        public new Uri ImageName { get; private set; }

        public long? OrderItemId { get; private set; }

        /// <summary>The order items of a group node; null on item nodes.</summary>
        public List<IOrderItemInfoExtended> OrderItems { get; private set; }

        public long? AssemblyId { get; private set; }

        public ShoppingCartNodeViewModel Parent { get; set; }

        public int HierarchyLevel { get; set; }

        public ObservableCollection<ShoppingCartNodeViewModel> Children { get; private set; }

        /// <summary>The items sharing this item's order number, brand and other-brand description.</summary>
        public List<IOrderItemInfoExtended> SiblingOrderItemInfos { get; private set; }

        public bool IsParentNode
        {
            // Whether a node is a group is decided only by the missing order item.
            get { return OrderItem == null; }
        }

        public string OriginName { get; private set; }

        public string ToolName
        {
            get { return OrderItem == null ? null : OrderItem.Description ?? OrderItem.Name; }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { SetProperty(ref _isExpanded, value, nameof(IsExpanded)); }
        }

        public int Quantity
        {
            get { return OrderItem == null ? 0 : (int)OrderItem.Quantity; }
            set
            {
                // Group nodes and unchanged values are ignored, so setting the same quantity
                // raises no events.
                if (OrderItem == null || (int)OrderItem.Quantity == value)
                    return;

                OrderItem.Quantity = value;
                IsQuantityDirty = true;
                RaisePropertyChanged(nameof(Quantity));
                // Only this item's id is passed as affected, while TotalQuantity and
                // PartOrderNumber pass every sibling id.
                RaisePropertyChanged(nameof(TotalQuantity));
                (OnItemQuantityUpdated ?? _quantityModified)?.Invoke(OrderItem.OrderItemId, value, PartOrderNumber, new List<long> { OrderItem.OrderItemId });
            }
        }

        /// <summary>Quantity of this item summed over its siblings.</summary>
        public int TotalQuantity
        {
            get
            {
                // For example, siblings with quantities 2 and 3 give 5; without siblings the
                // node's own Quantity is used.
                if (SiblingOrderItemInfos.AnyOpt())
                    return SiblingOrderItemInfos.Sum(s => (int)s.Quantity);
                return Quantity;
            }
            set
            {
                // The total is not written to any order item here. The handler receives the new
                // total and the ids of all siblings, or only this item's id when there are none.
                if (OrderItem == null || TotalQuantity == value)
                    return;

                var ids = SiblingOrderItemInfos.AnyOpt() ? SiblingOrderItemInfos.Select(s => s.OrderItemId).ToList() : new List<long> { OrderItem.OrderItemId };
                (_quantityModified ?? OnItemQuantityUpdated)?.Invoke(OrderItem.OrderItemId, value, PartOrderNumber, ids);
            }
        }

        /// <summary>Set when Quantity changed locally and has not been sent to the order yet.</summary>
        internal bool IsQuantityDirty { get; set; }

        public bool IsTotalQuantityVisible
        {
            // Shown only when more than one sibling exists.
            get { return !IsParentNode && SiblingOrderItemInfos != null && SiblingOrderItemInfos.Count > 1; }
        }

        public string PartOrderNumber
        {
            get { return OrderItem?.PartNo; }
            set
            {
                if (OrderItem == null || OrderItem.PartNo == value)
                    return;

                OrderItem.PartNo = value;
                RaisePropertyChanged(nameof(PartOrderNumber));
                // The handler gets the current quantity with the new part number, plus either all
                // sibling ids or just this item's id.
                var ids = SiblingOrderItemInfos.AnyOpt() ? SiblingOrderItemInfos.Select(s => s.OrderItemId).ToList() : new List<long> { OrderItem.OrderItemId };
                (OnItemPartNumberUpdated ?? _partNumberModified)?.Invoke(OrderItem.OrderItemId, Quantity, value, ids);
            }
        }

        private IPriceAndAvailability PriceAndAvailability
        {
            get { return OrderItem?.PriceAndAvailability; }
        }

        public string NetPrice
        {
            get { return FormatPrice(PriceAndAvailability?.Price?.UnitNetPrice); }
        }

        public string TotalNetPrice
        {
            get { return FormatPrice(PriceAndAvailability?.Price?.ExtendedNetPrice); }
        }

        private string FormatPrice(decimal? price)
        {
            // A null price and a pending quantity change both give empty text, so a price computed
            // for the old quantity is not shown.
            if (price == null || _isOrderItemQuantityChanged)
                return string.Empty;
            // Uses two decimals and group separators in the current culture, followed by the
            // currency; under an English culture, 1234.5 becomes "1,234.50" and then the currency.
            return string.Format("{0:N2} {1}", price, PriceAndAvailability.Price.Currency);
        }

        public IList<IAvailability> Availabilities
        {
            get { return PriceAndAvailability?.Availabilities; }
        }

        public ImageSource BrandImageUrl
        {
            get
            {
                // Group nodes and the MiviNor and MiviNorFusion brands get no logo; every other
                // brand's logo comes from the brand catalog actions.
                if (OrderItem == null || OrderItem.Brand == Brand.MiviNor || OrderItem.Brand == Brand.MiviNorFusion)
                    return null;
                return ApplicationObjectsProvider.Instance.Get<IBrandCatalogActions>().ImageResources.GetLogo(OrderItem.Brand);
            }
        }

        public string BrandDescription
        {
            // The free-text brand description wins over the brand's display name.
            get { return OrderItem == null ? null : OrderItem.OtherBrandDescription ?? OrderItem.Brand.ToDisplayName(); }
        }

        public bool IsOrderItemQuantityChanged
        {
            get { return _isOrderItemQuantityChanged; }
            private set
            {
                // Dependents are notified only on a real change: the tooltip and both prices,
                // because FormatPrice reads this flag.
                if (SetProperty(ref _isOrderItemQuantityChanged, value, nameof(IsOrderItemQuantityChanged)))
                {
                    RaisePropertyChanged(nameof(QuantityErrorToolTip));
                    RaisePropertyChanged(nameof(NetPrice));
                    RaisePropertyChanged(nameof(TotalNetPrice));
                }
            }
        }

        public string QuantityErrorToolTip
        {
            get
            {
                // A pending refresh takes priority over the zero-quantity message.
                if (IsOrderItemQuantityChanged)
                    return Resource.UpdatePAndA;
                return TotalQuantity == 0 ? Resource.NoQuantityInformation : null;
            }
        }

        public SimpleCommand UpdatePriceAndAvailabilityCommand { get; private set; }

        public bool IsMoqViolated
        {
            // For example, a quantity of 3 against a minimum order quantity of 5 is a violation,
            // and MoqErrorMessage then reads the localized quantity word followed by "< 5". Group
            // nodes and items without price data are never flagged.
            get { return !IsParentNode && PriceAndAvailability != null && Quantity < PriceAndAvailability.MinOrderQuantity; }
        }

        public string MoqErrorMessage
        {
            get { return IsMoqViolated ? string.Format("{0} < {1}", Resource.Quantity, PriceAndAvailability.MinOrderQuantity) : null; }
        }

        public bool HasErrorOrWarningsAtParentNode
        {
            get { return _hasErrorOrWarningsAtParentNode; }
            set { SetProperty(ref _hasErrorOrWarningsAtParentNode, value, nameof(HasErrorOrWarningsAtParentNode)); }
        }

        public ObservableCollection<ResultMessageViewModel> ErrorsAndWarningsAtParentLevel { get; private set; }

        /// <summary>
        /// Item nodes show their order item messages and price-and-availability warnings; group
        /// nodes show the messages gathered at their level.
        /// </summary>
        public List<ResultMessageViewModel> ErrorsAndWarnings
        {
            get
            {
                // Group nodes return a copy of the collection gathered at their level.
                if (IsParentNode)
                    return ErrorsAndWarningsAtParentLevel.ToList();

                var messages = new List<ResultMessageViewModel>();
                // Only messages at the Item level are taken from the order item.
                if (OrderItem.Messages != null && OrderItem.Messages.ContainsKey(OrderItemMessageLevel.Item))
                    messages.AddRange(OrderItem.Messages[OrderItemMessageLevel.Item].ToOrderItemMessagesViewModels());
                // Without price-and-availability data the ?. chain yields null, and an empty list
                // is added instead.
                messages.AddRange(PriceAndAvailability?.WarningsAndErrors.ToWarningAndErrorsViewModels() ?? new List<ResultMessageViewModel>());
                return messages;
            }
        }

        public bool HasErrorsOrWarnings
        {
            // Group nodes rely on the flag set from outside, not on the contents of their
            // collection.
            get { return IsParentNode ? HasErrorOrWarningsAtParentNode : ErrorsAndWarnings.Any(); }
        }

        /// <summary>Marks the item's prices as stale until its price and availability are refreshed.</summary>
        public void ShowQuantityUpdateIcon()
        {
            IsOrderItemQuantityChanged = true;
        }

        private void RefreshPnA()
        {
            // Subscribers run first, and the flag is cleared afterwards, which brings the prices
            // back.
            OnRefreshPnA?.Invoke(this);
            IsOrderItemQuantityChanged = false;
        }

        public void RemoveDeletedSiblingOrderItem(long orderItemId)
        {
            if (SiblingOrderItemInfos == null)
                return;

            // Removes every entry with this id, then refreshes the total.
            SiblingOrderItemInfos.RemoveAll(s => s.OrderItemId == orderItemId);
            RaisePropertyChanged(nameof(TotalQuantity));
        }

        public void UpdateSiblingOrderItemInfo(List<IOrderItemInfoExtended> siblingOrderItemInfos)
        {
            // Replaces the whole list and raises IsTotalQuantityVisible as well, since that rule
            // depends on the count.
            SiblingOrderItemInfos = siblingOrderItemInfos;
            RaisePropertyChanged(nameof(TotalQuantity));
            RaisePropertyChanged(nameof(IsTotalQuantityVisible));
        }
    }
}
