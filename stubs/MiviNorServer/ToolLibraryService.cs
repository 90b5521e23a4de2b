// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// ToolLibrary.svc (each user's tool library: its tools made from catalogue items, copied to and from jobs, sent, removed),
// answered from the assemblies kept in ServerState (a library tool has no job and names its library) and catalogue.xml.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MiviNor.DataContracts;
using MiviNor.DataContracts.ToolLibrary;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.InventoryServices;
using MiviNor.DataContractsInterface.FolderOrganization;
using MiviNor.DataContractsInterface.ToolLibrary;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Shop;
using MiviNor.Enumerations.User;
using Args = MiviNor.Common.Core.ArgumentNames;

namespace MiviNorServer
{
    public static class ToolLibraryService
    {
        public static void Register(Router router, ServerState state, Catalogue catalogue)
        {
            router.Add("ToolLibrary", "GetToolLibraryInfo", call => Locked(state, () =>
            {
                var user = state.RequireUser(call);
                var tools = Library(state, user, Type(call)).ToList();
                return new ToolLibraryInfo
                {
                    Tools = tools.Select(t => (IToolAssemblyInfo)ServerState.Copy(t.Info)).ToList(),
                    Items = tools.SelectMany(t => t.Items).GroupBy(i => i.ObjectId)
                        .Select(g => (IToolLibraryItemInfo)new ToolLibraryItemInfo { ProductInfo = g.First().ProductInfo, Sources = new List<ToolLibraryItemSource> { ToolLibraryItemSource.Assembly } }).ToList(),
                    Inventories = new List<IInventoryInfo>(),
                    ToolsFolderInfos = FolderService.Folders(user, Type(call) == ToolLibraryType.Workholding ? FolderLocationType.MyWorkholdings : FolderLocationType.MyTools)
                        .Select(f => (IFolderInfo)ServerState.Copy(f)).ToList()
                };
            }));
            router.Add("ToolLibrary", "GetToolLibraryItemsForCurrentUser", call =>
            {
                var request = call.Read<ToolLibraryItemsRequest>();
                lock (state)
                    return new ToolLibraryItemsInfo
                    {
                        IsRefreshed = true,
                        BrandToObjectIds = Library(state, state.RequireUser(call), ToolLibraryType.ToolLibrary).SelectMany(t => t.Items)
                            .GroupBy(i => i.Brand).ToDictionary(g => g.Key, g => g.Select(i => i.ObjectId).Distinct().ToList())
                    };
            });
            router.Add("ToolLibrary", "CreateToolsWithEachItemExt", call =>
            {
                var request = call.Read<ClientCreateToolsWithEachItemContext>();
                lock (state)
                {
                    var user = state.RequireUser(call);
                    var entries = request.ClientAddToolItemContexts.Select(c => catalogue.Items.FirstOrDefault(i => i.Id == c.ObjectId)
                        ?? throw ServiceFault.Argument("ObjectId", "There is no catalogue item " + c.ObjectId + ".")).ToList();
                    return entries.Select(entry => NewTool(state, user, 0, request.ToolLibraryType, entry).Info.Id).ToList();
                }
            });
            router.Add("ToolLibrary", "CopyToolToJob", call => Locked(state, () =>
                CopyToJob(state, state.RequireUser(call), Long(call, Args.CopyToJobId), Long(call, Args.ToolAssemblyId), call.Bool(Args.IsTemp))));
            router.Add("ToolLibrary", "CopyToolsToJob", call => Locked(state, () => call.Longs(Args.ToolAssembliesIds)
                .Select(id => CopyToJob(state, state.RequireUser(call), Long(call, Args.CopyToJobId), id, false)).ToList()));
            router.Add("ToolLibrary", "CopyToolFromJob", call => Locked(state, () =>
            {
                var user = state.RequireUser(call);
                var source = Tool(state, user, Long(call, Args.ToolAssemblyId), a => a.Library == null);
                if (source == null)
                    return new CollaborationServiceResult { CollaborationOperationResult = CollaborationOperationResult.Failure };
                var copy = Copy(state, source, user, 0, Type(call));
                return new CollaborationServiceResult { CollaborationOperationResult = CollaborationOperationResult.Success, ToolAssemblyId = copy.Info.Id };
            }));
            router.Add("ToolLibrary", "CopyToolsFromJob", call => Locked(state, () =>
            {
                var user = state.RequireUser(call);
                return (call.Arg(Args.ToolAssembliesIds) ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).Select(id =>
                {
                    var source = Tool(state, user, id, a => a.Library == null);
                    return source == null ? new CollaborationServiceResult { CollaborationOperationResult = CollaborationOperationResult.Failure, ToolAssemblyId = id }
                        : new CollaborationServiceResult { CollaborationOperationResult = CollaborationOperationResult.Success, ToolAssemblyId = Copy(state, source, user, 0, Type(call)).Info.Id };
                }).ToList();
            }));
            router.Add("ToolLibrary", "CopyTools", call => Locked(state, () =>
            {
                var user = state.RequireUser(call);
                return (call.Arg(Args.ToolAssembliesIds) ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).Select(id =>
                {
                    var source = Tool(state, user, id, a => a.Library != null);
                    return source == null ? new CollaborationServiceResult { CollaborationOperationResult = CollaborationOperationResult.Failure, ToolAssemblyId = id }
                        : new CollaborationServiceResult { CollaborationOperationResult = CollaborationOperationResult.Success, ToolAssemblyId = Copy(state, source, user, 0, source.Library).Info.Id };
                }).ToList();
            }));
            // Job.svc's copy of assemblies into one of the caller's jobs, kept here beside the other copies. An assembly page's
            // Add to > Current job names the app's current job, which is its temporary job while no job of the list is open.
            router.Add("Job", "CopyToolAssemblies", call => JobService.Locked(state, call, user =>
            {
                var job = JobService.FindJobOrTemp(state, user, Long(call, Args.CopyToJobId));
                return (call.Arg(Args.ToolAssembliesIds) ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(long.Parse)
                    .Select(id => Tool(state, user, id, a => true) ?? throw ServiceFault.Argument(Args.ToolAssembliesIds, "There is no assembly " + id + "."))
                    .Select(a => Copy(state, a, user, job.Info.Id, null).Info.Id).ToList();
            }));
            // My tools' Send copy to: Job.svc's job for each receiver, each result with the collaboration results of none.
            router.Add("ToolLibrary", "CreateAndSendJob", call => JobService.CreateAndSend(state, catalogue, call)
                .Select(r => new CollaborationSendJobResult { SendJobResult = r, CollaborationResults = new List<ICollaborationServiceResult>() }).ToList());
            router.Add("ToolLibrary", "RemoveTool", call => Locked(state, () => Remove(state, call, new List<long> { Long(call, Args.ToolAssemblyId) }).Single()));
            router.Add("ToolLibrary", "RemoveTools", call => Locked(state, () =>
                Remove(state, call, (call.Arg(Args.ToolAssembliesIds) ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToList())));
        }

        private static object Locked(ServerState state, Func<object> handler)
        {
            lock (state)
                return handler();
        }

        private static long Long(Call call, string name) => long.TryParse(call.Arg(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : 0;

        /// <summary>The library the call names: the client names the user's tools (and workholdings) library by several types.</summary>
        private static ToolLibraryType Type(Call call) => !Enum.TryParse<ToolLibraryType>(call.Arg(Args.ToolLibraryType), out var type) ? ToolLibraryType.ToolLibrary
            : type is ToolLibraryType.Tools or ToolLibraryType.MyTools or ToolLibraryType.MyToolsLibrary ? ToolLibraryType.ToolLibrary
            : type is ToolLibraryType.Workholdings or ToolLibraryType.MyWorkholdings or ToolLibraryType.MyWorkholdingsLibrary ? ToolLibraryType.Workholding : type;

        private static IEnumerable<SavedToolAssembly> Library(ServerState state, UserAccount user, ToolLibraryType type) =>
            state.ToolAssemblies.Where(a => a.Owner == user && a.Library == type && !a.Purged);

        private static SavedToolAssembly Tool(ServerState state, UserAccount user, long id, Func<SavedToolAssembly, bool> where) =>
            state.ToolAssemblies.FirstOrDefault(a => a.Info.Id == id && a.Owner == user && !a.Purged && where(a));

        private static SavedToolAssembly NewAssembly(ServerState state, UserAccount user, long jobId, ToolLibraryType? library, string title, string description)
        {
            var assembly = new SavedToolAssembly
            {
                JobId = jobId, Library = library, Owner = user,
                Info = new ToolAssemblyInfo { Id = state.NextId(), Title = title, Description = description, DateCreated = DateTime.UtcNow, DateModified = DateTime.UtcNow, IsOwnedByCurrentUser = true,
                    CreatedBy = user.Info.EmailAddress, ModifiedBy = user.Info.EmailAddress, TargetLibraryType = library ?? ToolLibraryType.ToolLibrary }
            };
            state.ToolAssemblies.Add(assembly);
            return assembly;
        }

        /// <summary>A tool of the catalogue item alone, in the job or library given.</summary>
        public static SavedToolAssembly NewTool(ServerState state, UserAccount user, long jobId, ToolLibraryType? library, CatalogueEntry entry)
        {
            var tool = NewAssembly(state, user, jobId, library, entry.Name, "");
            tool.Items.Add(ToolAssemblyService.NewItem(state, entry));
            tool.Info.Brands = new List<Brand> { tool.Items[0].Brand };
            return tool;
        }

        /// <summary>
        /// A copy of the assembly and its items (new ids, the same connections) in the job or library given, with its
        /// connection mode, its items' projection lengths and its saved feeds-and-speeds input.
        /// </summary>
        public static SavedToolAssembly Copy(ServerState state, SavedToolAssembly source, UserAccount user, long jobId, ToolLibraryType? library)
        {
            var copy = NewAssembly(state, user, jobId, library, source.Info.Title, source.Info.Description);
            copy.Info.Brands = source.Info.Brands?.ToList();
            copy.Info.DefaultToolItemConnectionMode = source.Info.DefaultToolItemConnectionMode;
            var ids = source.Items.ToDictionary(i => i.Id, i => state.NextId());
            foreach (var item in source.Items)
            {
                var itemCopy = ServerState.Copy(item);
                itemCopy.Id = ids[item.Id];
                itemCopy.MsToolItemId = item.MsToolItemId == null ? null : ids[item.MsToolItemId.Value];
                copy.Items.Add(itemCopy);
            }
            copy.Deltas = source.Deltas.ToDictionary(d => ids[d.Key], d => d.Value);
            state.CopyFeedsAndSpeeds(source.Info.Id, copy.Info.Id);
            return copy;
        }

        /// <summary>
        /// The library tool copied into the caller's job (the copy's id): JobNotFound, or Failure when the tool is not the
        /// caller's (the tool's id, by which the client names what failed).
        /// </summary>
        private static CollaborationServiceResult CopyToJob(ServerState state, UserAccount user, long jobId, long toolId, bool isTemp)
        {
            var source = Tool(state, user, toolId, a => a.Library != null);
            var fault = state.Jobs.Any(j => j.Info.Id == jobId && j.Owner == user && !j.Purged) ? (source == null ? CollaborationOperationResult.Failure : (CollaborationOperationResult?)null)
                : CollaborationOperationResult.JobNotFound;
            if (fault != null)
                return new CollaborationServiceResult { CollaborationOperationResult = fault.Value, JobId = jobId, ToolAssemblyId = toolId };
            var copy = Copy(state, source, user, jobId, null);
            copy.IsTemp = isTemp;
            return new CollaborationServiceResult { CollaborationOperationResult = CollaborationOperationResult.Success, JobId = jobId, ToolAssemblyId = copy.Info.Id };
        }

        private static List<CollaborationServiceResult> Remove(ServerState state, Call call, List<long> ids)
        {
            var user = state.RequireUser(call);
            return ids.Select(id =>
            {
                var tool = Tool(state, user, id, a => a.Library != null);
                if (tool != null)
                    tool.Purged = true;
                return new CollaborationServiceResult
                {
                    CollaborationOperationResult = tool == null ? CollaborationOperationResult.Failure : CollaborationOperationResult.Success,
                    ToolAssemblyId = id
                };
            }).ToList();
        }
    }
}
