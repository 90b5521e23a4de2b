/*
 * Adds selected tree nodes to an e-commerce order. These can be assemblies, tool items, misc
 * items, spare parts, catalog items, tool library items or inventory nodes. Each public entry
 * point first calls CanProceedToAddItemsToCart, which rebuilds the helper's shared fields.
 * GetActualItemsToAdd filters the selection by shopping-cart visibility, removes duplicates,
 * gathers brands and writes error messages. GetItemIds then sorts the kept nodes into per-kind id
 * lists, and the total is checked against the configured item limit. AddItemsToCart must run after
 * that check in the same call, because it reads those fields to call the order's AddItemsToOrder
 * and turn failures into messages.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using MiviNor.Interface.eCommerce;
using MiviNor.Common.Core;
using MiviNor.Interface;
using MiviNor.Interface.PurchasingAccount;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.Enumerations.Constants;
using MiviNor.DataContracts;
using MiviNor.DataContracts.eCommerce;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.View_Models.Message;
using MiviNor.Client.Infrastructure.View_Models.Assemblies;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Assemblies.ToolLibrary;
using MiviNor.Client.Serializable.Api;
using MiviNor.Client.Infrastructure.View_Models;
using MiviNor.Data;
using MiviNor.Data.eCommerce;
using MiviNor.Client.Infrastructure.View_Models.Inventory;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Common.ClientLocalizableResources;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    public class OrderManagementHelper
    {
        private readonly IUser _user;
        private readonly IUserECommerce _userECommerce;
        private readonly IAssemblage _parentViewModel;
        /// <summary>
        /// Taken from the context once; only used to refresh the shopping cart count shown in the
        /// task menu bar.
        /// </summary>
        private IActivity _activity;
        private readonly MiviNor.Interface.IContext _context;

		/// <summary>
		/// Per-kind id lists sent to AddItemsToOrder. They are null until the first
		/// CanProceedToAddItemsToCart call and are replaced by GetItemIds on every call, so ids
		/// never carry over between calls.
		/// </summary>
		private List<IAddItemByIdContext> _toolItemIds;
		private List<IAddItemByIdContext> _miscItemIds;
		private List<IAddItemByIdContext> _sparePartObjectIds;
        private List<IAddItemByIdContext> _productObjectIds;
        private List<IInventoryItemInfo> _inventoryItemInfos;

        /// <summary>
        /// The filtered nodes from the last check. AddItemsToCart uses them to map failed tool
        /// assembly ids back to assembly titles.
        /// </summary>
        private List<AssemblyNodeViewModel> _actualItemsToAdd;
        /// <summary>
        /// Replaced with a new list on every check, so a list already handed to a caller is not
        /// cleared by a later call.
        /// </summary>
        private List<RequestResultMessageViewModel> _resultMessageList;

        /// <summary>
        /// The user e-commerce object is captured here. AddItemsToNewCart instead asks the context
        /// again for the user and for the e-commerce object that deletes orders.
        /// </summary>
        public OrderManagementHelper(MiviNor.Interface.IContext context, IAssemblage parentViewModel)
        {
            _context = context;
            _activity = _context.Get<IActivity>();
            _user = _context.GetUser();
            _userECommerce = _user.UserECommerce;
            _parentViewModel = parentViewModel;
        }

        /// <summary>
        /// Returns false for an empty selection or if any item has Brand.Invalid. Otherwise every
        /// non-null brand must equal the first item's brand. For example, [A, null, A] gives true,
        /// but [null, A] gives false, because the first brand is null and A differs from it.
        /// </summary>
        public bool AreItemsOfSameBrand(List<AssemblyNodeViewModel> itemsToCheck)
        {
            if (!itemsToCheck.AnyOpt())
            {
                return false;
            }

            var itemInValid = (itemsToCheck.FirstOrDefault(x => x.Brand == Brand.Invalid)) != null;

            if (itemInValid)
            {
                return false;
            }

            var firstItemBrand = itemsToCheck[0].Brand;

            var itemWithDifferentBrand = itemsToCheck.Any(x => x.Brand != null && x.Brand != firstItemBrand);
            if (itemWithDifferentBrand)
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Returns null, not an empty list, when there is no current order or nothing to add, so
        /// callers can tell that no attempt was made. An existing order is never deleted, so
        /// noItemWasAdded is ignored here.
        /// </summary>
        public List<RequestResultMessageViewModel> TryAddMultipleItemsToCurrentOrder(ItemOriginType originType, List<AssemblyNodeViewModel> itemsToAdd)
        {
            if (_userECommerce.CurrentOrder == null)
            {
                return null;
            }

            if (!itemsToAdd.AnyOpt())
            {
                return null;
            }

            var brands = _userECommerce.CurrentOrder.Info.Brands;
            // Items already in the order count toward the maximum checked in
            // CanProceedToAddItemsToCart.
            var cartItemCount = _userECommerce.GetOrderItemsCount(_userECommerce.CurrentOrder); 
            var proceed = CanProceedToAddItemsToCart(itemsToAdd, ref brands, cartItemCount);
            if (!proceed)
            {
                return _resultMessageList;
            }

            var noItemWasAdded = false;
            return AddItemsToCart(_userECommerce.CurrentOrder, originType, ref noItemWasAdded);
        }

        /// <summary>
        /// No existing count is passed, so only the new items are checked against the limit. Brands
        /// start empty and are filled from the selection. If any kept item carries Brand.Invalid,
        /// the messages are returned and no order is created.
        /// </summary>
        public List<RequestResultMessageViewModel> AddItemsToNewCart(ItemOriginType originType, List<AssemblyNodeViewModel> itemsToAdd)
        {
            var brands = new List<Brand>();
            var proceed = CanProceedToAddItemsToCart(itemsToAdd, ref brands);
            if (!proceed)
            {
                return _resultMessageList;
            }
            
            if (brands.Contains(Brand.Invalid))
            {
                return _resultMessageList;
            }

            var noItemWasAdded = false;
            // The order is created only after all checks pass, so a rejected selection leaves no
            // empty order behind.
            var newCart = CreateNewOrder(_context.GetUser());
            newCart.Info.Brands = brands;
            var result = AddItemsToCart(newCart, originType, ref noItemWasAdded);
            if (noItemWasAdded)
            {
                // The new order is removed again when the service accepted none of its items, so
                // no empty cart stays in the user's order list.
                _context.GetUserECommerce().DeleteOrder(newCart.Info);
            }

            return result;
        }

        /// <summary>
        /// The cart's Info is read immediately, so cart must not be null.
        /// </summary>
        public List<RequestResultMessageViewModel> AddItemsToSpecifiedCart(IOrder cart, ItemOriginType originType, List<AssemblyNodeViewModel> itemsToAdd)
        {
            var brands = cart.Info.Brands;

            var cartItemCount = _userECommerce.GetOrderItemsCount(cart);
            var proceed = CanProceedToAddItemsToCart(itemsToAdd, ref brands, cartItemCount);
            if (!proceed)
            {
                return _resultMessageList;
            }

            var noItemWasAdded = false;
            return AddItemsToCart(cart, originType, ref noItemWasAdded);
        }

        /// <summary>
        /// Works on the fields filled by the preceding CanProceedToAddItemsToCart call. The
        /// returned list may already hold filtering messages, for example about unsupported items,
        /// alongside any service failures added here.
        /// </summary>
        private List<RequestResultMessageViewModel> AddItemsToCart(IOrder cart, ItemOriginType originType, ref bool noItemWasAdded)
        {
            var anyItems = _toolItemIds.AnyOpt() ||
                            _miscItemIds.AnyOpt() ||
                            _sparePartObjectIds.AnyOpt() ||
                            _productObjectIds.AnyOpt() ||
                            _inventoryItemInfos.Any();

            if (!anyItems)
            {
                return _resultMessageList;
            }

            // A null result leaves the current order and the cart counter untouched. The message
            // list is still returned.
            var result = cart.AddItemsToOrder(originType, _toolItemIds, _miscItemIds, _sparePartObjectIds, _productObjectIds, _inventoryItemInfos);
            if (result != null)
            {
                // Each failed tool assembly id is matched to a parent assembly of the selected
                // items. The message reads "Title -> error". A failure whose assembly is not among
                // those parents adds no message.
                if (result.FailedForToolAssemblyIds.AnyOpt())
                {
                    // One parent lookup per selected item, so the same assembly can appear several
                    // times. FirstOrDefault below takes the first match.
                    var assemblies = _actualItemsToAdd
                                        .Select(item => AssemblyHelper.FindParentAssembly(item, _parentViewModel))
                                        .Where(parentAssembly => parentAssembly != null)
                                        .ToList();

                    foreach (var collaborationServiceResult in result.FailedForToolAssemblyIds)
                    {
                        var assembly = assemblies.FirstOrDefault(x => x.ToolAssembly.Info.Id == collaborationServiceResult.ToolAssemblyId);
                        if (assembly != null)
                        {
                            var message = DataHelper.GetCollaborationErrorMessage(collaborationServiceResult);
                            message = assembly.ToolAssembly.Info.Title + " -> " + message;
                            _resultMessageList.Add(new RequestResultMessageViewModel(RequestResultMessageType.Error, message));
                        }
                    }
                }

                // Any non-empty id-to-order-item mapping means at least one item went in. The
                // target cart then becomes the user's current order and is marked dirty, even when
                // a specified or new cart was used.
                if (result.ToolItemIdToOrderItemId.AnyOpt() ||
                    result.MiscItemIdToOrderItemId.AnyOpt() ||
                    result.SparePartObjectIdToOrderItemId.AnyOpt() ||
                    result.ProductObjectIdToOrderItemId.AnyOpt() ||
                    result.InventoryItemToOrderItemId.AnyOpt())
                {
                    _userECommerce.CurrentOrder = cart;
                    _userECommerce.CurrentOrder.IsDirty = true;
                }
                else
                {
                    // Signals AddItemsToNewCart to delete the order it just created.
                    noItemWasAdded = true;
                }

                // Runs whenever the service returned a result, including when nothing was added,
                // so the counter always shows the order's reported count.
                _activity.TaskMenuBar.UpdateShoppingCartToolsCount(result.OrderItemCount);
            }

            return _resultMessageList;
        }

        /// <summary>
        /// Resets the node and message fields, filters the selection, builds the id lists and then
        /// applies two gates: at least one id, and no more than the configured maximum. The "no
        /// supported brands" message from filtering does not stop the add by itself. For example,
        /// with 95 items in the cart, a limit of 100, 4 tool ids and 2 misc ids, the total is 101
        /// and an error is returned. A total of exactly 100 is allowed.
        /// </summary>
        private bool CanProceedToAddItemsToCart(List<AssemblyNodeViewModel> itemsToAdd, ref List<Brand> brands, int cartItemCount = 0)
        {
            _actualItemsToAdd = new List<AssemblyNodeViewModel>();
            _resultMessageList = new List<RequestResultMessageViewModel>();

            GetActualItemsToAdd(itemsToAdd, _actualItemsToAdd, _resultMessageList, ref brands);
            GetItemIds(_actualItemsToAdd);

            var anyItems = _toolItemIds.Any() ||
                            _miscItemIds.Any() ||
                            _sparePartObjectIds.Any() ||
                            _productObjectIds.Any() ||
                            _inventoryItemInfos.Any();

            if (!anyItems)
            {
                return false;
            }

            var applicationConfigurationInterface = _context.Get<IApplicationConfiguration>();
            // Counts ids, not selected nodes. A catalog item adds one id per child, and an
            // assembly contributes each tool and each misc item.
            var totalItemsToAdd = cartItemCount + _toolItemIds.Count + _miscItemIds.Count + _sparePartObjectIds.Count + _productObjectIds.Count + _inventoryItemInfos.Count;

            if (totalItemsToAdd > applicationConfigurationInterface.MaxAllowedECommerceItems)
            {
                var message = string.Format(Resource.CannotAddMoreItemsToShoppingCart, applicationConfigurationInterface.MaxAllowedECommerceItems);
                _resultMessageList.Add(new RequestResultMessageViewModel(RequestResultMessageType.Error, message));
                return false;
            }

            return true;
        }

        /// <summary>
        /// The lists are recreated before filling. Nodes of types not listed in the type check are
        /// ignored.
        /// </summary>
        private void GetItemIds(List<AssemblyNodeViewModel> actualItemsToAdd)
        {
            _toolItemIds = new List<IAddItemByIdContext>();
            _miscItemIds = new List<IAddItemByIdContext>();
            _sparePartObjectIds = new List<IAddItemByIdContext>();
            _productObjectIds = new List<IAddItemByIdContext>();
            _inventoryItemInfos = new List<IInventoryItemInfo>();

            foreach (var itemToAdd in actualItemsToAdd)
            {
                var assemblyNode = itemToAdd as AssemblyViewModel;
                var isNodeToAdd = itemToAdd is AssemblyToolItemViewModel ||
                                    itemToAdd is SparePartViewModel ||
                                    itemToAdd is AssemblyMiscItemViewModel ||
                                    itemToAdd is AssemblyMiscToolsGroupViewModel ||
                                    itemToAdd is CatalogToolItemViewModel ||
                                    itemToAdd is ToolLibraryItemViewModel ||
                                    itemToAdd is InventoryNodeViewModel;

                if (assemblyNode != null)
                {
                    GetItemIdsFromAssembly(assemblyNode);
                }

                else if (isNodeToAdd)
                {
                    GetItemIdsFromOtherNodes(itemToAdd);
                }
            }
        }

        /// <summary>
        /// Takes each tool item and the assembly's misc tools group. SingleOrDefault throws if the
        /// assembly holds more than one group; with none it returns null, which
        /// GetItemIdsFromOtherNodes ignores.
        /// </summary>
        private void GetItemIdsFromAssembly(AssemblyViewModel assemblyNode)
        {
            if (assemblyNode?.Items == null || assemblyNode.Items.Count == 0)
            {
                return;
            }

            var allOfTypeAssemblyToolItemViewModel = assemblyNode.Items.OfType<AssemblyToolItemViewModel>().ToList();
            allOfTypeAssemblyToolItemViewModel.ForEach(GetItemIdsFromOtherNodes);

            var allOfTypeAssemblyMiscToolsGroupViewModel = assemblyNode.Items.OfType<AssemblyMiscToolsGroupViewModel>().SingleOrDefault();
            GetItemIdsFromOtherNodes(allOfTypeAssemblyMiscToolsGroupViewModel);
        }

        /// <summary>
        /// The first matching type in the if-chain decides the list. The node's customer part
        /// number is copied onto each entry it creates, except for catalog children, which use
        /// their own.
        /// </summary>
        private void GetItemIdsFromOtherNodes(AssemblyNodeViewModel nodeToAdd)
        {
            if (nodeToAdd == null)
            {
                return;
            }

            var nodeTool = nodeToAdd as AssemblyToolItemViewModel;
            var nodeTemplateTool = nodeToAdd as AssemblyMiscItemViewModel;
            var nodeSparePart = nodeToAdd as SparePartViewModel;
            var nodeTemplateToolsGroup = nodeToAdd as AssemblyMiscToolsGroupViewModel;
            var nodeCatalogFolderItem = nodeToAdd as CatalogToolItemViewModel;
            var nodeTrackingToolItem = nodeToAdd as ToolLibraryItemViewModel;
            var nodeInventory = nodeToAdd as InventoryNodeViewModel;
            var customerPartNumberForDisplayOnly = nodeToAdd.CustomerPartNumber;

            if (nodeTool != null)
            {
                // Tool items are identified by their assembly tool item id and carry no brand.
                _toolItemIds.Add(new AddItemByIdContext
                {
                    Id = nodeTool.AssemblyToolItemId,
                    CustomerPartNumberForDisplayOnly = customerPartNumberForDisplayOnly
                });
            }
            else if (nodeTemplateTool != null)
            {
                _miscItemIds.Add(new AddItemByIdContext
                {
                    Id = nodeTemplateTool.ItemInfo.Id,
                    CustomerPartNumberForDisplayOnly = customerPartNumberForDisplayOnly
                });
            }
            else if (nodeSparePart != null)
            {
                // A null spare part brand becomes the enum's default value through
                // GetValueOrDefault.
                _sparePartObjectIds.Add(new AddItemByIdContext
                {
                    Id = nodeSparePart.PartItem.ID,
                    Brand = nodeSparePart.Brand.GetValueOrDefault(),
                    CustomerPartNumberForDisplayOnly = customerPartNumberForDisplayOnly
                });
            }
            else if (nodeCatalogFolderItem != null)
            {
                // Only the children are added, not the catalog node itself. Each child is cast to
                // CatalogToolItemViewModel, so a child of another type throws
                // InvalidCastException.
                nodeCatalogFolderItem.Items.Select(x => (CatalogToolItemViewModel)x).ToList().ForEach((item) =>
                {
                    _productObjectIds.Add(new AddItemByIdContext
                    {
                        Id = item.ObjectId,
                        Brand = item.Brand.GetValueOrDefault(),
                        CustomerPartNumberForDisplayOnly = item.CustomerPartNumber
                    });
                });
            }
            else if (nodeTemplateToolsGroup != null)
            {
                // A misc tools group expands to all its misc items, and they share the group's
                // customer part number.
                _miscItemIds?.AddRange(nodeTemplateToolsGroup.Items.OfType<AssemblyMiscItemViewModel>()
                    .Select(misc => new AddItemByIdContext
                    {
                        Id = misc.ItemInfo.Id,
                        CustomerPartNumberForDisplayOnly = customerPartNumberForDisplayOnly

                    }));
            }
            else if (nodeTrackingToolItem != null)
            {
                _productObjectIds.Add(new AddItemByIdContext
                {
                    Id = nodeTrackingToolItem.ToolProductInfoExt.ObjectId,
                    Brand = nodeTrackingToolItem.ToolProductInfoExt.Brand,
                    CustomerPartNumberForDisplayOnly = customerPartNumberForDisplayOnly
                });
            }
            else if (nodeInventory != null)
            {
                // Inventory nodes pass their item info object as is, not an id.
                _inventoryItemInfos.Add(nodeInventory.ItemInfo);
            }
        }
        
        /// <summary>
        /// Turns the raw selection into the list of nodes to add. It writes a message for each node
        /// that cannot be added, and collects brands into cartBrands. cartBrands is passed by ref
        /// because the assembly branch replaces the list.
        /// </summary>
        private void GetActualItemsToAdd(List<AssemblyNodeViewModel> itemsToScan, List<AssemblyNodeViewModel> actualItemsToAdd, List<RequestResultMessageViewModel> resultMessageList, ref List<Brand> cartBrands)
        {
            if (itemsToScan == null)
            {
                return;
            }

            // Records tool and misc items already taken from an assembly. A later separate
            // selection of the same item is then skipped instead of producing a second
            // not-supported message. Visible duplicates are removed anyway by the Contains check
            // in AddToActualListAndGetResultMessageAsNeeded.
            var allMallToObjectIds = new List<AssemblyNodeViewModel>();

            foreach (var itemToAdd in itemsToScan)
            {
                var assemblyNode = itemToAdd as AssemblyViewModel;
                var toolNode = itemToAdd as AssemblyToolItemViewModel;
                var sparePartNode = itemToAdd as SparePartViewModel;
                var toolsGroupNode = itemToAdd as AssemblyMiscToolsGroupViewModel;
                var templateToolNode = itemToAdd as AssemblyMiscItemViewModel;

                if (assemblyNode != null)
                {
                    foreach (var tool in assemblyNode.Items.OfType<AssemblyToolItemViewModel>())
                    {
                        AddToActualListAndGetResultMessageAsNeeded(tool, actualItemsToAdd, resultMessageList, cartBrands);
                        if (!allMallToObjectIds.Contains(tool))
                        {
                            allMallToObjectIds.Add(tool);
                        }
                    }

                    foreach (var toolsGroup in assemblyNode.Items.OfType<AssemblyMiscToolsGroupViewModel>())
                    {
                        foreach (var item in toolsGroup.Items.OfType<AssemblyMiscItemViewModel>())
                        {
                            AddToActualListAndGetResultMessageAsNeeded(item, actualItemsToAdd, resultMessageList, cartBrands);
                            if (!allMallToObjectIds.Contains(item))
                            {
                                allMallToObjectIds.Add(item);
                            }
                        }
                    }

                    // Union builds a new list without duplicates. After an assembly, cartBrands no
                    // longer refers to the caller's original list, and the ref parameter hands the
                    // new list back.
                    cartBrands = cartBrands.Union(assemblyNode.Brands).ToList();
                }
                else if (toolNode != null)
                {
                    if (!allMallToObjectIds.Contains(toolNode))
                    {
                        AddToActualListAndGetResultMessageAsNeeded(toolNode, actualItemsToAdd, resultMessageList, cartBrands);
                    }
                }
                else if (toolsGroupNode != null)
                {
                    foreach (var item in toolsGroupNode.Items.OfType<AssemblyMiscItemViewModel>())
                    {
                        if (!allMallToObjectIds.Contains(item))
                        {
                            AddToActualListAndGetResultMessageAsNeeded(item, actualItemsToAdd, resultMessageList, cartBrands);
                        }
                    }
                }
                else if (templateToolNode != null)
                {
                    if (!allMallToObjectIds.Contains(templateToolNode))
                    {
                        AddToActualListAndGetResultMessageAsNeeded(templateToolNode, actualItemsToAdd, resultMessageList, cartBrands);
                    }
                }
                else if (sparePartNode != null)
                {
                    // Spare parts are matched by brand plus part id rather than by reference. Two
                    // view models for part 7 of brand A therefore count once, while part 7 of
                    // brand A and of brand B count twice.
                    var alreadyExists = actualItemsToAdd.OfType<SparePartViewModel>()
                                                        .Any(x => x.Brand == sparePartNode.Brand && x.PartItem.ID == sparePartNode.PartItem.ID);
                    if (!alreadyExists)
                    {
                        AddToActualListAndGetResultMessageAsNeeded(sparePartNode, actualItemsToAdd, resultMessageList, cartBrands);
                    }
                }
                else
                {
                    // Remaining node kinds, such as catalog, tool library and inventory nodes,
                    // only pass the visibility check.
                    AddToActualListAndGetResultMessageAsNeeded(itemToAdd, actualItemsToAdd, resultMessageList, cartBrands);
                }
            }

            // Adds a general error when no brand was gathered at all. Whether to continue is
            // decided by the caller's id and limit checks.
            if (!cartBrands.AnyOpt())
            {
                resultMessageList.Add(new RequestResultMessageViewModel(RequestResultMessageType.Error,
                    Resource.ECommerceNotSupportedOrObsoleteProductForSelectedProducts));
            }
        }

        /// <summary>
        /// A visible node is added once, by reference, and its brand is recorded once. That brand
        /// can be Brand.Invalid, which AddItemsToNewCart checks for. A hidden node yields "Parent
        /// -&gt; Item - text" when a parent assembly is found, otherwise "Item - text".
        /// </summary>
        private void AddToActualListAndGetResultMessageAsNeeded(AssemblyNodeViewModel itemToCheck, List<AssemblyNodeViewModel> actualItemsToAdd, List<RequestResultMessageViewModel> resultMessageList, List<Brand> brands)
        {
            if (itemToCheck == null)
            {
                return;
            }

            var parent = AssemblyHelper.FindParentAssembly(itemToCheck, _parentViewModel);

            if (itemToCheck.IsShoppingCartVisible)
            {
                if (!actualItemsToAdd.Contains(itemToCheck))
                {
                    actualItemsToAdd.Add(itemToCheck);
                }

                if (itemToCheck.Brand != null)
                {
                    if (!brands.Contains(itemToCheck.Brand.GetValueOrDefault()))
                    {
                        brands.Add(itemToCheck.Brand.Value);
                    }
                }				
            }
            else
            {
                string message;
                if (parent != null)
                {
                    message = parent.Name + " -> " + itemToCheck.Name + " - " + Resource.ECommerceNotSupported;
                }
                else
                {
                    message = itemToCheck.Name + " - " + Resource.ECommerceNotSupported;
                }

                resultMessageList.Add(new RequestResultMessageViewModel(RequestResultMessageType.Error, message));
            }
        }

        /// <summary>
        /// The display name comes from the application-wide session's user ("First Last"), or is
        /// empty without a session. The order itself is added to the given user's e-commerce
        /// object, with empty strings for the other three info values.
        /// </summary>
        public static IOrder CreateNewOrder(MiviNor.Interface.IUser user)
        {
            var session = ApplicationObjectsProvider.Instance.Get<ISession>();
            var username = string.Empty;
            if (session != null)
            {
                var currentUser = session.Info.User;
                username = currentUser.Info.FirstName + " " + currentUser.Info.LastName;
            }
            
            return user.UserECommerce.AddOrder(OrderInfoExtended.CreateOrderInfoExtended(string.Empty, string.Empty, string.Empty, user, username));
        }
    }
}
