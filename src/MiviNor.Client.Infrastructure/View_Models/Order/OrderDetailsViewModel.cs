/*
 * Builds the shopping cart tree for an order and reacts to edits made on its nodes. Assembly group
 * nodes hold one child node per order item, every node is wired to the quantity, part number and
 * price-refresh handlers, and item nodes pass their assembly-level messages up to their parents.
 * Quantity and part number edits save or update the order in the background, then on the
 * dispatcher blank the shown totals and record the edited item ids in
 * _orderItemsWithQuantityChanged. Those ids stay pending until a full or per-item price and
 * availability update succeeds, and a failed full update restores them from a backup set.
 */
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using MiviNor.Client.Infrastructure.Activities;
using MiviNor.Client.Infrastructure.Analytics;
using MiviNor.Client.Infrastructure.Commands;
using MiviNor.Client.Infrastructure.Controllers;
using MiviNor.Client.Infrastructure.Data;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Client.Infrastructure.Services;
using MiviNor.Client.Infrastructure.View_Interfaces.Order;
using MiviNor.Client.Infrastructure.View_Models.Core;
using MiviNor.Client.Infrastructure.ViewModels;
using MiviNor.Client.Infrastructure.Views;
using MiviNor.Common;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex.Exceptions;
using MiviNor.Data.eCommerce;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Mcd;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using MiviNor.Interface.eCommerce;
using MiviNor.Interface.Provider;

namespace MiviNor.Client.Infrastructure.View_Models.Order
{
    public partial class OrderDetailsViewModel : ActivityViewModel, IShoppingCartViewModel, ISelectableItems<ShoppingCartNodeViewModel>, IKeyboardCommandsProvider
    {
        /// <summary>
        /// Adds one group node per assembly id under parentNode, then adds parentNode to topNodes.
        /// parentNode is added to topNodes even when no group yields a node, so an empty grouping
        /// still leaves an empty parent in the tree.
        /// </summary>
        private void CreateAssembliesShoppingCartNode(IEnumerable<IGrouping<long, IOrderItemInfoExtended>> groupByAssemblyId, ShoppingCartNodeViewModel parentNode, ObservableCollection<ShoppingCartNodeViewModel> topNodes, IInventoryService inventoryService)
        {
            using (var e = groupByAssemblyId.GetEnumerator())
            {
                while (e.MoveNext())
                {
                    var group = e.Current;
                    var orderItemList = new List<IOrderItemInfoExtended>();
                    // Copies the group into a list. Count() and ElementAt(j) walk the grouping for
                    // each index, so this step can grow quadratically with the group size.
                    for (int j = 0; j < group.Count(); j++)
                    {
                        var orderItem = group.ElementAt(j);
                        orderItemList.Add(orderItem);
                    }

                    // A group with no items makes no node.
                    if (orderItemList.Count > 0)
                    {
                        // A group that has no matching node in the current tree starts expanded.
                        // For example, a new assembly id 42 gets IsExpanded true, and an existing
                        // node for 42 that the user collapsed keeps it collapsed after the
                        // rebuild.
                        var isExpanded = true;
                        if (ShoppingCartNodes != null)
                        {
                            var previousNode = ShoppingCartNodes.FirstOrDefault(tn => tn.AssemblyId == group.Key);
                            if (previousNode != null)
                            {
                                isExpanded = previousNode.IsExpanded;
                                previousNode.OnItemPartNumberUpdated += model_OnOrderItemPartNumberModified;
                                previousNode.OnItemQuantityUpdated += model_OnOrderItemQuantityModified;
                                previousNode.OnRefreshPnA += RefreshPnAHandler;
                                MakePnANull(previousNode);
                            }
                        }

                        var order = this.Order;
                        // Items without an assembly title are shown under the localized
                        // individual-items title.
                        var assemblyTitle = orderItemList[0].AssemblyTitle ?? Common.ClientLocalizableResources.Resource.IndividualItems;
                        var newParentNode = new ShoppingCartNodeViewModel(order, assemblyTitle, null, model_OnOrderItemQuantityModified, model_OnOrderItemPartNumberModified, _imageCacheService, _dataProvider, inventoryService, null, orderItemList, group.Key, parentNode, null)
                        {
                            IsExpanded = isExpanded
                        };

                        // Children are added before the new node gets its own handlers. Each child
                        // is wired separately in AddChildernNodes.
                        AddChildernNodes(newParentNode, orderItemList, order, model_OnOrderItemQuantityModified, model_OnOrderItemPartNumberModified, inventoryService);
                        newParentNode.OnItemQuantityUpdated += model_OnOrderItemQuantityModified;
                        newParentNode.OnItemPartNumberUpdated += model_OnOrderItemPartNumberModified;
                        newParentNode.OnRefreshPnA += RefreshPnAHandler;
                        MakePnANull(newParentNode);
                        // The new node was already given parentNode through its constructor, and
                        // this line also places it in parentNode.Children so the tree shows it.
                        parentNode.Children.Add(newParentNode);
                    }
                }
            }

            topNodes.Add(parentNode);
        }

        /// <summary>
        /// Creates one level-2 node per order item under parentNode. Each node carries the items
        /// that share its order number, brand and other-brand description.
        /// </summary>
        private void AddChildernNodes(ShoppingCartNodeViewModel parentNode, List<IOrderItemInfoExtended> nonFreeformItems, IOrder order, OrderItemModifiedEventHandler modelOnOrderItemQuantityModified, OrderItemModifiedEventHandler modelOnOrderItemPartNumberModified, IInventoryService inventoryService)
        {
            foreach (var oii in nonFreeformItems)
            {
                ShoppingCartNodeViewModel childNode = new ShoppingCartNodeViewModel(order, oii.CatalogNumber, oii, modelOnOrderItemQuantityModified, modelOnOrderItemPartNumberModified, _imageCacheService, _dataProvider, inventoryService, oii.OrderItemId, null, null, null, GetSiblingOrderItemInfo(oii))
                {
                    Parent = parentNode,
                    HierarchyLevel = 2,
                };
                // Parent is set in the initializer above because SetWarningAtParentNodeIfAny reads
                // childNode.Parent and childNode.Parent.Parent.
                SetWarningAtParentNodeIfAny(childNode, oii);
                childNode.OnItemQuantityUpdated += modelOnOrderItemQuantityModified;
                childNode.OnItemPartNumberUpdated += modelOnOrderItemPartNumberModified;
                childNode.OnRefreshPnA += RefreshPnAHandler;
                MakePnANull(childNode);
                parentNode.Children.Add(childNode);
            }
        }

        /// <summary>
        /// Set Warning And Errors At Parent Node.
        /// </summary>
        void SetWarningAtParentNodeIfAny(ShoppingCartNodeViewModel orderItemNode, IOrderItemInfoExtended orderItemObj)
        {
            // Assembly-level messages go to the item's parent node, and FreeformAssembly messages
            // go to the grandparent, which is skipped when there is none. Messages at any other
            // level are not copied upward.
            if (orderItemObj.Messages != null)
            {
                foreach (var messageKvP in orderItemObj.Messages)
                {
                    var level = messageKvP.Key;
                    switch (level)
                    {
                        case OrderItemMessageLevel.Assembly:
                            orderItemNode.Parent.HasErrorOrWarningsAtParentNode = true;
                            var msgvm = messageKvP.Value.ToOrderItemMessagesViewModels();
                            foreach (var messageViewModel in msgvm)
                            {
                                // Removes duplicates by message text only, so several children
                                // that report the same assembly message add it to the parent once.
                                if (orderItemNode.Parent.ErrorsAndWarningsAtParentLevel.All(x => x.Message != messageViewModel.Message))                               
                                    orderItemNode.Parent.ErrorsAndWarningsAtParentLevel.Add(messageViewModel);
                            }
                            break;
                        case OrderItemMessageLevel.FreeformAssembly:
                            if (orderItemNode.Parent.Parent != null)
                            {
                                orderItemNode.Parent.Parent.HasErrorOrWarningsAtParentNode = true;
                                var msgFreevm = messageKvP.Value.ToOrderItemMessagesViewModels();
                                foreach (var messageViewModel in msgFreevm)
                                {
                                    if (orderItemNode.Parent.Parent.ErrorsAndWarningsAtParentLevel.All(x => x.Message != messageViewModel.Message))
                                    
                                        orderItemNode.Parent.Parent.ErrorsAndWarningsAtParentLevel.Add(messageViewModel);
                                }                                   
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Asks the data provider to load catalogs only when the list has entries. The call is
        /// skipped if _dataProvider is null.
        /// </summary>
        void LoadBrandCatalogs(IList<Brand> brands, bool waitUntilAllBrandsLoaded = false)
        {
            if (brands.AnyOpt())
            {
                _dataProvider?.LoadBrandCatalogs(brands, waitUntilAllBrandsLoaded);
            }
        }

        /// <summary>
        /// Shares the order with the current user's workgroup, or unshares it, in the background.
        /// The busy text shown depends on value.
        /// </summary>
        void RequestIsSharedChange(bool value)
        {
            // Replaces the shared cancellation source, so this call and later background
            // operations each use their own token.
            _cancellationTokenSource = new CancellationTokenSource();
            this.ExecuteAsync(_cancellationTokenSource.Token, () =>
            {
                // The workgroup provider is fetched with Brand.None.
                var workgroupDataProvider = _context.GetProvider<IWorkgroupDataProvider>(Brand.None);

                var result = value
                    ? workgroupDataProvider.ShareOrderWithCurrentUserWorkgroup(this.Order.Info.OrderId)
                    : workgroupDataProvider.UnShareOrderFromCurrentUserWorkgroup(this.Order.Info.OrderId);

                return result;
            },
            (tok, res) =>
            {
                // The local IsShared flag changes only after the server reports success. On any
                // other result the flag keeps its old value and an error is shown through the
                // activity's job actions.
                if (res.CollaborationOperationResult == CollaborationOperationResult.Success)
                {
                    ((OrderInfoExtended)this.Order.Info).IsShared = value;
                    RaisePropertyChanged(() => IsShared);
                }
                else
                {
                    _activity.JobActions.ShowWorkgroupResultError(res);
                }
            },
            value ? Common.ClientLocalizableResources.Resource.SharingOrder : Common.ClientLocalizableResources.Resource.UnsharingOrder);
        }       
        
        /// <summary>
        /// Runs after a node reports a quantity change. It saves the whole order, then marks the
        /// listed item ids as waiting for new pricing.
        /// </summary>
        void model_OnOrderItemQuantityModified(long orderItemId, int quantity, string partOrderNumber, List<long> orderItemIds)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            // Focus-on-show stays off while the save runs. It is set back in the finally block
            // here, in the UI callback, and in the extra callback passed as the last argument.
            GetFocusOnShow = false;         
            this.ExecuteAsync(_cancellationTokenSource.Token, () =>
            {                
                try
                {
                    SaveOrder();
                    return true;
                }
                catch (ClientWebServiceException ex)
                {
                    // Only ClientWebServiceException is caught and handled here. It returns false,
                    // so the UI step below does nothing.
                    HandleECommerceException(ex);
                    return false;
                }
                finally
                {
                    GetFocusOnShow = true;
                }

            },
            (tok, result) =>
            {
                if (result)
                {
                    _dispatcherContext.Invoke(()=>
                    {
                        try
                        {
                            UpdatePriceAndAvailabilityCommand.RaiseCanExecuteChanged();
                            // The totals are blanked because they no longer match the new
                            // quantities until prices are fetched again.
                            MakeOrderTotalsNullOnUi();
                            RefreshSiblingOrderItemInfo(ShoppingCartNodes);
                            // Each edited id gets its node's price data reset and is added to the
                            // pending set that the price and availability update uses.
                            orderItemIds.ForEach(oii =>
                            {
                                ResetPriceInformation(oii);
                                _orderItemsWithQuantityChanged.Add(oii);
                            });                        
                            RaisePropertyChanged(() => CartItems);
                        }
                        finally
                        {
                            GetFocusOnShow = true;
                        }

                    });                    
                }
            },
            Common.ClientLocalizableResources.Resource.UpdatingQuantity,
                () => { GetFocusOnShow = true; }
            );
        }

        /// <summary>
        /// Refreshes the node for orderItemId through UpdateOrderItemInformation and returns it,
        /// which may be null. The quantity-update icon is shown only to users logged in to
        /// eCommerce whose account is one of the two checked types.
        /// </summary>
        private ShoppingCartNodeViewModel ResetPriceInformation(long orderItemId)
        {
            var orderItemNode = UpdateOrderItemInformation(orderItemId, false);
            if (IsUserLoggedToECommerce)
            {
                if (IsPELRITOSoltetorAccount || IsDalnovelCenterAccount)
                    orderItemNode?.ShowQuantityUpdateIcon();
            }

            return orderItemNode;
        }   

        /// <summary>
        /// Full price and availability refresh. It saves the order info and reloads the whole
        /// order.
        /// </summary>
        private void OnUpdatePriceAndAvailability(object obj)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            AppAnalyticsSession.Instance.AnalyticsManager.TrackEvent(AnalyticsActivityName.Start,
                AnalyticsActivityName.Cart, null, null);
            this.ExecuteAsync(_cancellationTokenSource.Token, () =>
            {
                try
                {                    
                    // The pending ids are copied and cleared before the save. If an exception is
                    // thrown, both catch blocks rebuild the pending set from this copy, so the
                    // user can still see which items need pricing.
                    _backupOrderItemsWithQuantityChanged = new HashSet<long>(_orderItemsWithQuantityChanged);
                    _orderItemsWithQuantityChanged.Clear();
                    SaveOrderInfo();
                    ReloadOrder(null);
                    return true;
                }
                catch (ClientWebServiceException ex)
                {
                    _orderItemsWithQuantityChanged = new HashSet<long>(_backupOrderItemsWithQuantityChanged);
                    HandleECommerceException(ex);
                    return false;
                }
                catch (Exception)
                {
                    _orderItemsWithQuantityChanged =new HashSet<long>(_backupOrderItemsWithQuantityChanged);
                    return false;
                }
            },
            (tok, result) =>
            {
                // On success the pending set and its backup are both emptied by
                // ResetOrderQuantityData.
                if (result)
                {
                    _dispatcherContext.Invoke(() =>
                    {
                        RaisePropertyChanged(() => SelectedShippingAddress);
                        RaisePropertyChanged(() => ShippingAddresses);
                        RefreshWarningAndErrors(this.Order);
                        ResetOrderQuantityData();
                    });
                }
            }, Common.ClientLocalizableResources.Resource.UpdatingPAndA);
        }

        /// <summary>
        /// The backup set is null until a full update has run once, so its Clear uses the
        /// null-conditional call.
        /// </summary>
        void ResetOrderQuantityData()
        {
            _orderItemsWithQuantityChanged.Clear();
            _backupOrderItemsWithQuantityChanged?.Clear();
        }

        /// <summary>
        /// Updates pricing for the given ids only, rebuilds the tree and totals, and then removes
        /// just those ids from the pending set.
        /// </summary>
        private void UpdatePriceAndAvailablitiy(List<long> orderItemIds)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            this.ExecuteAsync(_cancellationTokenSource.Token, () =>
            {
                try
                {
                    SaveOrderInfo();
                    Order.UpdateOrderItemWithLatestPricing(orderItemIds);
                    ShoppingCartNodes = CreateShopingCartNodes();
                    UpdateOrderFieldsAndTotals(Order.Info);
                    // This runs only after the save, pricing, rebuild and totals update all
                    // finish, so a failure leaves every id pending.
                    orderItemIds.ForEach(oid => { _orderItemsWithQuantityChanged.Remove(oid); });
                    return true;
                }
                catch (ClientWebServiceException ex)
                {
                    HandleECommerceException(ex);                    
                    return false;
                }
                catch (Exception)
                {                    
                    return false;
                }
            },
            (tok, result) =>
            {
                if (result)
                {
                    _dispatcherContext.Invoke(() =>
                    {
                        RaisePropertyChanged(() => SelectedShippingAddress);
                        RaisePropertyChanged(() => ShippingAddresses);

                        RefreshWarningAndErrors(Order);
                        RaisePropertyChanged(() => CartItems);
                        // Other items still wait for pricing, so the totals just computed are
                        // blanked again. For example, with pending {1, 2} and an update for [1],
                        // id 2 remains and the totals stay empty.
                        if (_orderItemsWithQuantityChanged.AnyOpt())
                        {
                            MakeOrderTotalsNullOnUi();
                        }
                        _currentNodeToRefresh = 0;
                    });                    
                }
            },
           Common.ClientLocalizableResources.Resource.UpdatingPAndA);
        }

        /// <summary>
        /// The update command is always enabled.
        /// </summary>
        private bool CanUpdatePriceAndAvailability(object obj)
        {
            return true;
        }

        /// <summary>
        /// Writes the backing fields directly, with empty strings and a decimal total of zero.
        /// RefreshProperties is then called once so the UI reads the cleared values together.
        /// </summary>
        private void MakeOrderTotalsNullOnUi()
        {
            _voucherCode = string.Empty;
            _orderTotalNetPrice = string.Empty;
            _shippingCosts = string.Empty;
            _taxes = string.Empty;
            _totalGrossPrice = string.Empty;
            _totalGrossPriceInDecimal = default(decimal);
            _paymentTerms = string.Empty;
            RefreshProperties();
        }
      
        /// <summary>
        /// Applies a new customer part number to the listed items on a plain Task, with start and
        /// completion reported through the async-action notifications.
        /// </summary>
        void model_OnOrderItemPartNumberModified(long orderItemId, int quantity, string partOrderNumber, List<long> orderItemIds)
        {
            NotifyAsyncActionStarted(Common.ClientLocalizableResources.Resource.UpdatingQuantityAndPricing);
            var scheduler = TaskScheduler.Default;
            var task = new Task(() =>
            {
                try
                {
                    // Every exception is caught and dropped here, so the task always runs to
                    // completion. This means the continuation, which is limited to
                    // OnlyOnRanToCompletion, always notifies completion and refreshes the part
                    // numbers.
                    Order.UpdateOrderItems(orderItemIds, partOrderNumber);                
                }          
                catch (Exception)
                {                
                }
                
            });

            task.ContinueWith((tk) =>
            {
                _dispatcherContext.Invoke(() =>
                {
                    NotifyAsyncActionCompleted();
                    RefreshCustomerPartNumber(orderItemIds);
                });                

            },CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, scheduler);

            // The task starts on this view model's TaskScheduler, while its continuation is queued
            // on the default scheduler and then moves to the dispatcher.
            task.Start(TaskScheduler);
        }

        /// <summary>
        /// Collects the order item ids to delete from the current selection. The hierarchy view
        /// passes each selected node to DeleteShoppingCartNode, and the items view takes every
        /// sibling id of each selected item.
        /// </summary>
        private HashSet<long> GetOrderItemIdsToDelete(bool deleteFromVm)
        {
            var itemsToDelete = new HashSet<long>();

            if (ViewType == FindView.HierarchyView)
            {               
                // ToList takes a snapshot, so changes made to SelectedItems during the loop don't
                // affect the iteration.
                var selectedItems = SelectedItems.ToList();
                foreach (var cartItem in selectedItems)
                {
                    DeleteShoppingCartNode(cartItem, itemsToDelete, deleteFromVm);
                }                
            }
            else
            {
                SelectedItemsInItemsView.ForEach(cartItem =>
                {
                    // Using a HashSet means two selected items that share siblings still add each
                    // id once.
                    cartItem.SiblingOrderItemInfos.ForEach(s => itemsToDelete.Add(s.OrderItemId));
                });
            }

            return itemsToDelete;
        }
        /// <summary>
        /// Walks the whole tree depth first and removes the deleted id from each node's sibling
        /// list.
        /// </summary>
        private void UpdateSiblingOrderItemInfo(long orderItemId, ObservableCollection<ShoppingCartNodeViewModel> shoppingCartNodes)
        {
            foreach (var cartItem in shoppingCartNodes)
            {
                cartItem.RemoveDeletedSiblingOrderItem(orderItemId);
                if (cartItem.Children.AnyOpt())
                {
                    UpdateSiblingOrderItemInfo(orderItemId, cartItem.Children);
                }
            }
        }
        /// <summary>
        /// Sets one total quantity for all the listed items, marks them as pending pricing and
        /// rebuilds the tree in the background. Only ClientWebServiceException is caught here.
        /// </summary>
        void TotalQunatityUpdateHandler(long orderItemId, int quantity, string partOrderNumber, List<long> orderItemIds)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            this.ExecuteAsync(_cancellationTokenSource.Token, () =>
            {
                try
                {                    
                    Order.UpdateOrderItemsTotalQuantity(orderItemIds, quantity);  
                    orderItemIds.ForEach(oii => { _orderItemsWithQuantityChanged.Add(oii); });
                    ShoppingCartNodes = CreateShopingCartNodes();
                    return true;
                }
                catch (ClientWebServiceException ex)
                {
                    HandleECommerceException(ex);
                    return false;
                }
            },
            (tok, result) =>
            {
                if (result)
                {
                    _dispatcherContext.Invoke(() =>
                    {
                        // The totals are blanked because the new quantities have not been priced
                        // yet.
                        MakeOrderTotalsNullOnUi();
                        RaisePropertyChanged(() => CartItems);
                    });                    
                }
            },
            Common.ClientLocalizableResources.Resource.UpdatingQuantity
            );
        }

        /// <summary>
        /// Returns new extended copies of every order item that has the same order number, brand
        /// and other-brand description as the given item, including that item itself. For items
        /// A(100, X), B(100, X) and C(200, X), the result for A is copies of A and B. It returns an
        /// empty list when nothing matches.
        /// </summary>
        private List<IOrderItemInfoExtended> GetSiblingOrderItemInfo(IOrderItemInfoExtended orderItemInfoExtended)
        {
            // The grouping and the extended copies are rebuilt for the whole order on every call,
            // even though only one group is returned.
            var groupByBrandandOrdernumber = this.Order.OrderItems.GroupBy(x => new { x.OrderNumber, x.Brand, x.OtherBrandDescription }).ToDictionary(g => g.Key, g => g.Select(i => OrderItemInfoExtended.CreateOrderItemInfoExtended(i, this.Order,i.Brand,i.OtherBrandDescription)).ToList());
            foreach (var oiiList in groupByBrandandOrdernumber)
            {
                if (oiiList.Key.Brand == orderItemInfoExtended.Brand && oiiList.Key.OrderNumber == orderItemInfoExtended.OrderNumber && oiiList.Key.OtherBrandDescription == orderItemInfoExtended.OtherBrandDescription)
                {
                    return oiiList.Value;
                }
            }

            return new List<IOrderItemInfoExtended>();
        }

        /// <summary>
        /// Walks the whole tree and recomputes sibling lists for nodes that already have one. A
        /// node whose new sibling list would be empty keeps its old list, and the walk recurses
        /// into Children for every node.
        /// </summary>
        private void RefreshSiblingOrderItemInfo(ObservableCollection<ShoppingCartNodeViewModel> shoppingCartNodeViewModels)
        {
            foreach (var cartItem in shoppingCartNodeViewModels)
            {
                if (cartItem.SiblingOrderItemInfos != null)
                {
                    var siblingOrderItemInfo = GetSiblingOrderItemInfo(cartItem.OrderItem);
                    if (siblingOrderItemInfo.AnyOpt())
                    {
                        cartItem.UpdateSiblingOrderItemInfo(siblingOrderItemInfo);
                    }
                }
                RefreshSiblingOrderItemInfo(cartItem.Children);
            }
        }
    }
}
