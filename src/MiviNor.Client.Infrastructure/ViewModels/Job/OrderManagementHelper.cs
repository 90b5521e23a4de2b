/*
 * Adds nodes picked from an assembly tree (whole tool assemblies, tool items, misc groups and misc
 * items, spare parts, catalog items) to a user's e-commerce order, keeping one brand per cart and
 * a configured maximum item count. Each public add path first calls CanProceedToAddItemsToCart,
 * which rebuilds the shared fields: the accepted node list, the result messages and four id lists.
 * AddItemsToCart then reads those fields and sends them to the order, so the check must run first
 * within the same call. When the current cart has another brand, the user is asked, on the
 * dispatcher thread if needed, whether to drop it and start a new cart. The parent lookups search
 * the top-level assemblies of the parent view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.View;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.View_Models.Message;
using MiviNor.Common.ClientLocalizableResources;
using MiviNor.Client.Serializable.Api;
using MiviNor.Common;
using MiviNor.Common.Core;
using MiviNor.Data;
using MiviNor.Data.eCommerce;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.Interface;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.PurchasingAccount;

namespace MiviNor.Client.Infrastructure.ViewModels.Job
{
    /// <summary>
    /// Keeps the working data of one add request in fields; every public add method resets them
    /// through CanProceedToAddItemsToCart before AddItemsToCart reads them.
    /// </summary>
    public class OrderManagementHelper
    {
        private readonly IUser _user;
        private readonly IUserECommerce _userECommerce;
        /// <summary>
        /// Supplies AssembliesCollection, the only tree the parent lookups search.
        /// </summary>
        private readonly IAssemblage _parentViewModel;
        private IActivity _activity;

        private readonly IContext _context;


        /// <summary>
        /// The four id lists are rebuilt by GetItemIds on every check and passed unchanged to
        /// AddItemsToOrder.
        /// </summary>
        private List<long> _toolItemIds;
        private List<long> _miscItemIds;
        private List<long> _sparePartObjectIds;
        private List<long> _productObjectIds;
        /// <summary>
        /// Nodes that passed the brand and visibility checks; AddItemsToCart also uses them to map
        /// failed tool assembly ids back to assembly titles.
        /// </summary>
        private List<AssemblyNodeViewModel> _actualItemsToAdd;
        /// <summary>
        /// Replaced with a new list on every check and handed back to the caller, who receives this
        /// same instance.
        /// </summary>
        private List<RequestResultMessageViewModel> _resultMessageList;

        /// <summary>
        /// Activity and user are resolved once here; the user's CurrentOrder is read fresh on each
        /// call.
        /// </summary>
        public OrderManagementHelper(IContext context, IAssemblage parentViewModel)
        {
            _context = context;
            _activity = _context.Get<IActivity>();

            _user = _context.GetUser();
            _userECommerce = _user.UserECommerce;
            _parentViewModel = parentViewModel;
        }

        //Core logic code

        /// <summary>
        /// Determine if the list of items to check are all from the same brand
        /// </summary>
        /// <param name="itemsToCheck">items to check</param>
        /// <returns>whether they are or not</returns>
        public bool AreItemsOfSameBrand(List<AssemblyNodeViewModel> itemsToCheck)
        {
            // No items counts as not the same brand.
            if (!itemsToCheck.AnyOpt())
            {
                return false;
            }

            // An item whose brand value is 0 rejects the whole list; items with a null brand do
            // not match here.
            if (itemsToCheck.FirstOrDefault(x => x.Brand == 0) != null)
            {
                return false;
            }

            var firstItemBrand = itemsToCheck[0].Brand;

            // Items with a null brand are skipped. A non-null brand fails if it differs from the
            // first item's brand. Example: [null, A] fails because A differs from the first item's
            // null, while [A, null, A] passes.
            if (itemsToCheck.Any(
                x =>
                    x.Brand != null && (x.Brand != firstItemBrand ||
                                        x.Brand.HasValue != firstItemBrand.HasValue)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true for an empty list; an item with a null brand never matches a cart brand
        /// that has a value.
        /// </summary>
        public bool AreItemsOfSpecifiedCartBrand(List<AssemblyNodeViewModel> itemsToCheck, IOrder cart)
        {
            if (
                itemsToCheck.Any(
                    x => x.Brand != cart.Info.Brand))
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Returns null when there is no current order, nothing to add, or the user declines the
        /// new-cart prompt; otherwise it returns the result message list.
        /// </summary>
        public List<RequestResultMessageViewModel> TryAddMultipleItemsToCurrentOrder(ItemOriginType originType,
            List<AssemblyNodeViewModel> itemsToAdd)
        {
            if (_userECommerce.CurrentOrder == null)
            {
                return null;
            }

            if (!itemsToAdd.AnyOpt())
            {
                return null;
            }

            // Same brand: add straight into the current cart. Any mismatch falls through to the
            // prompt below.
            if (AreItemsOfSpecifiedCartBrand(itemsToAdd, _userECommerce.CurrentOrder))
            {
                var brand = _userECommerce.CurrentOrder.Info.Brand;

                // The current count is passed so the item limit also counts what the cart already
                // holds.
                var cartItemCount = _userECommerce.GetOrderItemsCount(_userECommerce.CurrentOrder);

                if (!CanProceedToAddItemsToCart(itemsToAdd, ref brand, cartItemCount))
                {
                    return _resultMessageList;
                }

                // The flag is not read here, because an existing cart is never deleted.
                var noItemWasAdded = false;

                return AddItemsToCart(_userECommerce.CurrentOrder, originType, ref noItemWasAdded);
            }

            //this is heavy weighted 
            var context = _context.Get<IDispatcherContext>();
            // Starts as No so the flow ends with null unless the user explicitly answers Yes.
            var result = MessageBoxResult.No;
            // Off the dispatcher thread the box is shown through Invoke. The code reads result
            // right after Invoke, so it relies on Invoke having run the delegate by then.
            if (!context.CheckAccess())
            {
                context.Invoke(new Action(() =>
                {
                    IMessageBox messageBox = _context.GetExportedService<IMessageBox>();

                    result = messageBox.Show(
                        Resource.ShoppingCartContainsItemsFromAnotherBrand +
                        Resource.CloseAndCreateNewShoppingCartConfirmation,
                        Resource.Warning, MessageBoxButton.YesNo);
                }));
            }
            else
            {
                IMessageBox messageBox = _context.GetExportedService<IMessageBox>();

                result = messageBox.Show(
                    Resource.ShoppingCartContainsItemsFromAnotherBrand +
                    Resource.CloseAndCreateNewShoppingCartConfirmation,
                    Resource.Warning, MessageBoxButton.YesNo);
            }

            if (result == MessageBoxResult.Yes)
            {
                // The old cart stops being current and its menu is hidden. AddItemsToCart sets
                // CurrentOrder again only if something is added to the new cart.
                _userECommerce.CurrentOrder = null;
                _activity.TaskMenuBar.HideShoppingCartMenu();

                return AddItemsToNewCart(originType, itemsToAdd);
            }
            return null;
        }

        /// <summary>
        /// Creates a cart only after the items pass the checks. The brand starts at 0 and is set
        /// through ref by CanProceedToAddItemsToCart from the items themselves.
        /// </summary>
        public List<RequestResultMessageViewModel> AddItemsToNewCart(ItemOriginType originType,
            List<AssemblyNodeViewModel> itemsToAdd)
        {
            Brand brand = 0;
            if (!CanProceedToAddItemsToCart(itemsToAdd, ref brand, 0))
            {
                return _resultMessageList;
            }

            if (brand == Brand.None) //no matching item found
            {
                return _resultMessageList;
            }

            var noItemWasAdded = false;
            // AddOrder registers the cart before any item is added, which is why it is deleted
            // again below when the server accepted nothing.
            var cart = CreateNewOrder(_context.GetUser());
            // The new cart takes the brand derived from the items.
            cart.Info.Brand = brand;
            var messageList = AddItemsToCart(cart, originType, ref noItemWasAdded);

            if (noItemWasAdded)
            {
                _context.GetUserECommerce().DeleteOrder(cart.Info);
            }

            return messageList;
        }

        /// <summary>
        /// No prompt here: items whose assembly brand differs from the given cart's brand are left
        /// out with a per-item error message.
        /// </summary>
        public List<RequestResultMessageViewModel> AddItemsToSpecifiedCart(IOrder cart, ItemOriginType originType,
            List<AssemblyNodeViewModel> itemsToAdd)
        {
            var brand = cart.Info.Brand;
            var noItemWasAdded = false;
            var cartItemCount = _userECommerce.GetOrderItemsCount(cart);
            if (!CanProceedToAddItemsToCart(itemsToAdd, ref brand, cartItemCount))
            {
                return _resultMessageList;
            }

            return AddItemsToCart(cart, originType, ref noItemWasAdded);
        }

        /// <summary>
        /// Sends the id lists built by the last CanProceedToAddItemsToCart call and appends
        /// server-side failures to _resultMessageList.
        /// </summary>
        private List<RequestResultMessageViewModel> AddItemsToCart(IOrder cart, ItemOriginType originType,
            ref bool noItemWasAdded)
        {
            // Nothing is sent when all four id lists are empty.
            if (!_toolItemIds.AnyOpt() && !_miscItemIds.AnyOpt() && !_sparePartObjectIds.AnyOpt() &&
                !_productObjectIds.AnyOpt())
            {
                return _resultMessageList;
            }

            var result = cart.AddItemsToOrder(originType, _toolItemIds, _miscItemIds, _sparePartObjectIds,
                _productObjectIds);

            // With a null result nothing below runs: no message is added, the count is not
            // updated, and noItemWasAdded stays false, so a new cart is kept.
            if (result != null)
            {
                if (result.FailedForToolAssemblyIds != null && result.FailedForToolAssemblyIds.AnyOpt())
                {
                    // FindParentAssembly gives null for catalog items, so those are dropped. The
                    // same assembly may appear several times; FirstOrDefault below takes the
                    // first.
                    var parents = _actualItemsToAdd.Select(FindParentAssembly).Where(parentAssembly => parentAssembly != null).ToList();

                    foreach (var failedForToolAssemblyId in result.FailedForToolAssemblyIds)
                    {
                        AssemblyViewModel normalAssembly =
                            parents.FirstOrDefault(x => x.ToolAssembly.Info.Id == failedForToolAssemblyId.ToolAssemblyId);

                        // A failure whose assembly id matches no parent of the accepted nodes
                        // produces no message.
                        if (normalAssembly != null)
                        {
                            var errorMessage = DataHelper.GetCollaborationErrorMessage(failedForToolAssemblyId);
                            errorMessage = normalAssembly.ToolAssembly.Info.Title + " -> " + errorMessage;

                            // Message format: assembly title, then " -> ", then the collaboration
                            // error text.
                            _resultMessageList.Add(new RequestResultMessageViewModel(
                                RequestResultMessageType.Error,
                                errorMessage));
                        }
                    }
                }

                // Any non-empty id-to-order-item map means at least one item went in; that cart
                // then becomes current and is marked dirty.
                if (result.ToolItemIdToOrderItemId.AnyOpt() || result.MiscItemIdToOrderItemId.AnyOpt() ||
                    result.SparePartObjectIdToOrderItemId.AnyOpt() || result.ProductObjectIdToOrderItemId.AnyOpt())
                {
                    _userECommerce.CurrentOrder = cart;
                    _userECommerce.CurrentOrder.IsDirty = true;
                }
                else
                {
                    noItemWasAdded = true;
                }

                // The menu count is refreshed from the server's total even when nothing was added.
                _activity.TaskMenuBar.UpdateShoppingCartToolsCount(result.OrderItemCount);
            }
            return _resultMessageList;
        }

        /// <summary>
        /// Rebuilds every shared field, then returns false when nothing is addable or the limit
        /// would be exceeded. Only the limit case raises a notification; it adds no message to the
        /// list.
        /// </summary>
        private bool CanProceedToAddItemsToCart(List<AssemblyNodeViewModel> itemsToAdd, ref Brand brand,
            int cartItemCount)
        {
            _actualItemsToAdd = new List<AssemblyNodeViewModel>();
            _resultMessageList = new List<RequestResultMessageViewModel>();

            // When brand comes in unset, this call chooses it and writes it back to the caller.
            GetActualItemsToAdd(itemsToAdd, _actualItemsToAdd, _resultMessageList, ref brand);

            GetItemIds(_actualItemsToAdd);

            if ((_toolItemIds == null || _toolItemIds.Count == 0) && (_miscItemIds == null || _miscItemIds.Count == 0) &&
                (_sparePartObjectIds == null || _sparePartObjectIds.Count == 0) &&
                (_productObjectIds == null || _productObjectIds.Count == 0))
            {
                return false;
            }

            IApplicationConfiguration config = _context.Get<IApplicationConfiguration>();

            // Example: 8 items already in the cart plus 3 tool items, with a maximum of 10, gives
            // 11 > 10, so the add is refused.
            if (cartItemCount + _toolItemIds.Count + _miscItemIds.Count + _sparePartObjectIds.Count +
                _productObjectIds.Count > config.MaxAllowedECommerceItems)
            {
                _activity.OrderActions.NotifyMaximumOrderItemsInCartExceeded();

                return false;
            }
            return true;
        }

        /// <summary>
        /// Sorts each accepted node into one of the four id lists by type. Node types not named
        /// below contribute nothing.
        /// </summary>
        private void GetItemIds(List<AssemblyNodeViewModel> actualItemsToAdd)
        {
            _toolItemIds = new List<long>();
            _miscItemIds = new List<long>();
            _sparePartObjectIds = new List<long>();
            _productObjectIds = new List<long>();

            foreach (AssemblyNodeViewModel node in actualItemsToAdd)
            {
                var assemblyNode = node as AssemblyViewModel;
                if (assemblyNode != null)
                {
                    GetItemIdsFromAssembly(assemblyNode);
                }
                else if (node is AssemblyToolItemViewModel || node is SparePartViewModel ||
                         node is AssemblyMiscItemViewModel || node is AssemblyMiscToolsGroupViewModel||node is CatalogToolItemViewModel )
                {
                    GetItemIdsFromOtherNodes(node);
                }
            }
        }

        private void GetItemIdsFromAssembly(AssemblyViewModel assemblyNode)
        {
            // An assembly with null or empty Items contributes nothing.
            if (assemblyNode?.Items == null || assemblyNode.Items.Count == 0)
            {
                return;
            }


            // Only direct tool item children are taken; deeper nodes are reached through the misc
            // group below.
            assemblyNode.Items.OfType<AssemblyToolItemViewModel>()
                .Select(p => p.AssemblyToolItemId)
                .ToList()
                .ForEach(_toolItemIds.Add);


            // At most one misc group per assembly is expected; SingleOrDefault throws
            // InvalidOperationException if there are two or more.
            AssemblyMiscToolsGroupViewModel miscGroup =
                assemblyNode.Items.OfType<AssemblyMiscToolsGroupViewModel>().SingleOrDefault();

            if (miscGroup != null)
            {
                GetItemIdsFromOtherNodes(miscGroup);
            }
        }

        /// <summary>
        /// The casts are tried in a fixed order: tool item, misc item, spare part, catalog item,
        /// then misc group. The first match decides the list.
        /// </summary>
        private void GetItemIdsFromOtherNodes(AssemblyNodeViewModel nodeToAdd)
        {
            var toolItemNode = nodeToAdd as AssemblyToolItemViewModel;
            var miscItemNode = nodeToAdd as AssemblyMiscItemViewModel;
            var sparePartNode = nodeToAdd as SparePartViewModel;
            var miscGroup = nodeToAdd as AssemblyMiscToolsGroupViewModel;
            var catalogItem = nodeToAdd as CatalogToolItemViewModel;
            if (toolItemNode != null)
            {
                _toolItemIds.Add(toolItemNode.AssemblyToolItemId);
            }
            else if (miscItemNode != null)
            {
                _miscItemIds.Add(miscItemNode.ItemInfo.Id);
            }
            else if (sparePartNode != null)
            {
                _sparePartObjectIds.Add(sparePartNode.PartItem.ID);
            }
            else if (catalogItem != null)
            {
                // A catalog item contributes the ObjectIds of its children, not its own id. A
                // child of any other type makes the cast throw InvalidCastException.
                catalogItem.Items.Select(x => ((CatalogToolItemViewModel)x).ObjectId).ToList().ForEach(_productObjectIds.Add);
            }
            else if (miscGroup != null)
            {
                // A group contributes the ids of its misc item children only; other children are
                // ignored.
                _miscItemIds?.AddRange(miscGroup.Items.OfType<AssemblyMiscItemViewModel>().Select(assemblyMiscItemViewModel => assemblyMiscItemViewModel.ItemInfo.Id));
            }
        }

        /// <summary>
        /// Works in two passes. The first pass fixes the cart brand when none was given; the second
        /// expands and filters the scanned nodes into actualItemsToAdd, adding an error message for
        /// each rejected item.
        /// </summary>
        private void GetActualItemsToAdd(List<AssemblyNodeViewModel> itemsToScan,
            List<AssemblyNodeViewModel> actualItemsToAdd,
            List<RequestResultMessageViewModel> resultMessageList, ref Brand cartBrand)
        {
            // With null input nothing is added and no message is written, so the caller sees an
            // empty message list.
            if (itemsToScan == null)
            {
                return;
            }

            // Records children already taken through a whole assembly, so a child selected
            // separately later in the list is not checked again and does not repeat its error. A
            // child listed before its assembly is deduplicated only by the Contains check in
            // AddToActualListAndGetResultMessageAsNeeded.
            var tmp = new List<AssemblyNodeViewModel>();

            if (cartBrand == Brand.None) //has no specified cart
            {
                var actualBrand = Brand.None;
                foreach (AssemblyNodeViewModel node in itemsToScan)
                {
                    // The first visible node that resolves a brand decides it. An assembly node is
                    // its own parent, and the brand is the first entry of the assembly's Brands
                    // list.
                    if (node.IsShoppingCartVisible)
                    {
                        AssemblyViewModel parent = node as AssemblyViewModel ?? FindParentAssembly(node);

                        if (parent != null)
                        {
                            actualBrand = parent.ToolAssembly.Info.Brands[0];
                            break;
                        }
                        else if (node is CatalogToolItemViewModel) //Catalog groups have no matching parent
                        {
                            // Catalog items fall back to their own brand; a null brand lets the
                            // search continue with the next node.
                            if (node.Brand != null)
                            {
                                actualBrand = (Brand)node.Brand;
                                break;
                            }
                        }
                    }
                }
                cartBrand = actualBrand;
            }

            // No brand could be found, for example when no node is cart-visible, so one error is
            // reported and nothing is collected.
            if (cartBrand == Brand.None)
            {
                resultMessageList.Add(new RequestResultMessageViewModel(RequestResultMessageType.Error,
                                        Resource.ECommerceNotSupportedOrObsoleteProductForSelectedProducts));
                return;
            }

            foreach (AssemblyNodeViewModel node in itemsToScan) //all items are either fully selected or unselected
            {
                var assemblyNode = node as AssemblyViewModel;
                var toolItemNode = node as AssemblyToolItemViewModel;
                var sparePartNode = node as SparePartViewModel;
                var miscGroup = node as AssemblyMiscToolsGroupViewModel;
                var miscItemNode = node as AssemblyMiscItemViewModel;
                var catalogItem = node as CatalogToolItemViewModel;
                if (assemblyNode != null) //Tools' level, ToolAssembly, fully included
                {
                    // A whole assembly is expanded: each direct tool item and each misc item
                    // inside its misc groups is checked separately against cartBrand.
                    foreach (var items in assemblyNode.Items.OfType<AssemblyToolItemViewModel>())
                    {
                        AddToActualListAndGetResultMessageAsNeeded(items, actualItemsToAdd,
                            resultMessageList, cartBrand);
                        if (!tmp.Contains(items))
                        {
                            tmp.Add(items);
                        }
                    }
                    foreach (var items in assemblyNode.Items.OfType<AssemblyMiscToolsGroupViewModel>())
                    {
                        foreach (var items1 in items.Items.OfType<AssemblyMiscItemViewModel>())
                        {
                            AddToActualListAndGetResultMessageAsNeeded(items1, actualItemsToAdd,
                                resultMessageList, cartBrand);
                            if (!tmp.Contains(items1))
                            {
                                tmp.Add(items1);
                            }
                        }
                    }
                }
                else if (toolItemNode != null) //Tools' level, tool items
                {
                    if (!tmp.Contains(toolItemNode))
                    {
                        AddToActualListAndGetResultMessageAsNeeded(toolItemNode, actualItemsToAdd,
                                resultMessageList, cartBrand);
                    }
                }
                else if (miscGroup != null) //Spare parts at Misc' level, group slot
                {
                    // A selected misc group adds each of its misc items unless that item was
                    // already taken through its assembly.
                    foreach (var miscItemNode1 in miscGroup.Items.OfType<AssemblyMiscItemViewModel>())
                    {
                        if (!tmp.Contains(miscItemNode1))
                        {
                            AddToActualListAndGetResultMessageAsNeeded(miscItemNode1, actualItemsToAdd,
                                resultMessageList, cartBrand);
                        }
                    }
                }
                else if (miscItemNode != null) //items are all spareparts
                {
                    if (!tmp.Contains(miscItemNode))
                    {
                        AddToActualListAndGetResultMessageAsNeeded(miscItemNode, actualItemsToAdd,
                            resultMessageList, cartBrand);
                    }
                }
                else if (sparePartNode != null) //single spare part
                {
                    // Spare parts are not tracked in tmp; duplicates are stopped only by the
                    // Contains check in the callee.
                    AddToActualListAndGetResultMessageAsNeeded(sparePartNode, actualItemsToAdd,
                                resultMessageList, cartBrand);
                }
                else if (catalogItem != null)
                {
                    // Catalog items skip the brand and visibility checks and are added even if
                    // already present.
                    actualItemsToAdd.Add(catalogItem);
                }
            }
        }


        //Returns the list of actual items, and adds error message if any
        private void AddToActualListAndGetResultMessageAsNeeded(AssemblyNodeViewModel itemToCheck,
            List<AssemblyNodeViewModel> actualItemsToAdd,
            List<RequestResultMessageViewModel> resultMessageList, Brand firstItemBrand)
        {
            // Accepts the item only when it is cart-visible and its parent assembly's first brand
            // equals firstItemBrand; otherwise it writes an error message naming the parent and
            // the item.
            if (itemToCheck == null)
            {
                return;
            }

            AssemblyViewModel parent = FindParentAssembly(itemToCheck);

            // Items without a parent assembly are dropped without a message.
            if (parent == null)
            {
                return;//Definitely, this is something wrong with our data
            }

            if (itemToCheck.IsShoppingCartVisible)
            {
                if (firstItemBrand != parent.ToolAssembly.Info.Brands[0])
                {
                    // Example text: "Assembly1 -> Item2 - " followed by ProductNotOfSameBrand
                    // formatted with the cart brand.
                    string errorMessage = parent.Name + " -> " + itemToCheck.Name + " - " +
                                          string.Format(Resource.ProductNotOfSameBrand, firstItemBrand);
                    resultMessageList.Add(new RequestResultMessageViewModel(RequestResultMessageType.Error,
                        errorMessage));
                }
                else if (!actualItemsToAdd.Contains(itemToCheck))
                {
                    actualItemsToAdd.Add(itemToCheck);
                }
            }
            else
            {
                // Items that are not cart-visible are always rejected, whatever their brand.
                string errorMessage = parent.Name + " -> " + itemToCheck.Name + " - " +
                                      Resource.ECommerceNotSupported;
                resultMessageList.Add(new RequestResultMessageViewModel(RequestResultMessageType.Error,
                    errorMessage));
            }
        }

        /// <summary>
        /// Registers a new, empty order through the user's AddOrder. The status-changed-by name
        /// comes from the session user and stays empty when no session is available.
        /// </summary>
        public static IOrder CreateNewOrder(IUser user)
        {
            var service = ApplicationObjectsProvider.Instance.Get<ISession>();
            string statusChangedBy = string.Empty;

            if (service != null)
            {
                IUser currentUser = service.Info.User;
                statusChangedBy = currentUser.Info.FirstName + " " + currentUser.Info.LastName;
            }

            return user.UserECommerce.AddOrder(OrderInfoExtended.CreateOrderInfoExtended(string.Empty, string.Empty,
                string.Empty,
                user, statusChangedBy, null));
        }

        /// <summary>
        /// Returns the top-level assembly whose subtree contains targetChild at any depth, not the
        /// immediate parent, or null when none does. A top-level assembly passed in as the target
        /// itself is not matched.
        /// </summary>
        public AssemblyNodeViewModel FindParentRecursively(AssemblyNodeViewModel targetChild)
        {
            foreach (AssemblyViewModel topLevel in _parentViewModel.AssembliesCollection)
            {
                AssemblyNodeViewModel node = FindParentRecursivelyCore(topLevel.Items, targetChild);

                if (node != null)
                {
                    return topLevel;
                }
            }

            return null;
        }

        /// <summary>
        /// Depth-first search that returns the element of children lying on the path to
        /// targetChild, or null. Every child is cast to AssemblyNodeViewModel, so another
        /// KeyValueModel type would throw.
        /// </summary>
        private AssemblyNodeViewModel FindParentRecursivelyCore(IEnumerable<KeyValueModel> children,
            KeyValueModel targetChild)
        {
            foreach (AssemblyNodeViewModel item in children)
            {
                if (item == targetChild)
                {
                    return item;
                }

                AssemblyNodeViewModel deeper = FindParentRecursivelyCore(item.Items, targetChild);
                if (deeper != null)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Looks only at the direct Items of each top-level assembly, going up one or two levels
        /// depending on the node type. Assembly nodes, catalog items and any other type give null.
        /// </summary>
        public AssemblyViewModel FindParentAssembly(AssemblyNodeViewModel item)
        {
            if (item is AssemblyToolItemViewModel|| item is AssemblyMiscToolsGroupViewModel)
            {
                return
                    _parentViewModel.AssembliesCollection.FirstOrDefault(
                        parent => parent.Items.Contains(item));
            }

            if (item is SparePartViewModel)
            {
                var part = item as SparePartViewModel;
                // A spare part under a misc item goes up two levels, from misc item to misc group,
                // and the group must be a direct child of an assembly.
                if (part.Parent is AssemblyMiscItemViewModel)
                {
                    // If the misc item's parent is not a misc group, parentGroup is null and no
                    // assembly is found.
                    var parentGroup = (part.Parent as AssemblyMiscItemViewModel).Parent as AssemblyMiscToolsGroupViewModel;
                    return
                        _parentViewModel.AssembliesCollection.FirstOrDefault(
                            parent => parent.Items.Contains(parentGroup));

                }

                // Otherwise the spare part's own parent must be a direct child of an assembly.
                return
                    _parentViewModel.AssembliesCollection.FirstOrDefault(
                        parent => parent.Items.Contains(part.Parent));
            }

            if (item is AssemblyMiscItemViewModel)
            {
                var part = item as AssemblyMiscItemViewModel;
                return
                    _parentViewModel.AssembliesCollection.FirstOrDefault(
                        parent => parent.Items.Contains(part.Parent));
            }

            return null;
        }
    }
}
