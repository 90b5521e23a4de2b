// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// ECommerce.svc — the user's carts (orders) and their items, kept in ServerState; prices from catalogue.xml; carts exported
// as a plain Excel file, and a quote sent as a plain PDF to an address (recorded in ServerState.Mail: no mail leaves here).
// No payment can be taken here: no purchasing account is validated unless a test's own call (ServerState.ValidatePurchasingAccount) takes it as valid,
// and only an order signed in with such an account (sold-to and ship-to from it) is placed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MiviNor.Common.Core;
using MiviNor.DataContracts;
using MiviNor.DataContracts.eCommerce;
using MiviNor.DataContracts.PurchasingAccount;
using MiviNor.DataContractsInterface.eCommerce;
using MiviNor.DataContractsInterface.PurchasingAccount;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;

namespace MiviNorServer
{
    public static class ECommerceService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            void Add(string method, Func<Call, UserAccount, object> handler) =>
                router.Add("ECommerce", method, call => { lock (state) return handler(call, state.RequireUser(call)); });

            Add("ListCurrentUserOrders", (call, user) => state.Orders.Where(o => o.OwnedBy == user.Info.EmailAddress).Select(Base).ToList());
            Add("CreateOrder", (call, user) =>
            {
                var cart = NewCart(state, user, call.Arg(ArgumentNames.Description), Brands(call));
                cart.Description = call.Arg(ArgumentNames.Description);
                cart.PurchaseOrderNo = call.Arg(ArgumentNames.PurchaseOrderNo);
                cart.CustomerContact = call.Arg(ArgumentNames.CustomerContact);
                return cart.OrderId;
            });
            // One new cart holds the items of the carts merged (in the order given); they are removed only when asked.
            Add("MergeOrders", (call, user) =>
            {
                var carts = Ids(call.Arg(ArgumentNames.OrderIds)).Select(id => Order(state, user, id)).ToList();
                var merged = NewCart(state, user, null, carts.SelectMany(c => c.Brands).Distinct().ToList());
                Take(merged, carts.SelectMany(c => c.OrderItems));
                RemoveIfAsked(state, call, carts);
                return merged.OrderId;
            });
            // Each brand's items of each cart go to a new cart of their own, named after the cart and the brand (as the catalogue names it).
            Add("SplitOrders", (call, user) =>
            {
                var carts = Ids(call.Arg(ArgumentNames.OrderIds)).Select(id => Order(state, user, id)).ToList();
                var split = carts.SelectMany(cart => cart.OrderItems.GroupBy(i => i.Brand).Select(brand =>
                {
                    var name = catalogue.Nodes.FirstOrDefault(b => b.ParentId == 0 && b.Brand == brand.Key)?.Name ?? brand.Key.ToString();
                    var part = NewCart(state, user, cart.Title + " (" + name + ")", new List<Brand> { brand.Key });
                    Take(part, brand);
                    return part.OrderId;
                }).ToList()).ToList();
                RemoveIfAsked(state, call, carts);
                return split;
            });
            // Each cart goes, as a new open cart with its items, to the registered user of the address, who finds it among
            // their carts; an address of no user is "user not found", as the client lists it to be invited. The client's cart
            // management sends in its own mode (McmTab, its Transfer button, after which it closes the sender's current cart):
            // the cart moves to the receiver; only a plain copy (SendCopy) leaves it with the sender too.
            Add("SendOrders", (call, user) =>
            {
                var receiver = state.FindByEmail(call.Arg(ArgumentNames.EmailAddress));
                var copyOnly = call.Arg(ArgumentNames.SendOrderMode) == SendOrderMode.SendCopy.ToString();
                return Ids(call.Arg(ArgumentNames.OrderIds)).Select(id => Order(state, user, id)).Select(cart =>
                {
                    if (receiver == null)
                        return new SendOrderResult { SentOrderId = cart.OrderId, OrderOperationResult = OrderOperationResult.UserNotFound };
                    var sent = Copied(state, cart, receiver, cart.Title);
                    if (!copyOnly)
                        state.Orders.Remove(cart);
                    return new SendOrderResult { SentOrderId = cart.OrderId, OrderId = sent.OrderId, OrderOperationResult = OrderOperationResult.Success };
                }).ToList();
            });
            Add("UpdateOrder", (call, user) =>
            {
                var order = Order(state, call, user, call.Arg(ArgumentNames.OrderId));
                order.PurchaseOrderNo = call.Arg(ArgumentNames.PurchaseOrderNo) ?? order.PurchaseOrderNo;
                order.Description = call.Arg(ArgumentNames.Description) ?? order.Description;
                order.CustomerContact = call.Arg(ArgumentNames.CustomerContact) ?? order.CustomerContact;
                order.Title = call.Arg(ArgumentNames.Title) ?? order.Title;
                order.DateModified = DateTime.UtcNow;
                return true;
            });
            Add("RemoveOrder", (call, user) => state.Orders.Remove(Order(state, call, user, call.Arg(ArgumentNames.OrderId))));
            // Each asked item's availability at each warehouse of its brand: available where its availableAt names the warehouse.
            Add("GetGlobalAvailability", (call, user) => Ids(call.Arg(ArgumentNames.ObjectIds)).Select(id => catalogue.Items.FirstOrDefault(i => i.Id == id)).Where(i => i != null)
                .Select(i => new ItemGlobalAvailability { ObjectId = i.Id, Brand = i.Brand, OrderNumber = i.Values.GetValueOrDefault("partNumber"),
                    GlobalAvailabilities = catalogue.Nodes.First(b => b.ParentId == 0 && b.Brand == i.Brand).Values.GetValueOrDefault("warehouses", "").Split(',', StringSplitOptions.RemoveEmptyEntries)
                        .Select(w => (IGlobalAvailability)new GlobalAvailability { Location = w, IsAvailable = i.Values.GetValueOrDefault("availableAt", "").Split(',').Contains(w) }).ToList() }).ToList());
            Add("RemoveOrders", (call, user) => Ids(call.Arg(ArgumentNames.OrderIds)).Select(id =>
            {
                var order = state.Orders.FirstOrDefault(o => o.OrderId == id && o.OwnedBy == user.Info.EmailAddress);
                return new DeleteOrderResult { OrderId = id, OrderOperationResult = order != null && state.Orders.Remove(order) ? OrderOperationResult.Success : OrderOperationResult.NotCurrentUserOrder };
            }).ToList());
            Add("CopyOrder", (call, user) =>
            {
                var order = Order(state, call, user, call.Arg(ArgumentNames.OrderId));
                return Copied(state, order, user, order.Title + " (copy)").OrderId;
            });
            Add("AddMaterialNumberToOrder", (call, user) =>
            {
                var order = Order(state, call, user, call.Arg(ArgumentNames.OrderId));
                var number = call.Arg(ArgumentNames.MaterialNumber);
                var quantity = int.Parse(call.Arg(ArgumentNames.Quantity) ?? "1", CultureInfo.InvariantCulture);
                if (string.IsNullOrWhiteSpace(number))
                    throw ServiceFault.Argument(ArgumentNames.MaterialNumber, "No material number is given.");
                if (quantity <= 0)
                    throw ServiceFault.Argument(ArgumentNames.Quantity, "The quantity must be at least 1.");
                var item = catalogue.Items.FirstOrDefault(i => string.Equals(i.Values.GetValueOrDefault("partNumber"), number, StringComparison.OrdinalIgnoreCase));
                return AddItem(order, item, OrderItemType.MaterialNumber, number, quantity, Brands(call).FirstOrDefault(), call.Arg(ArgumentNames.OtherBrandDescription));
            });
            Add("AddToolItemToOrder", (call, user) =>
            {
                var order = Order(state, call, user, call.Arg(ArgumentNames.OrderId));
                var item = catalogue.Items.FirstOrDefault(i => i.Id.ToString() == call.Arg(ArgumentNames.ToolItemId))
                    ?? throw ServiceFault.Argument(ArgumentNames.ToolItemId, "There is no tool item " + call.Arg(ArgumentNames.ToolItemId) + ".");
                return AddItem(order, item, OrderItemType.ToolItem, item.Values["partNumber"], 1, item.Brand, null);
            });
            // Catalogue items by id (tool items, products); each becomes an item of the cart.
            Add("AddItemsToOrder", (call, user) =>
            {
                var request = call.Read<AddItemsToOrderContext>();
                var order = Order(state, user, request.OrderId);
                // A tool item of one of the user's assemblies stands for its catalogue item.
                var assemblyItems = state.ToolAssemblies.Where(a => a.Owner == user && !a.Purged).SelectMany(a => a.Items).ToList();
                var ids = (request.ToolItemIds ?? new List<long>()).Concat((request.ToolItems ?? new List<AddItemByIdContext>()).Select(i => i.Id))
                    .Select(id => assemblyItems.FirstOrDefault(i => i.Id == id)?.ObjectId ?? id)
                    .Concat((request.Products ?? new List<AddItemByIdContext>()).Select(i => i.Id))
                    .Concat((request.ProductObjectIds ?? new Dictionary<Brand, List<long>>()).SelectMany(p => p.Value));
                var added = new Dictionary<long, long>();
                foreach (var id in ids)
                {
                    var item = catalogue.Items.FirstOrDefault(i => i.Id == id) ?? throw ServiceFault.Argument(ArgumentNames.ToolItemId, "There is no tool item " + id + " in the catalogue.");
                    added[id] = AddItem(order, item, OrderItemType.ToolItem, item.Values["partNumber"], 1, item.Brand, null);
                }
                return new AddItemsToOrderResult { OrderId = order.OrderId, OrderTitle = order.Title, OperationResult = OrderOperationResult.Success,
                    ToolItemIdToOrderItemId = added, OrderItemCount = order.OrderItems.Count() };
            });
            Add("RemoveOrderItem", (call, user) => RemoveItem(state, user, long.Parse(call.Arg(ArgumentNames.OrderItemId))));
            Add("RemoveOrderItems", (call, user) => Ids(call.Arg(ArgumentNames.OrderItemIds)).Select(id => new DeleteOperationResult
                { Id = id, OperationResultEnum = RemoveItem(state, user, id) ? DeleteOperationResultEnum.Success : DeleteOperationResultEnum.DeletionFailed }).ToList());
            Add("UpdateOrderItemQuantity", (call, user) => UpdateItem(state, user, call, null));
            Add("UpdateOrderItem", (call, user) => UpdateItem(state, user, call, call.Arg(ArgumentNames.PartNo)));
            // The items of one cart row (one order number) together take the quantity: the first takes what the others do not hold.
            Add("UpdateOrderItemsTotalQuantity", (call, user) =>
            {
                var ids = Ids(call.Arg(ArgumentNames.OrderItemIds)).ToList();
                int quantity = int.Parse(call.Arg(ArgumentNames.Quantity), CultureInfo.InvariantCulture);
                var order = state.Orders.FirstOrDefault(o => o.OwnedBy == user.Info.EmailAddress && o.OrderItems.Any(i => ids.Contains(i.OrderItemId)))
                    ?? throw ServiceFault.Argument(ArgumentNames.OrderItemIds, "There is no cart item " + string.Join(", ", ids) + " of this user.");
                var items = order.OrderItems.Where(i => ids.Contains(i.OrderItemId)).ToList();
                var others = items.Skip(1).Sum(i => i.Quantity);
                if (quantity - others < 1)
                    throw ServiceFault.Argument(ArgumentNames.Quantity, "The quantity must be at least " + (others + 1).ToString(CultureInfo.InvariantCulture) + ".");
                items[0].Quantity = quantity - others;
                Price(order, order.OrderItems.ToList());
                return Result(order, true);
            });
            // The customer's own part number of a cart row's items (none when the client sends none).
            Add("UpdateOrderItems", (call, user) =>
            {
                var ids = Ids(call.Arg(ArgumentNames.OrderItemIds)).ToList();
                var order = state.Orders.FirstOrDefault(o => o.OwnedBy == user.Info.EmailAddress && o.OrderItems.Any(i => ids.Contains(i.OrderItemId)))
                    ?? throw ServiceFault.Argument(ArgumentNames.OrderItemIds, "There is no cart item " + string.Join(", ", ids) + " of this user.");
                foreach (var item in order.OrderItems.Where(i => ids.Contains(i.OrderItemId)))
                    item.PartNo = call.Arg(ArgumentNames.PartNo);
                order.DateModified = DateTime.UtcNow;
                return Result(order, true);
            });
            Add("GetOrderItemCount", (call, user) => Order(state, call, user, call.Arg(ArgumentNames.OrderId)).OrderItems.Count());
            Add("GetToolItemsInOrder", (call, user) => Order(state, call, user, call.Arg(ArgumentNames.OrderId)).OrderItems
                .Where(i => i.OrderItemType == OrderItemType.ToolItem).Select(i => i.AssemblyToolItemId).ToList());
            Add("GetOrderInfo", (call, user) => Result(Order(state, user, call.Read<ECommerceServiceRequestContext>().OrderId), true));
            Add("GetOrderInfoForReview", (call, user) => Result(Order(state, user, call.Read<ECommerceServiceRequestContext>().OrderId), true));
            Add("PopulatePriceAndAvailability", (call, user) => Order(state, user, call.Read<ECommerceServiceRequestContext>().OrderId) != null);
            // Nothing can be paid here, so an order is placed only on a purchasing account the test took as valid, to its sold-to account.
            Add("SubmitOrder", (call, user) =>
            {
                var request = call.Read<ECommerceServiceRequestContext>();
                var order = Order(state, user, request.OrderId);
                if (SignedInAccount(request, user) == null || order.RecipientInfo == null || !order.OrderItems.Any())
                    return Result(order, false, "No payment can be taken, so the order is not placed.");
                order.Status = OrderStatus.Submitted;
                order.DateModified = DateTime.UtcNow;
                return Result(order, true);
            });
            Add("RequestQuote", (call, user) =>
            {
                var request = call.Read<ECommerceServiceRequestContext>();
                var order = Order(state, user, request.OrderId);
                if (!order.OrderItems.Any())
                    return Result(order, false, "The cart has no items to quote.");
                order.Status = OrderStatus.QuoteRequested;
                order.ConfirmationEmail = request.EmailAddressToSendDocTo ?? user.Info.EmailAddress;
                return Result(order, true);
            });
            // The chosen carts' items as one table; the quote file of one, as a message with it attached to the address given.
            Add("ExportOrders", (call, user) => PlainFiles.Xlsx(Rows(Ids(call.Arg(ArgumentNames.OrderIds)).Select(id => Order(state, user, id)))));
            Add("SendQuotePdf", (call, user) =>
            {
                var request = call.Read<ECommerceServiceRequestContext>();
                var order = Order(state, user, request.OrderId);
                if (string.IsNullOrWhiteSpace(request.EmailAddressToSendDocTo))
                    throw ServiceFault.Argument(nameof(request.EmailAddressToSendDocTo), "No address is given to send the quote to.");
                state.Mail.Add(new SentMail(request.EmailAddressToSendDocTo, "Quote " + order.Title, PlainFiles.Pdf(Rows(new[] { order }))));
                return Result(order, true);
            });
            // Sold-to accounts come from a purchasing account: signed in with one the test took as valid, the sold-to
            // accounts are the user's validated accounts; each ships to the user's own address; carriers are the brand's (catalogue.xml).
            Add("GetRecipients", (call, user) => SignedInAccount(call.Read<ECommerceServiceRequestContext>(), user) == null ? new List<RecipientInfo>()
                : user.PurchasingAccounts.JaldetiaUserAccounts.Cast<IPurchasingAccountInfo>().Concat(user.PurchasingAccounts.JaldetiaCustomerAccounts)
                    .Where(a => user.ValidPurchasingAccounts.Contains(a.Name))
                    .Select(a => new RecipientInfo { RecipientId = a.Id.ToString(CultureInfo.InvariantCulture), Name = a.Name, IsDefault = a.IsDefault, EmailAddress = user.Info.EmailAddress }).ToList());
            Add("GetShippingAddresses", (call, user) =>
            {
                var request = call.Read<ECommerceServiceRequestContext>();
                var address = user.Info.PrimaryAddress;
                return SignedInAccount(request, user) == null || request.RecipientInfo == null ? new List<ShippingAddress>() : new List<ShippingAddress> { new ShippingAddress
                    { ShippingAddressId = request.RecipientInfo.RecipientId + "-1", Name = user.Info.DisplayName, Street = address?.StreetAddress, City = address?.City, ZipCode = address?.Zip, Country = address?.Country?.Name } };
            });
            Add("GetCarriers", (call, user) =>
            {
                var request = call.Read<ECommerceServiceRequestContext>();
                return SignedInAccount(request, user) == null || request.ShippingAddress == null ? new List<CarrierInfo>() : catalogue.Nodes.Where(b => b.ParentId == 0 && (request.QueryContextFields?.Brands ?? new List<Brand>()).Contains(b.Brand))
                    .SelectMany(b => b.Values.GetValueOrDefault("carriers", "").Split(',', StringSplitOptions.RemoveEmptyEntries))
                    .Select((name, i) => new CarrierInfo { CarrierId = (i + 1).ToString(CultureInfo.InvariantCulture), Name = name, IsDefault = i == 0 }).ToList();
            });
            Add("GetCustomers", (call, user) => new List<RecipientInfo>());
            Add("UpdateOrderRecipientDetails", (call, user) =>
            {
                var request = call.Read<ECommerceServiceRequestContext>();
                var order = Order(state, user, request.OrderId);
                order.RecipientInfo = request.RecipientInfo;
                order.ShippingAddress = request.ShippingAddress;
                order.CarrierInfo = request.CarrierInfo;
                return true;
            });
            Add("ListPurchasingAccountTypes", (call, user) => Enum.GetValues<PurchasingAccountType>().Where(t => t != PurchasingAccountType.Undefined).Select(t => (short)t).ToList());
            Add("GetPurchasingAccountsForCurrentUser", (call, user) => ServerState.Copy(user.PurchasingAccounts));
            Add("SavePurchasingAccountsForCurrentUser", (call, user) =>
            {
                var accounts = call.Read<PurchasingAccounts>();
                // Each one saved as given (new or in place of its id) but not validated (no account system is reachable from
                // here), unless a test took its name as valid; the answer is all of the user's accounts.
                foreach (var account in accounts.JaldetiaCustomerAccounts ?? new List<IJaldetiaCustomerAccountInfo>())
                    Saved(user, user.PurchasingAccounts.JaldetiaCustomerAccounts, (JaldetiaCustomerAccountInfo)account).IsValid = user.ValidPurchasingAccounts.Contains(account.Name);
                foreach (var account in accounts.JaldetiaUserAccounts ?? new List<IJaldetiaUserAccountInfo>())
                    Saved(user, user.PurchasingAccounts.JaldetiaUserAccounts, (JaldetiaUserAccountInfo)account).IsValid = user.ValidPurchasingAccounts.Contains(account.Name);
                return ServerState.Copy(user.PurchasingAccounts);
            });
            Add("DeletePurchasingAccount", (call, user) =>
            {
                int id = int.Parse(call.Arg(ArgumentNames.AccountId));
                return (user.PurchasingAccounts.JaldetiaCustomerAccounts?.RemoveAll(a => a.Id == id) ?? 0)
                     + (user.PurchasingAccounts.JaldetiaUserAccounts?.RemoveAll(a => a.Id == id) ?? 0) > 0;
            });
            foreach (var method in new[] { "ValidateJaldetiaUserAccount", "AuthenticateJaldetiaUserAccount" })
                Add(method, (call, user) => NotValidated((JaldetiaUserAccountInfo)call.Read<ECommerceServiceRequestContext>().JaldetiaUserAccountInfo, a => a.IsValid = user.ValidPurchasingAccounts.Contains(a.Name)));
            Add("SaveAndValidateJaldetiaUserAccount", (call, user) => Saved(user, user.PurchasingAccounts.JaldetiaUserAccounts,
                NotValidated((JaldetiaUserAccountInfo)call.Read<ECommerceServiceRequestContext>().JaldetiaUserAccountInfo, a => a.IsValid = user.ValidPurchasingAccounts.Contains(a.Name))));
            Add("ValidateJaldetiaCustomerAccount", (call, user) => NotValidated((JaldetiaCustomerAccountInfo)call.Read<ECommerceServiceRequestContext>().JaldetiaCustomerAccountInfo, a => a.IsValid = user.ValidPurchasingAccounts.Contains(a.Name)));
            Add("SaveAndValidateJaldetiaCustomerAccount", (call, user) => Saved(user, user.PurchasingAccounts.JaldetiaCustomerAccounts,
                NotValidated((JaldetiaCustomerAccountInfo)call.Read<ECommerceServiceRequestContext>().JaldetiaCustomerAccountInfo, a => a.IsValid = user.ValidPurchasingAccounts.Contains(a.Name))));
            Add("LinkPurchasingAccountToOrder", (call, user) => Result(Order(state, user, call.Read<ECommerceServiceRequestContext>().OrderId), false,
                "The purchasing account cannot be validated, so it is not linked to the cart."));
        }

        private static T NotValidated<T>(T account, Action<T> invalidate) where T : class
        {
            if (account != null)
                invalidate(account);
            return account;
        }

        /// <summary>Keeps the account among the user's own, in place of one of its id; a new one (id 0) gets the next id.</summary>
        private static T Saved<TList, T>(UserAccount user, List<TList> accounts, T account) where T : PurchasingAccountInfo, TList where TList : IPurchasingAccountInfo
        {
            if (account.Id == 0)
                account.Id = user.PurchasingAccounts.JaldetiaUserAccounts.Cast<IPurchasingAccountInfo>().Concat(user.PurchasingAccounts.JaldetiaCustomerAccounts)
                    .Select(a => a.Id).DefaultIfEmpty(0).Max() + 1;
            // A named account has all the input it needs.
            account.IsUserInputComplete = !string.IsNullOrWhiteSpace(account.Name);
            accounts.RemoveAll(a => a.Id == account.Id);
            accounts.Add(account);
            return account;
        }

        /// <summary>The validated purchasing account the request signs in with (by its name and any password); null when none.</summary>
        private static string SignedInAccount(ECommerceServiceRequestContext request, UserAccount user) =>
            request.CredentialsBase?.UserName != null && user.ValidPurchasingAccounts.Contains(request.CredentialsBase.UserName) ? request.CredentialsBase.UserName : null;

        private static List<Brand> Brands(Call call) =>
            (call.Query["Brands"] ?? "").Split(new[] { ',', '\'', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(b => Enum.TryParse<Brand>(b, out var brand) ? brand : Brand.Undefined).Where(b => b != Brand.Undefined).ToList();

        private static IEnumerable<long> Ids(string ids) =>
            (ids ?? "").Split(new[] { ',', '(', ')', '[', ']' }, StringSplitOptions.RemoveEmptyEntries).Select(long.Parse);

        /// <summary>The user's own order; a fault when there is none of that id.</summary>
        internal static OrderInfo Order(ServerState state, UserAccount user, long orderId) =>
            state.Orders.FirstOrDefault(o => o.OrderId == orderId && o.OwnedBy == user.Info.EmailAddress)
            ?? throw ServiceFault.Argument(ArgumentNames.OrderId, "There is no cart " + orderId + " of this user.");

        private static OrderInfo Order(ServerState state, Call call, UserAccount user, string orderId) =>
            Order(state, user, long.TryParse(orderId, out var id) ? id : 0);

        /// <summary>A new open cart of the user, without items; titled "Cart" and its id when no title is given.</summary>
        private static OrderInfo NewCart(ServerState state, UserAccount user, string title, List<Brand> brands)
        {
            long id = state.Orders.Select(o => o.OrderId).DefaultIfEmpty(0).Max() + 1;
            var cart = new OrderInfo
            {
                OrderId = id, Title = title ?? "Cart " + id, Status = OrderStatus.Open, Brands = brands, OwnedBy = user.Info.EmailAddress, CreatedBy = user.Info.DisplayName,
                IsOwnedByCurrentUser = true, DateCreated = DateTime.UtcNow, DateModified = DateTime.UtcNow, OrderItems = new List<IOrderItemInfo>()
            };
            state.Orders.Add(cart);
            return cart;
        }

        /// <summary>A copy of the cart as a new open cart of the owner, its items numbered as its own.</summary>
        private static OrderInfo Copied(ServerState state, OrderInfo cart, UserAccount owner, string title)
        {
            var copy = ServerState.Copy(cart);
            copy.OrderId = state.Orders.Max(o => o.OrderId) + 1;
            (copy.Title, copy.Status, copy.OwnedBy, copy.OrderItems) = (title, OrderStatus.Open, owner.Info.EmailAddress, new List<IOrderItemInfo>());
            state.Orders.Add(copy);
            Take(copy, cart.OrderItems);
            // The copy keeps the cart's time of change, so the cart lists stay in their order.
            copy.DateModified = cart.DateModified;
            return copy;
        }

        /// <summary>Copies of the items become the cart's next items, numbered as its own; the cart is priced again.</summary>
        private static void Take(OrderInfo cart, IEnumerable<IOrderItemInfo> items)
        {
            var all = cart.OrderItems.ToList();
            foreach (var item in items.Select(i => ServerState.Copy((OrderItemInfo)i)))
            {
                item.OrderItemId = cart.OrderId * 1000 + all.Select(i => i.OrderItemId % 1000).DefaultIfEmpty(0).Max() + 1;
                item.ItemRowNumber = all.Count + 1;
                all.Add(item);
            }
            cart.OrderItems = all;
            Price(cart, all);
        }

        /// <summary>Removes the source carts of a merge or split when the client asks for it.</summary>
        private static void RemoveIfAsked(ServerState state, Call call, List<OrderInfo> carts)
        {
            if (bool.TryParse(call.Arg(ArgumentNames.DeleteSourceOrders), out var delete) && delete)
                carts.ForEach(c => state.Orders.Remove(c));
        }

        private static long AddItem(OrderInfo order, CatalogueEntry item, OrderItemType type, string number, int quantity, Brand brand, string otherBrandDescription)
        {
            var items = order.OrderItems.ToList();
            long id = order.OrderId * 1000 + items.Select(i => i.OrderItemId % 1000).DefaultIfEmpty(0).Max() + 1;
            items.Add(new OrderItemInfo
            {
                OrderItemId = id, OrderItemType = type, ItemOriginType = ItemOriginType.Manual, ItemRowNumber = items.Count + 1,
                AssemblyToolItemId = item?.Id ?? 0, OrderNumber = number, CatalogNumber = number, Quantity = quantity,
                Name = item?.Name ?? otherBrandDescription ?? number, Description = item?.Name ?? otherBrandDescription,
                Brand = item?.Brand ?? brand, OtherBrandDescription = otherBrandDescription,
                PriceAndAvailability = item == null ? null : new PriceAndAvailability { ItemRowNumber = items.Count + 1, OrderNumber = number,
                    Price = new Price { UnitListPrice = decimal.Parse(item.Values["listPrice"], CultureInfo.InvariantCulture), UnitNetPrice = decimal.Parse(item.Values["listPrice"], CultureInfo.InvariantCulture) } }
            });
            order.OrderItems = items;
            // A cart holds the brands of the catalogue items in it.
            if (item != null && !order.Brands.Contains(item.Brand))
                order.Brands = order.Brands.Append(item.Brand).ToList();
            Price(order, items);
            return id;
        }

        /// <summary>Each item's totals from its unit list price (catalogue items only; others have none), and the cart's.</summary>
        private static void Price(OrderInfo order, List<IOrderItemInfo> items)
        {
            foreach (var item in items.Where(i => i.PriceAndAvailability != null))
            {
                var price = (Price)item.PriceAndAvailability.Price;
                ((PriceAndAvailability)item.PriceAndAvailability).RequestedQuantity = item.Quantity;
                price.ExtendedListPrice = price.ExtendedNetPrice = ((OrderItemInfo)item).Total = (decimal)item.Quantity * price.UnitListPrice;
            }
            order.Subtotal = order.Total = items.Sum(i => i.Total);
            order.DateModified = DateTime.UtcNow;
        }

        /// <summary>A header, then a row for each item of each cart: its cart, part (catalogue) number, name, quantity, unit and total list price.
        /// PartNo is the customer's own part number of the row (none unless typed), so the part number is the catalogue number.</summary>
        private static IEnumerable<string[]> Rows(IEnumerable<OrderInfo> orders) =>
            new[] { new[] { "Cart", "Part number", "Description", "Quantity", "Unit price", "Total" } }.Concat(orders.SelectMany(o => o.OrderItems.Select(i => new[]
            {
                o.Title, i.CatalogNumber, i.Name, i.Quantity.ToString(CultureInfo.InvariantCulture),
                i.PriceAndAvailability?.Price?.UnitListPrice.ToString("0.00", CultureInfo.InvariantCulture) ?? "", i.Total.ToString("0.00", CultureInfo.InvariantCulture)
            })));

        private static bool RemoveItem(ServerState state, UserAccount user, long orderItemId)
        {
            var order = state.Orders.FirstOrDefault(o => o.OwnedBy == user.Info.EmailAddress && o.OrderItems.Any(i => i.OrderItemId == orderItemId));
            if (order == null)
                return false;
            var items = order.OrderItems.Where(i => i.OrderItemId != orderItemId).ToList();
            order.OrderItems = items;
            Price(order, items);
            return true;
        }

        private static bool UpdateItem(ServerState state, UserAccount user, Call call, string partNo)
        {
            long id = long.Parse(call.Arg(ArgumentNames.OrderItemId));
            int quantity = int.Parse(call.Arg(ArgumentNames.Quantity), CultureInfo.InvariantCulture);
            if (quantity <= 0)
                throw ServiceFault.Argument(ArgumentNames.Quantity, "The quantity must be at least 1.");
            var order = state.Orders.FirstOrDefault(o => o.OwnedBy == user.Info.EmailAddress && o.OrderItems.Any(i => i.OrderItemId == id));
            if (order == null)
                return false;
            var item = order.OrderItems.First(i => i.OrderItemId == id);
            item.Quantity = quantity;
            item.PartNo = partNo ?? item.PartNo;
            Price(order, order.OrderItems.ToList());
            return true;
        }

        internal static ECommerceServiceResult Result(OrderInfo order, bool success, string error = null) => new ECommerceServiceResult
        {
            IsSuccess = success, OrderInfo = ServerState.Copy(order),
            WarningsAndErrors = error == null ? new Dictionary<AppMessageType, List<string>>() : new Dictionary<AppMessageType, List<string>> { { AppMessageType.Error, new List<string> { error } } }
        };

        /// <summary>The list entry of an order: its OrderInfoBase members only.</summary>
        private static OrderInfoBase Base(OrderInfo order)
        {
            var entry = new OrderInfoBase();
            foreach (var property in typeof(OrderInfoBase).GetProperties().Where(p => p.CanRead && p.CanWrite && p.DeclaringType == typeof(OrderInfoBase)))
                property.SetValue(entry, property.GetValue(order));
            return ServerState.Copy(entry);
        }
    }
}
