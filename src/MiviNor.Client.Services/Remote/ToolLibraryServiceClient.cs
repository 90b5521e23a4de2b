/*
 * Wraps the tool library endpoints of the "/ToolLibrary.svc" service as typed client calls. Most
 * methods start a QueryStringBuilder from the caller's current query context, chain their own
 * arguments onto it, and pass the endpoint name, the resulting string and the optional callback to
 * the inherited WebAccessor.Get. Three calls carry nested data: fetching items for the current
 * user, creating tools per item, and creating and sending a job. These put a request object in a
 * POST body and pass a null query string instead. The class holds no fields of its own, so the
 * methods need no particular call order.
 */
using MiviNor.Client.Services.Utility;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Common.Core;
using MiviNor.Common.DrateDex;
using MiviNor.DataContracts;
using MiviNor.DataContracts.Filters;
using MiviNor.DataContracts.ToolLibrary;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.ToolLibrary;
using MiviNor.Enumerations;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviNor.Client.Services.Remote
{
    public class ToolLibraryServiceClient : ServiceClient, IToolLibraryServiceClient
    {
        /// <summary>
        /// Passes the shared client and the "/ToolLibrary.svc" path to the base class. ServiceName,
        /// used by every request below, comes from there.
        /// </summary>
        public ToolLibraryServiceClient(IMiviNorClient miviNorClient)
            : base(miviNorClient, "/ToolLibrary.svc")
        {
        }

        /// <summary>
        /// The query carries only the current context and the single assembly id, and it goes to
        /// the CopyTool endpoint.
        /// </summary>
        public ICollaborationServiceResult CopyTool(long toolAssemblyId, IApplicationSettings applicationSettings, OnResult<ICollaborationServiceResult> cb = null)
        {
            var queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssemblyId(toolAssemblyId);

            return WebAccessor.Get<ICollaborationServiceResult>(ServiceName, "CopyTool", queryStringBuilder.ToString(), cb);
        }

        /// <summary>
        /// Batch form of CopyTool: every id is added to one query string and sent in a single
        /// request, unlike RemoveTools, which splits its ids into chunks.
        /// </summary>
        public List<ICollaborationServiceResult> CopyTools(List<long> toolAssemblyIds, IApplicationSettings applicationSettings, OnResult<List<ICollaborationServiceResult>> cb = null)
        {
            var queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssembliesIds(toolAssemblyIds);

            return WebAccessor.Get<List<ICollaborationServiceResult>>(ServiceName, "CopyTools", queryStringBuilder.ToString(), cb);
        }

        /// <summary>
        /// Same as CopyTool, but it also adds the target ToolLibraryType and calls the
        /// CopyToolFromJob endpoint.
        /// </summary>
        public ICollaborationServiceResult CopyToolFromJob(long toolAssemblyId, ToolLibraryType toolLibraryTypeId, IApplicationSettings applicationSettings, OnResult<ICollaborationServiceResult> cb = null)
        {
            var queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssemblyId(toolAssemblyId)
                .AddToolLibraryType(toolLibraryTypeId);

            return WebAccessor.Get<ICollaborationServiceResult>(ServiceName, "CopyToolFromJob", queryStringBuilder.ToString(), cb);
        }

        /// <summary>
        /// Batch form of CopyToolFromJob: one library type applies to every id in the list.
        /// </summary>
        public List<ICollaborationServiceResult> CopyToolsFromJob(List<long> toolAssemblyIds, ToolLibraryType toolLibraryTypeId, IApplicationSettings applicationSettings, OnResult<List<ICollaborationServiceResult>> cb = null)
        {
            var queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssembliesIds(toolAssemblyIds)
                .AddToolLibraryType(toolLibraryTypeId);

            return WebAccessor.Get<List<ICollaborationServiceResult>>(ServiceName, "CopyToolsFromJob", queryStringBuilder.ToString(), cb);
        }

        /// <summary>
        /// Copy From Tool Library to Job.
        /// </summary>
        /// <param name="toolAssemblyId"></param>
        /// <param name="copyToJobId"></param>
        /// <param name="applicationSettings"></param>
        /// <param name="isTemp">Boolean indicating that we are calling this method to copy temporary tool data to a compare job.</param>
        /// <param name="cb"></param>
        /// <returns></returns>
        public ICollaborationServiceResult CopyToolToJob(long toolAssemblyId, long copyToJobId, IApplicationSettings applicationSettings, bool isTemp = false, OnResult<ICollaborationServiceResult> cb = null)
        {
            // AddIsTemp is called whatever the value, so the default false is handed to the
            // builder as well.
            var queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssemblyId(toolAssemblyId)
                .AddCopyToJobId(copyToJobId)
                .AddIsTemp(isTemp);

            return WebAccessor.Get<ICollaborationServiceResult>(ServiceName, "CopyToolToJob", queryStringBuilder.ToString(), cb);
        }

        /// <summary>
        /// This overload also sends the requested ToolAssemblyInfoRequests flags as CSV and targets
        /// CopyToolToJobExt, returning ICollaborationCopyToolToJobResult. Unlike the first
        /// overload, isTemp has no default and comes before the requests.
        /// </summary>
        public ICollaborationCopyToolToJobResult CopyToolToJob(long toolAssemblyId, long copyToJobId, bool isTemp, IList<ToolAssemblyInfoRequests> requests, IApplicationSettings applicationSettings, OnResult<ICollaborationCopyToolToJobResult> cb = null)
        {
            var queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssemblyId(toolAssemblyId)
                .AddCopyToJobId(copyToJobId)
                .AddIsTemp(isTemp)
                .AddRequestsCsv<ToolAssemblyInfoRequests>(requests);

            return WebAccessor.Get<ICollaborationCopyToolToJobResult>(ServiceName, "CopyToolToJobExt", queryStringBuilder.ToString(), cb);
        }

        /// <summary>
        /// jobId is added with AddCopyToJobId, as in CopyToolToJob, and every assembly id goes out
        /// in one request.
        /// </summary>
        public List<ICollaborationServiceResult> CopyToolsToJob(List<long> toolAssemblyIds, long jobId, IApplicationSettings applicationSettings, OnResult<List<ICollaborationServiceResult>> cb = null)
        {
            var queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssembliesIds(toolAssemblyIds)
                .AddCopyToJobId(jobId);

            return WebAccessor.Get<List<ICollaborationServiceResult>>(ServiceName, "CopyToolsToJob", queryStringBuilder.ToString(), cb);
        }

        /// <summary>
        /// Removes tools. Provide a list of long values as deleteCustomToolObjectIds parameter to remove the specified CustomAssemblies items
        /// </summary>
        /// <param name="toolAssemblyId">The ObjectId of the ToolAssembly to remove</param>
        /// <param name="applicationSettings">The applicationSettings</param>
        /// <param name="deleteCustomToolObjectIds">A list of values representing the  ObjectIds of the custom items to remove from the ToolAssembly.</param>
        /// <param name="cb">The on In post callback.</param>
        /// <returns></returns>
        public ICollaborationServiceResult RemoveTool(long toolAssemblyId, IApplicationSettings applicationSettings, List<long> deleteCustomToolObjectIds = null, OnResult<ICollaborationServiceResult> cb = null)
        {
            // When AnyOpt finds no custom ids, an empty string is passed; the parameter defaults
            // to null. So the CSV adder is always called, and a list such as 4, 9 is passed as its
            // CSV form.
            var queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssemblyId(toolAssemblyId)
                .AddDeleteCustomToolObjectIdCsv(deleteCustomToolObjectIds.AnyOpt() ? deleteCustomToolObjectIds.ToCsv() : "") ;

            return WebAccessor.Get<ICollaborationServiceResult>(ServiceName, "RemoveTool", queryStringBuilder.ToString(), cb);
        }

        /// <summary>
        /// Removes tools. Provide a list of long values as deleteCustomToolObjectIds parameter to remove the specified CustomAssemblies items
        /// </summary>
        /// <param name="toolAssembliesIds">The list of ToolAssembly ObjectIDs to remove</param>
        /// <param name="applicationSettings">The applicationSettings</param>
        /// <param name="deleteCustomToolObjectIds">A list of values representing the  ObjectIds of the custom items to remove from the ToolAssemblies.</param>
        /// <param name="cb">The on In post callback.</param>
        /// <returns></returns>
        public List<ICollaborationServiceResult> RemoveTools(List<long> toolAssembliesIds, IApplicationSettings applicationSettings, List<long> deleteCustomToolObjectIds = null, OnResult<List<ICollaborationServiceResult>> cb = null)
        {
            List<ICollaborationServiceResult> results = new List<ICollaborationServiceResult>();

            // One RemoveTools request is sent for each chunk returned by SplitIds(500) rather than
            // one for the whole list. The same custom-id CSV is repeated in every chunk's request.
            toolAssembliesIds.SplitIds(500).ForEach((List<long> toolAssemblyIdsInChunk) =>
            {
                var queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                   .AddToolAssembliesIds(toolAssemblyIdsInChunk)
                   .AddDeleteCustomToolObjectIdCsv(deleteCustomToolObjectIds.AnyOpt() ? deleteCustomToolObjectIds.ToCsv() : "");

                // Results are appended in chunk order. cb is passed to every chunk's call rather
                // than once for the whole list.
                results.AddRange(WebAccessor.Get<List<ICollaborationServiceResult>>(ServiceName, "RemoveTools", queryStringBuilder.ToString(), cb));
            });

            return results;
        }

        public IToolLibraryInfo GetToolLibraryInfo(IApplicationSettings applicationSettings, ToolLibraryType toolLibraryType, IList<ToolAssemblyInfoRequests> requests = null, OnResult<IToolLibraryInfo> cb = null)
        {
            // Only null is replaced by the default seven flags; an empty list is kept and sent as
            // given.
            if (requests == null)
            {
                requests = new List<ToolAssemblyInfoRequests>
                {
                    ToolAssemblyInfoRequests.CustomNameLink,
                    ToolAssemblyInfoRequests.StarLink,
                    ToolAssemblyInfoRequests.ToolLibraryPaths,
                    ToolAssemblyInfoRequests.ParentToolIsCustom,
                    ToolAssemblyInfoRequests.ParentToolIsStandard,
                    ToolAssemblyInfoRequests.ParentToolIsObsolete,
                    ToolAssemblyInfoRequests.LocalEdit
                };
            }

            // The requested flags go out as CSV next to the library type, on top of the caller's
            // current query context.
            var queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddRequestsCsv<ToolAssemblyInfoRequests>(requests)
                .AddToolLibraryType(toolLibraryType);

            return WebAccessor.Get<IToolLibraryInfo>(ServiceName, "GetToolLibraryInfo", queryStringBuilder.ToString(), cb);
        }

        public virtual IToolLibraryItemsInfo GetToolLibraryItemsForCurrentUser(IApplicationSettings applicationSettings, Dictionary<Brand, List<long>> objectIdsPerBrand = null, bool ownedByCurrentUserOnly = false, DateTime? lastFetchedTime = null, OnResult<IToolLibraryItemsInfo> onResult = null)
        {
            // The current query context is copied into QueryContextFields inside the body, and
            // lastFetchedTime goes into LastFetchAllUtc. A null brand map or time is sent as null,
            // not replaced.
            var req = new DataContracts.ToolLibrary.ToolLibraryItemsRequest
            {
                QueryContext = new QueryContextFields(applicationSettings.CurrentQueryContext),
                ObjectIdsPerBrand = objectIdsPerBrand,
                OwnedByCurrentUserOnly = ownedByCurrentUserOnly,
                LastFetchAllUtc = lastFetchedTime
            };

            // A POST with a null query string: every argument travels in the request body.
            return WebAccessor.Post<DataContracts.ToolLibrary.ToolLibraryItemsRequest, IToolLibraryItemsInfo>(this.ServiceName,
                "GetToolLibraryItemsForCurrentUser", null, req, onResult);
        }

        public List<long> CreateToolsWithEachItem(ToolLibraryType toolLibraryType,
            Dictionary<Brand, Dictionary<long, List<long>>> parentNodeIdToObjectIdPerBrand,
            IApplicationSettings applicationSettings, IGroupedFilters groupedFilters, Units filterUnit, OnResult<List<long>> onResult = null)
        {
            var clientAddToolItemContexts = new List<ClientAddToolItemContext>();

            // The filter states are built once from groupedFilters and filterUnit, and that same
            // instance is shared by every context created below.
            var lastFiltersUsed = ToolProductTreeHelper.CreateClientFilterGroupStates(groupedFilters, filterUnit);

            // Flattens brand, then parent node, then object ids into one context per object id.
            // For example, {BrandA: {10: [1, 2]}, BrandB: {20: [3]}} gives three contexts: objects
            // 1 and 2 under node 10, and object 3 under node 20.
            foreach (var brandObjectIdsPair in parentNodeIdToObjectIdPerBrand)
            {
                var brand = brandObjectIdsPair.Key;

                foreach (var parentNodeIdToObjectIdsPair in brandObjectIdsPair.Value)
                {
                    var parentNodeId = parentNodeIdToObjectIdsPair.Key;
                    parentNodeIdToObjectIdsPair.Value.ForEach(objectId =>
                    {
                        // Each context gets its own query context restricted to the single brand
                        // it came from. That context uses the current units and language, false,
                        // and SearchBasis.ThreeDimensional, rather than the caller's full query
                        // context.
                        clientAddToolItemContexts.Add(new ClientAddToolItemContext
                        {
                            ObjectId = objectId,
                            ParentNodeId = parentNodeId,
                            LastFiltersUsed = lastFiltersUsed,
                            QueryContextFields = new QueryContextFields(new List<Brand> { brand }, applicationSettings.CurrentUnits, applicationSettings.CurrentLanguage, false, SearchBasis.ThreeDimensional)
                        });
                    });
                }
            }

            // Wraps the flattened list with the library type; the whole request goes to the
            // CreateToolsWithEachItemExt endpoint in the POST body.
            var createReq = new ClientCreateToolsWithEachItemContext
            {
                ToolLibraryType = toolLibraryType,
                ClientAddToolItemContexts = clientAddToolItemContexts
            };

            return WebAccessor.Post<ClientCreateToolsWithEachItemContext, List<long>>(ServiceName,
             "CreateToolsWithEachItemExt", null, createReq, onResult);
        }

        public bool ExpandCollapseAllTools(ToolLibraryType toolLibraryType, bool isCollapsed, IApplicationSettings applicationSettings, OnResult<bool> cb = null)
        {
            // The collapsed state is sent per library type, and the endpoint's bool answer is
            // returned as is.
            var queryStringBuilder = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolLibraryType(toolLibraryType)
                .AddIsCollapsed(isCollapsed);

            return WebAccessor.Get<bool>(ServiceName, "ExpandCollapseAllTools", queryStringBuilder.ToString(), cb);
        }

        public List<ISendJobResult> CreateAndSendJob(List<string> emailAddresses, string userMessage, List<long> toolAssemblyIds, List<long> toolItemIds
            , List<IToolItemInfoExtended> toolItemInfos, IApplicationSettings applicationSettings, OnResult<List<ISendJobResult>> onResult = null)
        {
            // One context per tool item info, restricted to that item's own brand. No filter
            // states are attached, unlike CreateToolsWithEachItem.
            var clientAddToolItemContexts = toolItemInfos.SelectOpt(toolItem => new ClientAddToolItemContext
            {
                ObjectId = toolItem.ObjectId,
                ParentNodeId = toolItem.ParentNodeId,
                LastFiltersUsed = null,
                QueryContextFields = new QueryContextFields(new List<Brand> { toolItem.Brand }, applicationSettings.CurrentUnits, applicationSettings.CurrentLanguage, false, SearchBasis.ThreeDimensional)
            }).ToList();

            // Assembly ids, item ids and the per-item contexts travel together with the
            // recipients, the message and the caller's full query context.
            var createReq = new CreateAndSendJobContext
            {
                ToolAssemblyIds = toolAssemblyIds,
                ToolItemIds = toolItemIds,
                ClientAddToolItemContexts = clientAddToolItemContexts,
                EmailAddresses = emailAddresses,
                UserMessage = userMessage,
                QueryContextFields = new QueryContextFields(applicationSettings.CurrentQueryContext)
            };

            // The POST returns collaboration results, which are reduced below to their
            // SendJobResult values.
            var result = WebAccessor.Post<CreateAndSendJobContext, List<ICollaborationSendJobResult>>(ServiceName, "CreateAndSendJob", null, createReq, null);

            // A null response is returned as null, not as an empty list.
            if (result == null)
            {
                return null;
            }

            // Keeps the response order, one SendJobResult per collaboration result.
            return result.Select(r => r.SendJobResult).ToList();
        }
    }
}
