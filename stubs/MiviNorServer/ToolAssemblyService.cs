// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// ToolAssembly.svc (projection lengths, the assembly's 3D model) and the tool assembly calls of Job.svc
// (a job's assemblies, adding, inserting and removing catalogue items, the item tree, title, problem reports),
// answered from the assemblies kept in ServerState and the items of catalogue.xml.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using MiviNor.DataContracts;
using MiviNor.DataContracts.Models;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using Args = MiviNor.Common.Core.ArgumentNames;

namespace MiviNorServer
{
    public static class ToolAssemblyService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            router.Add("Job", "PurgeJob", call => Locked(state, () =>
            {
                var job = state.Jobs.FirstOrDefault(j => j.Info.Id == Long(call, Args.JobId) && j.Owner == state.RequireUser(call));
                if (job == null)
                    return new CollaborationServiceResult { CollaborationOperationResult = CollaborationOperationResult.JobNotFound };
                job.Purged = true;
                return new CollaborationServiceResult { CollaborationOperationResult = CollaborationOperationResult.Success };
            }));
            router.Add("Job", "CreateToolAssembly", call => Locked(state, () =>
                NewAssembly(state, call, Long(call, Args.JobId), Bool(call, Args.IsTemp), call.Arg(Args.Title), call.Arg(Args.Description), ToolProductService.Brands(call)).Info.Id));
            // My inventory's Add to: one new assembly in the job for each item, named after it.
            router.Add("Job", "CreateToolAssembliesWithEachItemExt", call =>
            {
                var request = call.Read<ClientCreateToolAssembliesWithEachItemContext>();
                return Locked(state, () => (request.ClientAddToolItemContexts ?? new List<ClientAddToolItemContext>()).Select(c => Entry(catalogue, c.ObjectId)).ToList()
                    .Select(entry => WithItems(state, NewAssembly(state, call, request.JobId, false, entry.Name, null, new List<Brand> { entry.Brand }), new[] { entry }).Info.Id).ToList());
            });
            // An assembly made of the items given, each connected to the one before it (the machine side first), e.g. My inventory's Open.
            router.Add("Job", "CreateToolAssemblyWithItems", call =>
            {
                var request = call.Read<ClientCreateToolAssemblyWithItemsContext>();
                return Locked(state, () =>
                {
                    var entries = (request.ToolItemsMsToWpsOrder ?? new List<ClientAddToolItemContext>()).Select(c => Entry(catalogue, c.ObjectId)).ToList();
                    var assembly = NewAssembly(state, call, request.JobId, request.IsAssemblyTemp, request.AssemblyTitle, request.AssemblyDescription,
                        entries.Select(e => e.Brand).Distinct().DefaultIfEmpty(Brand.Ixrivik).ToList());
                    return Info(catalogue, WithItems(state, assembly, entries));
                });
            });
            // The ranking inputs (and machine parameters) a ranked list's item was chosen with, kept with the assembly's item.
            router.Add("Job", "LinkToolAssemblyToRankingData", call => Locked(state, () =>
            {
                var assembly = Assembly(state, call);
                var item = assembly.Items.FirstOrDefault(i => i.Id == Long(call, Args.ToolItemId))
                    ?? throw ServiceFault.Argument(Args.ToolItemId, "There is no tool item " + call.Arg(Args.ToolItemId) + " in tool assembly " + assembly.Info.Id + ".");
                string[] Csv(string name) => (call.Arg(name) ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);
                var names = Csv(Args.RankingInputParameters).Concat(Csv(Args.NcMachParmNamesCsv)).ToList();
                var values = Csv(Args.RankingInputValues).Concat(Csv(Args.NcMachParmValuesCsv)).ToList();
                if (names.Count == 0 || names.Count != values.Count)
                    throw ServiceFault.Argument(Args.RankingInputParameters, "Each ranking input needs one value.");
                assembly.RankingData[item.Id] = names.Zip(values).ToDictionary(p => p.First, p => p.Second);
                return true;
            }));
            router.Add("Job", "PurgeToolAssembly", call => Locked(state, () => Assembly(state, call).Purged = true));
            router.Add("Job", "UpdateToolAssembly", call => Locked(state, () =>
            {
                var assembly = Assembly(state, call);
                var title = call.Arg(Args.Title);
                // A name once given is not emptied; an assembly not named yet takes its notes without one.
                if (string.IsNullOrWhiteSpace(title) && !string.IsNullOrWhiteSpace(assembly.Info.Title))
                    throw ServiceFault.Argument(Args.Title, "A tool assembly needs a name.");
                assembly.Info.Title = title?.Trim();
                assembly.Info.Description = call.Arg(Args.Description);
                assembly.Info.IsCollapsed = Bool(call, Args.IsCollapsed);
                assembly.Info.DateModified = DateTime.UtcNow;
                assembly.Info.ModifiedBy = state.RequireUser(call).Info.EmailAddress;
                return true;
            }));
            router.Add("Job", "AddToolItemExt", call => AddToolItem(state, catalogue, call, call.Read<ClientAddToolItemContext>()));
            // The items that fit between an assembly item and its machine-side neighbour: the neighbour's bore takes
            // their shank and their bore takes the item's shank (none fitting: no group).
            router.Add("Job", "GetConnectableItemsInformationForInserting", call =>
            {
                var request = call.Read<GetConnectableItemsForInsertingContext>();
                return Locked(state, () =>
                {
                    var items = state.ToolAssemblies.Where(a => a.Owner == state.RequireUser(call)).SelectMany(a => a.Items).ToList();
                    CatalogueEntry Of(long id) => catalogue.Items.FirstOrDefault(e => items.Any(i => i.Id == id && i.ObjectId == e.Id));
                    bool Takes(CatalogueEntry outer, CatalogueEntry inner) => outer != null && inner != null && Number(outer, "bore") is decimal bore && bore == Number(inner, "shank");
                    return new ConnectableItemsGroupInformation
                    {
                        ConnectableItems = catalogue.Items.Where(e => Takes(Of(request.MsAssemblyToolItemId), e) && Takes(e, Of(request.WpsAssemblyToolItemId))).GroupBy(e => e.Brand).ToDictionary(
                            g => (IRelatedItemsGroupKey)new RelatedItemsGroupKey { Brand = g.Key, GroupId = (int)MiviNor.Enumerations.Pub.AssemblyItemGroup.AdapterOrRiser, GroupDescription = "Extension" },
                            g => (IItemsInformation)new ItemsInformation { Items = g.Select(e => (IParentChildObject)new ParentChildObject { ObjectId = e.Id, ParentObjId = e.ParentId }).ToList() })
                    };
                });
            });
            // The picked item goes between the workpiece-side item and its machine-side neighbour.
            router.Add("Job", "InsertToolItem", call =>
            {
                var request = call.Read<ClientInsertToolItemContext>();
                return Locked(state, () =>
                {
                    var assembly = state.ToolAssemblies.FirstOrDefault(a => a.Info.Id == request.ToolAssemblyId && a.Owner == state.RequireUser(call))
                        ?? throw ServiceFault.Argument("ToolAssemblyId", "There is no tool assembly " + request.ToolAssemblyId + ".");
                    var next = assembly.Items.FirstOrDefault(i => i.Id == request.WpsToolItemIdToConnectTo && (i.MsToolItemId ?? 0) == request.MsToolItemIdToConnectTo)
                        ?? throw ServiceFault.Argument("WpsToolItemIdToConnectTo", "The tool item " + request.WpsToolItemIdToConnectTo + " is not connected to " + request.MsToolItemIdToConnectTo + ".");
                    var item = NewItem(state, catalogue.Items.FirstOrDefault(i => i.Id == request.ObjectId)
                        ?? throw ServiceFault.Argument("ObjectId", "There is no catalogue item " + request.ObjectId + "."));
                    (item.MsToolItemId, item.MsPortNumber, item.ToolItemConnectionMode, next.MsToolItemId) = (next.MsToolItemId, request.MsPortNumberToConnectTo, ToolItemConnectionMode.Connected, item.Id);
                    assembly.Items.Insert(assembly.Items.IndexOf(next), item);
                    assembly.Info.DateModified = DateTime.UtcNow;
                    return item.Id;
                });
            });
            // The picked item takes the swapped-out item's place: connected where that one was, and what was connected to it to the new one.
            router.Add("Job", "SwapToolItem", call =>
            {
                var request = call.Read<ClientSwapToolItemContext>();
                return Locked(state, () =>
                {
                    var assembly = state.ToolAssemblies.FirstOrDefault(a => a.Info.Id == request.ToolAssemblyId && a.Owner == state.RequireUser(call))
                        ?? throw ServiceFault.Argument("ToolAssemblyId", "There is no tool assembly " + request.ToolAssemblyId + ".");
                    var old = assembly.Items.FirstOrDefault(i => i.Id == request.ToolItemIdToSwapOut)
                        ?? throw ServiceFault.Argument("ToolItemIdToSwapOut", "There is no tool item " + request.ToolItemIdToSwapOut + " in this assembly.");
                    var item = NewItem(state, Entry(catalogue, request.ObjectId));
                    (item.MsToolItemId, item.MsPortNumber) = (old.MsToolItemId, request.MsPortNumberToConnectTo);
                    item.ToolItemConnectionMode = request.ToolItemConnectionMode == ToolItemConnectionMode.AlwaysFreeForm ? ToolItemConnectionMode.FreeForm : ToolItemConnectionMode.Connected;
                    foreach (var child in assembly.Items.Where(i => i.MsToolItemId == old.Id))
                        child.MsToolItemId = item.Id;
                    assembly.Items[assembly.Items.IndexOf(old)] = item;
                    assembly.Deltas.Remove(old.Id);
                    assembly.Info.DateModified = DateTime.UtcNow;
                    return item.Id;
                });
            });
            router.Add("Job", "RemoveToolItem", call => Locked(state, () =>
            {
                var id = Long(call, Args.ToolItemId);
                var assembly = state.ToolAssemblies.FirstOrDefault(a => a.Owner == state.RequireUser(call) && a.Items.Any(i => i.Id == id))
                    ?? throw ServiceFault.Argument(Args.ToolItemId, "There is no tool item " + id + " in your assemblies.");
                var item = assembly.Items.Single(i => i.Id == id);
                // What was connected to the removed item moves up to the item it was connected to.
                foreach (var child in assembly.Items.Where(i => i.MsToolItemId == id))
                    child.MsToolItemId = item.MsToolItemId;
                assembly.Items.Remove(item);
                assembly.Deltas.Remove(id);
                return true;
            }));
            router.Add("Job", "GetToolItemTree", call => Locked(state, () => Tree(state, call)));
            router.Add("Job", "GetToolAssemblyItems", call => Locked(state, () => new ToolAssemblyItems { ToolItemTree = Tree(state, call), MiscItems = new List<IMiscItemInfo>() }));
            router.Add("Job", "GetMiscItems", call => Locked(state, () => { Assembly(state, call); return new List<IMiscItemInfo>(); }));
            router.Add("Job", "GetToolAssemblyInfo", call => Locked(state, () => Info(catalogue, Assembly(state, call))));
            router.Add("Job", "ReportAssemblyProblem", call =>
            {
                var report = call.Read<ReportToolAssemblyProblemRequestContext>();
                lock (state)
                {
                    state.RequireUser(call);
                    var assembly = state.ToolAssemblies.FirstOrDefault(a => a.Info.Id == report.AssemblyId && a.Owner == state.RequireUser(call))
                        ?? throw ServiceFault.Argument("AssemblyId", "There is no tool assembly " + report.AssemblyId + ".");
                    if (report.ReportProblemEnumItem == ReportProblemEnum.NotSelected)
                        throw ServiceFault.Argument("ReportProblemEnumItem", "Choose what the problem is about.");
                    assembly.Problems.Add(report);
                    return true;
                }
            });

            router.Add("ToolAssembly", "GetToolItemsExtensionLengthInfos", call => Locked(state, () =>
            {
                var assembly = Assembly(state, call);
                return new ToolExtensionInfoDictionary
                {
                    Unit = Units.Metric,
                    ToolExtensionInfos = assembly.Items.ToDictionary(i => i.Id, i => (IToolExtensionInfo)Extension(catalogue, assembly, i))
                };
            }));
            router.Add("ToolAssembly", "GetToolItemExtensionLengthDelta", call => Locked(state, () =>
            {
                var ids = call.Arg(Args.ToolItemIds).Split(',').Select(s => long.Parse(s, CultureInfo.InvariantCulture)).ToList();
                var user = state.RequireUser(call);
                return new ToolExtensionInfoDictionary
                {
                    Unit = Units.Metric,
                    ToolItemToExtensionValue = state.ToolAssemblies.Where(a => a.Owner == user).SelectMany(a => ids.Where(a.Items.Select(i => i.Id).Contains)
                        .Select(id => new KeyValuePair<long, decimal>(id, a.Deltas.TryGetValue(id, out var d) ? d : 0))).ToDictionary(p => p.Key, p => p.Value)
                };
            }));
            router.Add("ToolAssembly", "SetToolItemExtensionLengthDelta", call => SetExtension(state, catalogue, call, call.Read<ToolExtensionInfoDictionary>()));
            router.Add("ToolAssembly", "MeshAssemblyFilename", call => Locked(state, () =>
            {
                var assembly = Assembly(state, call);
                // Only items whose size the catalogue gives are drawn; a model needs at least one. The others are missing from it.
                return new ToolAssemblyModelFileInfo
                {
                    Filename = assembly.Items.Any(i => Shape(catalogue, i) != null)
                        ? "assembly-" + assembly.Info.Id + "-" + (call.Arg(Args.Complexity) ?? "Default") + ".ply" : null,
                    MissingComponents = assembly.Items.Where(i => Shape(catalogue, i) == null).Select(i => (MiviNor.DataContractsInterface.Models.IToolAssemblyModelMissingComponent)new ToolAssemblyModelMissingComponent
                        { CatalogNumber = i.ProductInfo.CatalogNumber, MaterialNumber = i.ProductInfo.MaterialNumber }).ToList()
                };
            }));
            router.Add("ToolAssembly", "ListAvailableModelComplexities", call => Locked(state, () => Complexities(catalogue, Assembly(state, call)).Select(c => c.ToString()).ToList()));
            router.Add("ToolAssembly", "GetAssemblyAsMesh", call => Locked(state, () =>
            {
                var assembly = Assembly(state, call);
                var mesh = Mesh(catalogue, assembly);
                if (mesh == null)
                    throw new ServiceFault(System.Net.HttpStatusCode.NotFound, new FileNotFoundException("No item of assembly " + assembly.Info.Id + " has a model."), "The assembly has no model.");
                if (!Bool(call, Args.Zipped))
                    return mesh;
                using (var ms = new MemoryStream())
                {
                    using (var deflate = new DeflateStream(ms, CompressionMode.Compress))
                        deflate.Write(mesh, 0, mesh.Length);
                    return ms.ToArray();
                }
            }));
        }

        private static object Locked(ServerState state, Func<object> handler)
        {
            lock (state)
                return handler();
        }

        /// <summary>The assembly's information as the client reads it: its item tree, brands, models, feeds and speeds, insert groups.</summary>
        private static ToolAssemblyInfo Info(Catalogue catalogue, SavedToolAssembly assembly)
        {
            var info = ServerState.Copy(assembly.Info);
            info.ToolAssemblyItems = new ToolAssemblyItems { ToolItemTree = Tree(assembly), MiscItems = new List<IMiscItemInfo>() };
            // The brands of its items; an empty assembly keeps the brands it was created in.
            if (assembly.Items.Count > 0)
                info.Brands = assembly.Items.Select(i => i.Brand).Distinct().ToList();
            info.ModelComplexities = Complexities(catalogue, assembly);
            var tool = FeedsAndSpeedsService.ToolOf(catalogue, assembly);
            info.FeedAndSpeedCalculationInfo = tool == null ? null : FeedsAndSpeedsService.CalculationInfo(catalogue, tool);
            // The insert group of each item whose pockets are still empty (nothing is connected on its workpiece side).
            info.WorkpieceConnectableItemsInfo = assembly.Items.Where(i => assembly.Items.All(c => c.MsToolItemId != i.Id))
                .Select(i => (i.Id, Group: InsertRankingService.InsertGroup(catalogue, i.ObjectId))).Where(g => g.Group != null)
                .ToDictionary(g => g.Id, g => (IConnectableItemsGroupInformation)g.Group);
            info.MachineConnectableItemsInfo = new Dictionary<long, IConnectableItemsGroupInformation>();
            return info;
        }

        /// <summary>A new assembly in the caller's job (or the app's temporary one).</summary>
        private static SavedToolAssembly NewAssembly(ServerState state, Call call, long jobId, bool isTemp, string title, string description, List<Brand> brands)
        {
            var user = state.RequireUser(call);
            var job = state.Jobs.FirstOrDefault(j => j.Info.Id == jobId && j.Owner == user)
                ?? throw ServiceFault.Argument(Args.JobId, "There is no job " + jobId + ".");
            var assembly = new SavedToolAssembly
            {
                JobId = job.Info.Id, Owner = user, IsTemp = isTemp,
                Info = new ToolAssemblyInfo { Id = state.NextId(), Title = title, Description = description, DateCreated = DateTime.UtcNow, DateModified = DateTime.UtcNow, Brands = brands,
                    DefaultToolItemConnectionMode = ToolItemConnectionMode.ConnectOrFreeFormWhenNecessary, TargetLibraryType = MiviNor.Enumerations.User.ToolLibraryType.ToolLibrary }
            };
            state.ToolAssemblies.Add(assembly);
            return assembly;
        }

        /// <summary>The catalogue items added to the assembly, each connected to the one before it.</summary>
        private static SavedToolAssembly WithItems(ServerState state, SavedToolAssembly assembly, IEnumerable<CatalogueEntry> entries)
        {
            foreach (var entry in entries)
            {
                var item = NewItem(state, entry);
                (item.MsToolItemId, item.ToolItemConnectionMode) = (assembly.Items.LastOrDefault()?.Id, ToolItemConnectionMode.Connected);
                assembly.Items.Add(item);
            }
            return assembly;
        }

        private static CatalogueEntry Entry(Catalogue catalogue, long objectId) =>
            catalogue.Items.FirstOrDefault(i => i.Id == objectId) ?? throw ServiceFault.Argument("ObjectId", "There is no catalogue item " + objectId + ".");

        private static long Long(Call call, string name) => long.TryParse(call.Arg(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : 0;

        private static bool Bool(Call call, string name) => bool.TryParse(call.Arg(name), out var value) && value;

        /// <summary>The caller's assembly named by the query's toolAssemblyId.</summary>
        private static SavedToolAssembly Assembly(ServerState state, Call call)
        {
            var user = state.RequireUser(call);
            var id = Long(call, Args.ToolAssemblyId);
            return state.ToolAssemblies.FirstOrDefault(a => a.Info.Id == id && a.Owner == user)
                ?? throw ServiceFault.Argument(Args.ToolAssemblyId, "There is no tool assembly " + id + ".");
        }

        /// <summary>
        /// The item tree: the machine-side item first, each item connected to the one given by MsToolItemId.
        /// An assembly not created yet (id 0, the app's temporary one) has no items.
        /// </summary>
        private static ToolItemTree Tree(ServerState state, Call call) => Long(call, Args.ToolAssemblyId) == 0 ? Tree(new SavedToolAssembly()) : Tree(Assembly(state, call));

        /// <summary>The assembly's item tree; each item's product names the customer part number its owner gave it in her MiviNor inventory.</summary>
        private static ToolItemTree Tree(SavedToolAssembly assembly)
        {
            var items = assembly.Items;
            return new ToolItemTree
            {
                MachineSideToolItemId = items.FirstOrDefault(i => i.MsToolItemId == null)?.Id ?? 0,
                WorkpieceSideToolItemIds = items.Where(i => items.All(c => c.MsToolItemId != i.Id)).Select(i => i.Id).ToList(),
                MachineToWorkpiece = items.Where(i => i.MsToolItemId != null).Select(i => (IToolItemIdPair)new ToolItemIdPair { ParentId = i.MsToolItemId.Value, ChildId = i.Id }).ToList(),
                ToolItems = items.Select(i =>
                {
                    var item = ServerState.Copy(i);
                    if (item.ProductInfo is ToolProductInfo product)
                        product.McPartNumber = InventoryService.CustomerPartNumber(assembly.Owner, i.ObjectId, i.Brand);
                    return (IToolItemInfo)item;
                }).ToList()
            };
        }

        private static object AddToolItem(ServerState state, Catalogue catalogue, Call call, ClientAddToolItemContext request)
        {
            lock (state)
            {
                var user = state.RequireUser(call);
                var assembly = state.ToolAssemblies.FirstOrDefault(a => a.Info.Id == request.AssemblyId && a.Owner == user)
                    ?? throw ServiceFault.Argument("AssemblyId", "There is no tool assembly " + request.AssemblyId + ".");
                var entry = catalogue.Items.FirstOrDefault(i => i.Id == request.ObjectId)
                    ?? throw ServiceFault.Argument("ObjectId", "There is no catalogue item " + request.ObjectId + ".");
                if (request.ToolItemIdToConnectTo != 0 && assembly.Items.All(i => i.Id != request.ToolItemIdToConnectTo))
                    throw ServiceFault.Argument("ToolItemIdToConnectTo", "There is no tool item " + request.ToolItemIdToConnectTo + " in this assembly.");
                var root = assembly.Items.FirstOrDefault(i => i.MsToolItemId == null);
                var item = NewItem(state, entry);
                // Always free form is kept as a free-form connection; any other mode connects the item.
                item.ToolItemConnectionMode = request.ToolItemConnectionMode == ToolItemConnectionMode.AlwaysFreeForm ? ToolItemConnectionMode.FreeForm : ToolItemConnectionMode.Connected;
                item.MsPortNumber = request.ToolItemToConnectToPortNumber;
                // Connected where asked; else a machine-side item goes in front of the assembly and any other
                // goes on the workpiece side of the item added last.
                if (request.ToolItemIdToConnectTo != 0)
                    item.MsToolItemId = request.ToolItemIdToConnectTo;
                else if (request.IsMachineSideToolItem && root != null)
                    root.MsToolItemId = item.Id;
                else
                    item.MsToolItemId = assembly.Items.LastOrDefault()?.Id;
                assembly.Items.Add(item);
                assembly.Info.DateModified = DateTime.UtcNow;
                return new List<long> { item.Id };
            }
        }

        /// <summary>A new tool item of the catalogue entry.</summary>
        public static ToolItemInfo NewItem(ServerState state, CatalogueEntry entry) => new ToolItemInfo
        {
            Id = state.NextId(), ObjectId = entry.Id, ParentNodeId = entry.ParentId, Brand = entry.Brand, Quantity = 1,
            IsDeletable = true, IsEditable = true, DateCreated = DateTime.UtcNow, DateModified = DateTime.UtcNow,
            // An item the catalogue marks obsolete, with the replacement it names.
            ToolStatus = Value(entry, "obsolete") == "true" ? ToolStatus.Obsolete : ToolStatus.Active, HasReplacement = Value(entry, "replacement") != null,
            ProductInfo = new ToolProductInfo
            {
                ObjectId = entry.Id, ParentNodeId = entry.ParentId, Brand = entry.Brand, CanBePurchased = true,
                CatalogNumber = Value(entry, "partNumber"), MaterialNumber = Value(entry, "partNumber"), Description = entry.Name,
                // An item with a shank is clamped in an adapter, which the machine adapter advisor finds.
                SupportsMachineAdapterAdvisor = Value(entry, "shank") != null
            }
        };

        private static string Value(CatalogueEntry entry, string name) => entry.Values.TryGetValue(name, out var value) ? value : null;

        private static decimal? Number(CatalogueEntry entry, string name) =>
            decimal.TryParse(Value(entry, name), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : null;

        /// <summary>
        /// What the projection length of an item may be: only an item whose catalogue entry gives its overall length and
        /// clamping lengths (mm) can be extended; the projection is what sticks out of the clamp.
        /// </summary>
        private static ToolExtensionInfo Extension(Catalogue catalogue, SavedToolAssembly assembly, ToolItemInfo item)
        {
            var entry = catalogue.Items.First(i => i.Id == item.ObjectId);
            decimal? oal = Number(entry, "overallLength"), min = Number(entry, "clampingMin"), max = Number(entry, "clampingMax"), clamping = Number(entry, "clampingDefault");
            if (oal == null || min == null || max == null || clamping == null)
                return new ToolExtensionInfo { IsToolExtensionSupported = false };
            var delta = assembly.Deltas.TryGetValue(item.Id, out var d) ? d : 0;
            return new ToolExtensionInfo
            {
                IsToolExtensionSupported = true, Oal = oal, PL = 0, ClampingLengthMin = min, ClampingLengthMax = max, ClampingLengthDefault = clamping,
                FullGripClampingLength = max, ProjectionLengthDefault = oal - clamping, ProjectionLengthMin = oal - max, ProjectionLengthMax = oal - min,
                ProjectionLengthValue = oal - clamping + delta, ClampingLengthValue = clamping - delta
            };
        }

        /// <summary>Stores each item's change of projection length (in the request's unit); the client warns of a length out of its range, and keeps it.</summary>
        private static bool SetExtension(ServerState state, Catalogue catalogue, Call call, ToolExtensionInfoDictionary request)
        {
            lock (state)
            {
                var user = state.RequireUser(call);
                foreach (var change in request.ToolItemToExtensionValue ?? new Dictionary<long, decimal>())
                {
                    var assembly = state.ToolAssemblies.FirstOrDefault(a => a.Owner == user && a.Items.Any(i => i.Id == change.Key))
                        ?? throw ServiceFault.Argument(Args.ToolItemId, "There is no tool item " + change.Key + " in your assemblies.");
                    var extension = Extension(catalogue, assembly, assembly.Items.Single(i => i.Id == change.Key));
                    if (!extension.IsToolExtensionSupported)
                        throw ServiceFault.Argument(Args.ToolItemId, "The projection length of tool item " + change.Key + " cannot be changed.");
                    assembly.Deltas[change.Key] = request.Unit == Units.Inch ? change.Value * 25.4m : change.Value;
                }
                return true;
            }
        }

        /// <summary>An item's drawn size (diameter, length in mm) from its catalogue values; null when they are not given.</summary>
        private static (float Diameter, float Length)? Shape(Catalogue catalogue, ToolItemInfo item)
        {
            var entry = catalogue.Items.First(i => i.Id == item.ObjectId);
            var diameter = Number(entry, "diameter") ?? Number(entry, "shankSize");
            var length = Number(entry, "overallLength") ?? Number(entry, "length");
            return diameter == null || length == null ? null : ((float)diameter, (float)length);
        }

        /// <summary>The complexities its model is made in: the one mesh serves the light and the heavy model, when any item is drawn.</summary>
        private static List<ModelComplexity> Complexities(Catalogue catalogue, SavedToolAssembly assembly) =>
            assembly.Items.Any(i => Shape(catalogue, i) != null) ? new List<ModelComplexity> { ModelComplexity.Low, ModelComplexity.High } : new List<ModelComplexity>();

        /// <summary>
        /// The assembly's mesh as the client's mesh reader takes it (binary PLY: vertices, triangles with a material index,
        /// materials as four RGBA colours): each item an eight-sided prism of its diameter and length, stacked from the
        /// machine side along z, the end that sticks out of its holder starting where the holder's clamp length ends.
        /// </summary>
        private static byte[] Mesh(Catalogue catalogue, SavedToolAssembly assembly)
        {
            const int sides = 8;
            var prisms = new List<(float Z, float Radius, float Length)>();
            float z = 0;
            for (var item = assembly.Items.FirstOrDefault(i => i.MsToolItemId == null); item != null; item = assembly.Items.FirstOrDefault(i => i.MsToolItemId == item.Id))
            {
                var shape = Shape(catalogue, item);
                if (shape == null)
                    continue;
                var extension = Extension(catalogue, assembly, item);
                var start = prisms.Count == 0 || !extension.IsToolExtensionSupported ? z : z - (float)extension.ClampingLengthValue.Value;
                prisms.Add((start, shape.Value.Diameter / 2, shape.Value.Length));
                z = start + shape.Value.Length;
            }
            if (prisms.Count == 0)
                return null;
            using (var ms = new MemoryStream())
            using (var w = new BinaryWriter(ms))
            {
                w.Write(Encoding.ASCII.GetBytes("ply\nformat binary_little_endian 1.0\nelement vertex " + prisms.Count * sides * 2 +
                    "\nelement face " + prisms.Count * sides * 2 + "\nelement material 2\nend_header\n"));
                foreach (var p in prisms)
                    for (int end = 0; end < 2; end++)
                        for (int s = 0; s < sides; s++)
                        {
                            w.Write(p.Radius * (float)Math.Cos(2 * Math.PI * s / sides));
                            w.Write(p.Radius * (float)Math.Sin(2 * Math.PI * s / sides));
                            w.Write(p.Z + end * p.Length);
                        }
                for (int n = 0; n < prisms.Count; n++)
                    for (int s = 0; s < sides; s++)
                    {
                        int a = n * sides * 2 + s, b = n * sides * 2 + (s + 1) % sides;
                        foreach (var face in new[] { (a, b, b + sides), (a, b + sides, a + sides) })
                        {
                            w.Write((byte)3); w.Write(face.Item1); w.Write(face.Item2); w.Write(face.Item3);
                            w.Write(n % 2);
                        }
                    }
                // Ambient, diffuse, emissive and specular colour of each material: grey and steel blue, by turns.
                w.Write(new byte[] { 40, 40, 40, 255, 160, 160, 160, 255, 0, 0, 0, 255, 255, 255, 255, 255 });
                w.Write(new byte[] { 20, 30, 50, 255, 70, 110, 180, 255, 0, 0, 0, 255, 255, 255, 255, 255 });
                w.Flush();
                return ms.ToArray();
            }
        }
    }
}
