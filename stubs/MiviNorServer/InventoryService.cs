// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// InventorySystem.svc — the inventory systems of catalogue.xml, the signed-in user's inventories and their items (with the
// customer part numbers typed for catalogue items), kept in ServerState.
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.DataContracts.InventoryServices;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;

namespace MiviNorServer
{
    public static class InventoryService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            router.Add("InventorySystem", "ListInventorySystems", call =>
            {
                state.RequireSession(call);
                return catalogue.InventorySystems.Select(ServerState.Copy).ToList();
            });
            router.Add("InventorySystem", "GetCurrentUserInventories", call =>
            {
                lock (state) return Inventories(state, catalogue, state.RequireUser(call)).Select(ServerState.Copy).ToList();
            });
            // The items are kept here, so there is nothing to fetch again from an outside inventory system.
            router.Add("InventorySystem", "RefreshCurrentUserInventoryItems", call => { lock (state) return state.RequireUser(call) != null; });
            router.Add("InventorySystem", "GetAllInventoryItemsForCurrentUser", call => Items(state, call));
            // The user's items among the asked catalogue items (by brand: object ids or order numbers).
            router.Add("InventorySystem", "GetMcInventoryItemsForCurrentUser", call =>
            {
                var request = call.Read<McInventoryRequest>();
                return Items(state, call).Where(i => (request.ObjectIdsPerBrand?.GetValueOrDefault(i.Brand)?.Contains(i.ObjectId) ?? false)
                    || (request.OrderNumbersPerBrand?.GetValueOrDefault(i.Brand)?.Contains(i.OrderNumber) ?? false)).ToList();
            });
            // The asked catalogue items (by object id, or the products' ids) as the user's inventories hold them, whichever system
            // the request names (the rows kept here are all this server knows): one entry per inventory row, its quantity as new stock.
            router.Add("InventorySystem", "GetLocalAvailability", call =>
            {
                var request = call.Read<LocalAvailabilityRequest>();
                var ids = (request.ObjectIds ?? new List<long>()).Concat((request.ProductInfos ?? new List<MiviNor.DataContracts.ToolProductInfo>()).Select(p => p.ObjectId)).ToList();
                return Items(state, call).Where(i => ids.Contains(i.ObjectId)).Select(i => new ItemLocalAvailability
                {
                    Item = i, LocalAvailabilities = new List<MiviNor.DataContractsInterface.InventoryServices.ILocalAvailability> { new LocalAvailability(i.InventoryName, i.Quantity ?? 0, 0, null, 0) { Quantity = i.Quantity } }
                }).ToList();
            });
            // ToolBOSS is an outside system whose accounts this server does not know, so no token of it is valid here.
            router.Add("InventorySystem", "ValidateToolBossToken", call =>
            {
                var request = call.Read<ToolBossRequest>();
                lock (state) state.RequireUser(call);
                if (!catalogue.InventorySystems.Any(s => s.InventorySystemId == request.InventorySystemId && s.Type == InventorySystemType.ToolBoss))
                    throw ServiceFault.Argument("InventorySystemId", "There is no ToolBOSS inventory system " + request.InventorySystemId + ".");
                return false;
            });
            router.Add("InventorySystem", "AddOrUpdateCurrentUserInventories", call => AddOrUpdate(state, catalogue, call, call.Read<AddOrUpdateRequest>()));
            router.Add("InventorySystem", "DeleteCurrentUserInventories", call =>
            {
                var ids = (call.Arg(MiviNor.Common.Core.ArgumentNames.UserInventoryIds) ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
                lock (state)
                {
                    var user = state.RequireUser(call);
                    if (user.Inventories.Any(i => ids.Contains(i.UserInventoryId) && !i.IsDeletable))
                        throw ServiceFault.Argument("userInventoryIds", "This inventory cannot be deleted.");
                    user.InventoryItems.RemoveAll(item => ids.Contains(item.UserInventoryId));
                    return user.Inventories.RemoveAll(i => ids.Contains(i.UserInventoryId)) > 0;
                }
            });
            router.Add("InventorySystem", "AddProductsToInventory", call => AddProducts(state, catalogue, call, call.Read<AddProductsToInventoryRequest>()));
            router.Add("InventorySystem", "UpdateInventoryItem", call =>
            {
                var request = call.Read<UpdateInventoryItemRequest>();
                int quantity = 0;
                if (!string.IsNullOrEmpty(request.Quantity) && (!int.TryParse(request.Quantity, out quantity) || quantity < 0))
                    throw ServiceFault.Argument("Quantity", "'" + request.Quantity + "' is not a quantity.");
                lock (state)
                {
                    var item = state.RequireUser(call).InventoryItems.FirstOrDefault(i => i.InventoryItemId == request.Item?.InventoryItemId);
                    if (item == null)
                        return false;
                    if (request.Quantity != null)
                        item.Quantity = request.Quantity.Length == 0 ? null : quantity;
                    if (request.CustomerPartNumber != null)
                        item.ItemNumber = request.CustomerPartNumber;
                    item.ModifiedUtc = DateTime.UtcNow;
                    return true;
                }
            });
            // A customer part number typed in a tool's cell (My tools, a job's Tools list): the catalogue item of the user's
            // MiviNor inventory takes it, added there when it is not in it yet; the cell cleared deletes the item from it.
            router.Add("InventorySystem", "AddItemToMcInventoryForCurrentUser", call =>
            {
                var partNumber = call.Arg(MiviNor.Common.Core.ArgumentNames.PartNumber)?.Trim();
                if (string.IsNullOrEmpty(partNumber))
                    throw ServiceFault.Argument(MiviNor.Common.Core.ArgumentNames.PartNumber, "A customer part number is needed.");
                lock (state)
                {
                    var (user, inventory, entry) = McInventoryItemOf(state, catalogue, call);
                    var item = user.InventoryItems.FirstOrDefault(i => i.UserInventoryId == inventory.UserInventoryId && i.ObjectId == entry.Id);
                    if (item == null)
                        user.InventoryItems.Add(item = NewItem(state, inventory, entry));
                    item.ItemNumber = partNumber;
                    item.ModifiedUtc = DateTime.UtcNow;
                    return true;
                }
            });
            router.Add("InventorySystem", "DeleteItemFromMcInventoryForCurrentUser", call =>
            {
                lock (state)
                {
                    var (user, inventory, entry) = McInventoryItemOf(state, catalogue, call);
                    return user.InventoryItems.RemoveAll(i => i.UserInventoryId == inventory.UserInventoryId && i.ObjectId == entry.Id) > 0;
                }
            });
            router.Add("InventorySystem", "DeleteInventoryItems", call =>
            {
                var ids = (call.Read<DeleteInventoryItemsRequest>().InventoryItems ?? new List<InventoryItemInfo>()).Select(i => i.InventoryItemId).ToList();
                lock (state) return state.RequireUser(call).InventoryItems.RemoveAll(i => ids.Contains(i.InventoryItemId)) > 0;
            });
        }

        /// <summary>The user's inventories; every user has one of the MiviNor inventory system, which cannot be deleted.</summary>
        public static List<InventoryInfo> Inventories(ServerState state, Catalogue catalogue, UserAccount user)
        {
            var system = catalogue.InventorySystems.First(s => s.Type == InventorySystemType.MiviNor);
            if (user.Inventories.All(i => i.InventorySystemInfo.Type != InventorySystemType.MiviNor))
                user.Inventories.Add(new InventoryInfo { UserInventoryId = NextInventoryId(state), InventorySystemInfo = system, InventoryName = system.Name, DisplayItemsInWorkshop = true, ModifiedUtc = DateTime.UtcNow });
            return user.Inventories;
        }

        static int NextInventoryId(ServerState state) => state.Users.SelectMany(u => u.Inventories).Select(i => i.UserInventoryId).DefaultIfEmpty().Max() + 1;

        static List<InventoryItemInfo> Items(ServerState state, Call call)
        {
            lock (state) return state.RequireUser(call).InventoryItems.Select(ServerState.Copy).ToList();
        }

        static List<InventoryInfo> AddOrUpdate(ServerState state, Catalogue catalogue, Call call, AddOrUpdateRequest request)
        {
            lock (state)
            {
                var user = state.RequireUser(call);
                foreach (var given in request.Inventories ?? new List<MiviNor.DataContractsInterface.InventoryServices.IInventoryInfo>())
                {
                    var system = catalogue.InventorySystems.FirstOrDefault(s => s.InventorySystemId == given.InventorySystemInfo?.InventorySystemId)
                        ?? throw ServiceFault.Argument("InventorySystemInfo", "There is no inventory system " + given.InventorySystemInfo?.InventorySystemId + ".");
                    if (string.IsNullOrWhiteSpace(given.InventoryName))
                        throw ServiceFault.Argument("InventoryName", "The inventory needs a name.");
                    var inventory = Inventories(state, catalogue, user).FirstOrDefault(i => i.UserInventoryId == given.UserInventoryId && given.UserInventoryId != 0);
                    if (inventory == null)
                        user.Inventories.Add(inventory = new InventoryInfo { UserInventoryId = NextInventoryId(state), IsDeletable = true });
                    inventory.InventorySystemInfo = system;
                    inventory.InventoryName = given.InventoryName.Trim();
                    inventory.UserName = given.UserName;
                    inventory.UserToken = given.UserToken;
                    inventory.InstallPath = given.InstallPath;
                    inventory.DisplayItemsInWorkshop = given.DisplayItemsInWorkshop;
                    inventory.Priority = given.Priority;
                    inventory.ModifiedUtc = DateTime.UtcNow;
                }
                return user.Inventories.Select(ServerState.Copy).ToList();
            }
        }

        /// <summary>A new item of the inventory: the catalogue entry's (the catalogue holds tooling only, no workholding).</summary>
        static InventoryItemInfo NewItem(ServerState state, InventoryInfo inventory, CatalogueEntry entry) => new InventoryItemInfo
        {
            TargetLibraryType = ToolLibraryType.Tooling,
            InventoryItemId = state.Users.SelectMany(u => u.InventoryItems).Select(i => i.InventoryItemId).DefaultIfEmpty().Max() + 1,
            UserInventoryId = inventory.UserInventoryId,
            InventoryName = inventory.InventoryName,
            InventorySystemType = inventory.InventorySystemInfo.Type,
            ObjectId = entry.Id,
            ParentNodeId = entry.ParentId,
            Brand = entry.Brand,
            CatalogNumber = entry.Values["partNumber"],
            Description = entry.Name,
            IsInCatalog = true,
            Status = ToolStatus.Active,
            DisplayInWorkshop = inventory.DisplayItemsInWorkshop ?? true,
            ModifiedUtc = DateTime.UtcNow
        };

        /// <summary>The customer part number the user gave the catalogue item in a MiviNor inventory of hers; null when she gave none.</summary>
        public static string CustomerPartNumber(UserAccount user, long objectId, MiviNor.Enumerations.Enum.Brand brand) =>
            user?.InventoryItems.FirstOrDefault(i => i.ObjectId == objectId && i.Brand == brand && i.InventorySystemType == InventorySystemType.MiviNor && !string.IsNullOrEmpty(i.ItemNumber))?.ItemNumber;

        /// <summary>The signed-in user, her MiviNor inventory and the catalogue item the call names (of the call's brand, when it names one).</summary>
        static (UserAccount, InventoryInfo, CatalogueEntry) McInventoryItemOf(ServerState state, Catalogue catalogue, Call call)
        {
            var user = state.RequireUser(call);
            var brands = ToolProductService.Brands(call);
            var objectId = call.Long(MiviNor.Common.Core.ArgumentNames.ObjectId);
            var entry = catalogue.Items.FirstOrDefault(i => i.Id == objectId && (brands.Count == 0 || brands.Contains(i.Brand)))
                ?? throw ServiceFault.Argument(MiviNor.Common.Core.ArgumentNames.ObjectId, "There is no catalogue item " + objectId + ".");
            return (user, Inventories(state, catalogue, user).First(i => i.InventorySystemInfo.Type == InventorySystemType.MiviNor), entry);
        }

        /// <summary>Adds the catalogue's items of the given products to one of the user's inventories; the count of items added (one already there is not added again).</summary>
        static int AddProducts(ServerState state, Catalogue catalogue, Call call, AddProductsToInventoryRequest request)
        {
            lock (state)
            {
                var user = state.RequireUser(call);
                var inventory = Inventories(state, catalogue, user).FirstOrDefault(i => i.UserInventoryId == request.UserInventoryId)
                    ?? throw ServiceFault.Argument("UserInventoryId", "There is no inventory " + request.UserInventoryId + " of yours.");
                int added = 0;
                foreach (var product in request.ProductInfos ?? new List<MiviNor.DataContracts.ToolProductInfo>())
                {
                    var entry = catalogue.Items.FirstOrDefault(i => i.Id == product.ObjectId)
                        ?? throw ServiceFault.Argument("ProductInfos", "There is no catalogue item " + product.ObjectId + ".");
                    if (user.InventoryItems.Any(i => i.UserInventoryId == inventory.UserInventoryId && i.ObjectId == entry.Id))
                        continue;
                    user.InventoryItems.Add(NewItem(state, inventory, entry));
                    added++;
                }
                return added;
            }
        }
    }
}
