/*
 * Client-side wrapper for the remote job service, covering jobs, tool assemblies, tool items, misc
 * items and job features. Most methods build a QueryStringBuilder from
 * applicationSettings.CurrentQueryContext, chain their arguments onto it, and send it with
 * WebAccessor.Get under a named remote operation. The methods that take a request-context object
 * instead send it as the body of WebAccessor.Post with a null query string. The optional OnResult
 * callback is usually handed straight to the accessor. The only shared state is a static lock that
 * serializes GetToolAssemblyInfo across every instance. UploadJobImage makes two calls in
 * sequence: it uploads a file through the file service client, then links the resulting document
 * to the job.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.Common.Core;
using MiviNor.Common.Core.Exceptions;
using MiviNor.Common.Core.ThreadSafeCollections;
using MiviNor.Common.DrateDex;
using MiviNor.Common.RuleEngineCommonInfrastructure;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Doc;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;
using MiviNor.Enumerations.Config;
using MiviNor.DataContracts.Models;
using MiviNor.Interface;

namespace MiviNor.Client.Services.Remote
{
    /// <summary>
    /// Facilitate creation of Jobs and ToolAssemblies
    /// </summary>
    public class JobServiceClient : ServiceClient, IJobServiceClient
    {

        /// <summary>
        /// Because this field is static, one lock object is shared by every JobServiceClient in the
        /// process. Calls through the locking GetToolAssemblyInfo are therefore serialized across
        /// all instances, not only within a single client.
        /// </summary>
        private static object _getToolAssemblyInfoQueryLock = new object();

        /// <summary>
        /// This version acquires a lock, preventing concurrent visits. This is often needed when the underlying implementation
        /// opens a database transaction out of concern reads and writes may get stuck waiting on each other. IE deadlock.
        /// </summary>
        /// <param name="toolAssemblyId"></param>
        /// <param name="applicationSettings"></param>
        /// <param name="requests"></param>
        /// <param name="toolLibraryTypes"></param>
        /// <param name="userInventoryIds"></param>
        /// <param name="cb"></param>
        /// <returns></returns>
        public IToolAssemblyInfo GetToolAssemblyInfo(long toolAssemblyId, IApplicationSettings applicationSettings,
        IList<ToolAssemblyInfoRequests> requests = null, List<ToolLibraryType> toolLibraryTypes = null,
        List<int> userInventoryIds = null, OnResult<IToolAssemblyInfo> cb = null)
        {
            // The lock is held for the whole remote call, so a second caller blocks until the
            // first request returns. The lock statement releases the lock when the call throws as
            // well.
            lock (_getToolAssemblyInfoQueryLock)
            {
                // Only this path is serialized. GetToolAssemblyInfo_ is public, and a caller that
                // invokes it directly takes no lock. toolLibraryTypes and userInventoryIds arrive
                // there as the "ForConnectables" lists.
                return GetToolAssemblyInfo_(toolAssemblyId, applicationSettings, requests, toolLibraryTypes, userInventoryIds, cb);
            }
        }

        /// <summary>
        /// Passes "/Job.svc" and the shared client to the ServiceClient base. The methods below
        /// rely on ServiceName and WebAccessor from that base, and UploadJobImage also reaches the
        /// file service through _miviNorClient.
        /// </summary>
        public JobServiceClient(IMiviNorClient miviNorClient)
            : base(miviNorClient, "/Job.svc")
        {
        }

        /// <summary>
        /// Create a Job -- a container of ToolAssemblies
        /// </summary>
        /// <param name="number">Usually a Work Order Number. An optional form field if user is creating, editing the Job</param>
        /// <param name="title">Name of the Job, presented in lists</param>
        /// <param name="description">Description of the Job</param>
        /// <param name="materialGroup">Material ID Standard material grade</param>
        /// <param name="materialDescription">Free entry material grade</param>
        /// <param name="applicationSettings"></param>
        /// <param name="cb">eg, response => { job = response.Value; }</param>
        /// <returns>job id</returns>
        public long CreateJob(string number, string title, string description, string materialGroup, string materialDescription,
        IApplicationSettings applicationSettings, OnResult<JobInfo> cb = null)
        {
            // Every query in this class starts from applicationSettings.CurrentQueryContext, so a
            // null applicationSettings throws a NullReferenceException before any request is sent.
            // The five job fields are chained on in a fixed order.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddNumber(number)
                .AddTitle(title)
                .AddDescription(description)
                .AddMaterialGroup(materialGroup)
                .AddMaterialDescription(materialDescription);

            // Only the Id of the returned JobInfo reaches the caller; the full object is available
            // only through cb. The .Id access assumes the accessor returns a non-null JobInfo.
            return WebAccessor.Get<JobInfo>(ServiceName, "CreateJob", queryString.ToString(), cb).Id;
        }

        /// <summary>
        /// This overload also sends the temp flag, returnJobIdOnly and the parent folder id, and it
        /// returns the whole JobInfo instead of just its id. How much returnJobIdOnly trims is
        /// decided by the remote CreateJob operation.
        /// </summary>
        public JobInfo CreateJob(string number, string title, string description, string materialGroup, string materialDescription, bool isTemp,
            bool returnJobIdOnly, int parentFolderId,
        IApplicationSettings applicationSettings, OnResult<JobInfo> cb = null)
        {
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddNumber(number)
                .AddTitle(title)
                .AddDescription(description)
                .AddMaterialGroup(materialGroup)
                .AddMaterialDescription(materialDescription)
                .AddIsTemp(isTemp)
                .AddReturnJobIdOnly(returnJobIdOnly)
                .AddParentFolderId(parentFolderId);

            return WebAccessor.Get<JobInfo>(ServiceName, "CreateJob", queryString.ToString(), cb);
        }

        /// <summary>
        /// isTemp defaults to false and is always added to the query. The new assembly id comes
        /// back as a long.
        /// </summary>
        public long CreateToolAssembly(string title, string description, long jobId, IApplicationSettings applicationSettings, bool isTemp = false, OnResult<long> cb = null)
        {
            // The job id goes onto the query first, so the new assembly is created under that job
            // together with its title and description.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddJobId(jobId)
                .AddTitle(title)
                .AddDescription(description)
                .AddIsTemp(isTemp);

            return WebAccessor.Get<long>(ServiceName, "CreateToolAssembly", queryString.ToString(), cb);
        }

        public IToolAssemblyInfo CreateToolAssemblyWithItems(ClientCreateToolAssemblyWithItemsContext clientCreateToolAssemblyWithItems,
            OnResult<IToolAssemblyInfo> cb = null)
        {
            // This is a POST: the query string is null and the whole context object is the body.
            // No applicationSettings parameter is taken here, so whatever query context the
            // service needs must travel inside the context object.
            return WebAccessor.Post(ServiceName, "CreateToolAssemblyWithItems", null, clientCreateToolAssemblyWithItems, cb);
        }

        public List<long> CreateToolAssembliesWithEachItem(ClientCreateToolAssembliesWithEachItemContext clientCreateToolAssembliesWithEachItemContext,
            OnResult<List<long>> onResult = null)
        {
            // The remote operation name "CreateToolAssembliesWithEachItemExt" differs from the
            // method name. The result is a list of ids, which is forwarded unchanged from the
            // accessor.
            return WebAccessor.Post(ServiceName, "CreateToolAssembliesWithEachItemExt",
                null, clientCreateToolAssembliesWithEachItemContext, onResult);
        }

        public IToolAssemblyWithToolItemTreeCopyResult CreateToolAssemblyWithToolItemTreeCopy(
            long toolAssemblyId, long extremityToolItemIdToExclude, bool isTemp,
            IApplicationSettings applicationSettings, IList<ToolAssemblyInfoRequests> requests = null, OnResult<IToolAssemblyWithToolItemTreeCopyResult> cb = null)
        {
            // Sends the source assembly id, the temp flag and the id of the extremity item to
            // exclude, with requests added as CSV. A null requests list is handed to
            // AddRequestsCsv as is.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssemblyId(toolAssemblyId)
                .AddIsTemp(isTemp)
                .AddExtremityToolItemIdToExclude(extremityToolItemIdToExclude)
                .AddRequestsCsv(requests);

            return WebAccessor.Get<IToolAssemblyWithToolItemTreeCopyResult>(ServiceName, "CreateToolAssemblyWithToolItemTreeCopy", queryString.ToString(), cb);
        }

        public IList<long> AddToolItem(IApplicationSettings applicationSettings, long objectId, long toolAssemblyId, bool onMachineSide = false,
            ToolItemConnectionMode toolItemConnectionMode = ToolItemConnectionMode.Primary, OnResult<IList<long>> cb = null)
        {
            // This overload sends only the object id, the assembly id and the machine-side flag.
            // The overload below also sends a parent node id and the connection mode.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddObjectId(objectId)
                .AddToolAssemblyId(toolAssemblyId)
                .AddOnMachineSide(onMachineSide);

            return WebAccessor.Get<IList<long>>(ServiceName, "AddToolItem", queryString.ToString(), cb);
        }

        public IList<long> AddToolItem(IApplicationSettings applicationSettings, long objectId, long parentNodeId, long toolAssemblyId,
           bool onMachineSide = false, ToolItemConnectionMode toolItemConnectionMode = ToolItemConnectionMode.Primary, OnResult<IList<long>> cb = null)
        {
            // parentNodeId goes out under the ParentObjectId key. The connection mode defaults to
            // Primary when the caller leaves it out.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddObjectId(objectId)
                .AddParentObjectId(parentNodeId)
                .AddToolAssemblyId(toolAssemblyId)
                .AddOnMachineSide(onMachineSide)
                .AddToolItemConnectionMode(toolItemConnectionMode);

            return WebAccessor.Get<IList<long>>(ServiceName, "AddToolItem", queryString.ToString(), cb);
        }

        public IList<long> AddToolItemExt(ClientAddToolItemContext clientAddToolItemContext, OnResult<IList<long>> onResult = null)
        {
            // POST variant of AddToolItem. The context object is the body and carries all of its
            // own fields.
            return WebAccessor.Post(ServiceName, "AddToolItemExt", null, clientAddToolItemContext, onResult);
        }

        /// <summary>
        /// Add Misc Item
        /// </summary>
        /// <param name="toolAssemblyId"></param>
        /// <param name="description"></param>
        /// <param name="objectId"></param>
        /// <param name="parentNodeId"></param>
        /// <param name="applicationSettings"></param>
        /// <param name="materialNumber"></param>
        /// <param name="brand"></param>
        /// <param name="otherBrandDescription"></param>
        /// <param name="cb"></param>
        /// <returns></returns>
        public long AddMiscItem(long toolAssemblyId, string description, long objectId,
            long parentNodeId, IApplicationSettings applicationSettings, string materialNumber,
            Brand brand, string otherBrandDescription, OnResult<long> cb = null)
        {
            // A new QueryContext is built from the current one plus a one-element
            // ListThreadSafe<Brand> holding the given brand, and that context seeds the builder.
            // The misc-item methods that take a Brand all follow this pattern.
            var queryString = new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand> { brand }))
                .AddObjectId(objectId)
                .AddParentObjectId(parentNodeId)
                .AddDescription(description)
                .AddMaterialNumber(materialNumber)
                .AddToolAssemblyId(toolAssemblyId)
                .AddOtherBrandDescription(otherBrandDescription);

            return WebAccessor.Get<long>(ServiceName, "AddMiscItem", queryString.ToString(), cb);
        }

        public long ReplaceMiscItem(long assemblyId, long objectIdOld, long objectIdNew, IApplicationSettings applicationSettings,
        Brand brand, OnResult<long> cb = null)
        {
            // Uses the same single-brand context. The item being replaced travels as MiscItemId
            // and its replacement as ObjectId, so swapping the two arguments reverses the
            // replacement.
            var queryString = new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand> { brand }))
                .AddToolAssemblyId(assemblyId)
                .AddMiscItemId(objectIdOld)
                .AddObjectId(objectIdNew);

            return WebAccessor.Get<long>(ServiceName, "ReplaceMiscItem", queryString.ToString(), cb);
        }

        public ICollaborationServiceResult DeleteJob(long jobId, IApplicationSettings applicationSettings, OnResult<bool> cb = null)
        {
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddJobId(jobId);

            // Returns the collaboration result object itself, and the caller inspects it for the
            // outcome. PurgeJob reduces the same kind of result to a bool.
            return WebAccessor.Get<ICollaborationServiceResult>(ServiceName, "DeleteJob", queryString.ToString());
        }

        public List<ICollaborationServiceResult> DeleteJobs(List<long> jobIds, IApplicationSettings applicationSettings, OnResult<bool> cb = null)
        {
            // Collects the results from every chunk request into one list, which is returned to
            // the caller.
            var results = new List<ICollaborationServiceResult>();

            // SplitIds breaks jobIds into chunks, and each chunk becomes its own DeleteJobs
            // request with its own query string. A null jobIds list fails here before any request
            // is sent.
            jobIds.SplitIds().ForEach(jobIdsInChunk =>
            {
                var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext).AddJobIds(jobIdsInChunk);
                // Chunk results are appended in chunk order. If a later chunk's request throws,
                // the earlier chunks have already been sent to the service and their results are
                // not returned.
                results.AddRange(WebAccessor.Get<List<ICollaborationServiceResult>>(ServiceName, "DeleteJobs",
                    queryString.ToString()));
            });

            // The list holds every result returned across all chunks, in the order the chunks were
            // sent.
            return results;
        }

        public bool RecoverJob(long jobId, IApplicationSettings applicationSettings, OnResult<bool> cb = null)
        {
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddJobId(jobId);
            // Returns the service's bool for the recovery of this single job.
            return WebAccessor.Get<bool>(ServiceName, "RecoverJob", queryString.ToString(), cb);
        }

        public bool RecoverToolAssembly(long toolAssemblyId, IApplicationSettings applicationSettings, OnResult<bool> cb = null)
        {
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssemblyId(toolAssemblyId);
            // Same pattern as RecoverJob, keyed by the tool assembly id.
            return WebAccessor.Get<bool>(ServiceName, "RecoverToolAssembly", queryString.ToString(), cb);
        }

        public bool RecoverToolAssembliesForJob(List<long> toolAssembliesIds, IApplicationSettings applicationSettings, OnResult<bool> cb = null)
        {
            // Sends only the assembly id list, under the ToolAssembliesIds key, to the
            // "RecoverToolAssemblies" operation.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssembliesIds(toolAssembliesIds);

            return WebAccessor.Get<bool>(ServiceName, "RecoverToolAssemblies", queryString.ToString(), cb);
        }

        public bool PurgeJob(long jobId, IApplicationSettings applicationSettings, OnResult<bool> cb = null)
        {
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddJobId(jobId);

            // Returns true only when the result's CollaborationOperationResult equals Success, so
            // every other enum value yields false. A null result from the accessor would throw on
            // the property access.
            return WebAccessor.Get<ICollaborationServiceResult>(ServiceName, "PurgeJob", queryString.ToString()).CollaborationOperationResult == CollaborationOperationResult.Success;
        }

        public bool DeleteToolAssembly(long toolAssemblyId, IApplicationSettings applicationSettings, OnResult<bool> cb = null)
        {
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssemblyId(toolAssemblyId);

            // Returns the service's bool for deleting a single tool assembly.
            return WebAccessor.Get<bool>(ServiceName, "DeleteToolAssembly", queryString.ToString(), cb);
        }

        public List<IDeleteOperationResult> DeleteToolAssemblies(List<long> toolAssemblyIds, IApplicationSettings applicationSettings, OnResult<List<IDeleteOperationResult>> cb = null)
        {
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssembliesIds(toolAssemblyIds);

            // Unlike DeleteJobs, the whole id list is sent in one request and is not chunked. One
            // IDeleteOperationResult comes back for each item the service reports.
            return WebAccessor.Get<List<IDeleteOperationResult>>(ServiceName, "DeleteToolAssemblies", queryString.ToString(), cb);
        }

        public bool PurgeToolAssembly(long toolAssemblyId, IApplicationSettings applicationSettings, OnResult<bool> callback = null)
        {
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssemblyId(toolAssemblyId);

            // The callback parameter is named callback here, but it is passed through the same way
            // as cb elsewhere.
            return WebAccessor.Get<bool>(ServiceName, "PurgeToolAssembly", queryString.ToString(), callback);
        }

        /// <summary>
        /// Remove item from ToolAssembly.
        /// </summary>
        /// <param name="toolItemId"></param>
        /// <param name="applicationSettings"></param>
        /// <param name="toolItemConnectionMode"></param>
        /// <param name="cb"></param>
        /// <returns></returns>
        public bool RemoveToolItem(long toolItemId, IApplicationSettings applicationSettings,
        ToolItemConnectionMode toolItemConnectionMode = ToolItemConnectionMode.Primary, OnResult<bool> cb = null)
        {
            // The connection mode defaults to Primary and is sent together with the tool item id.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolItemId(toolItemId)
                .AddToolItemConnectionMode(toolItemConnectionMode);

            return WebAccessor.Get<bool>(ServiceName, "RemoveToolItem", queryString.ToString(), cb);
        }

        /// <summary>
        /// Remove a misc item
        /// </summary>
        /// <param name="miscItemId"></param>
        /// <param name="applicationSettings"></param>
        /// <param name="cb"></param>
        public bool RemoveMiscItem(long miscItemId, IApplicationSettings applicationSettings, Brand brand, OnResult<bool> cb = null)
        {
            // Scopes the request to the single given brand before adding the misc item id, as
            // AddMiscItem does.
            var query = new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand> { brand });
            var queryString = new QueryStringBuilder(query)
                .AddMiscItemId(miscItemId);

            return WebAccessor.Get<bool>(ServiceName, "RemoveMiscItem", queryString.ToString(), cb);
        }

        public bool UpdateJob(long jobId, string number, string title, string description, string materialGroup, string materialDescription,
        int? materialId, string materialStandard, Brand? materialBrand, IApplicationSettings applicationSettings, OnResult<bool> cb = null)
        {
            // Builds the POST body. A title that is null, empty or whitespace, for example "   ",
            // is sent as null. Every other field, including an empty description, is passed
            // exactly as given.
            var ctx = new UpdateJobContext
            {
                JobId = jobId,
                Number = number,
                Title = title.IsNullOrEmptyOrWhiteSpace() ? null : title,
                Description = description,
                MaterialGroup = materialGroup,
                MaterialDescription = materialDescription,
                MaterialId = materialId,
                MaterialStandard = materialStandard,
                MaterialBrand = materialBrand
            };

            // The context is posted to "UpdateJobExt" as the body with a null query string, so the
            // nullable material fields travel as nulls when they are not set.
            return WebAccessor.Post(ServiceName, "UpdateJobExt", null, ctx, cb);
        }

        public bool UpdateToolAssembly(long toolAssemblyId, string title, string description, bool isCollapsed, IApplicationSettings applicationSettings, OnResult<bool> cb = null)
        {
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssemblyId(toolAssemblyId)
                .AddTitle(title)
                .AddDescription(description)
                .AddIsCollapsed(isCollapsed);
            return WebAccessor.Get<bool>(ServiceName, "UpdateToolAssembly", queryString.ToString(), cb);
        }

        public bool ReportAssemblyProblem(long toolAssemblyId, ReportProblemEnum reportProblemEnum,
            List<string> additionalInfo, string problemDescription, IApplicationSettings applicationSettings, OnResult<bool> cb = null)
        {
            // The problem report is posted as a body. QueryContextFields is built from a new
            // QueryContext wrapping the current one, because this body has no query string to
            // carry that context.
            var clientRequestContext = new ReportToolAssemblyProblemRequestContext
            {
                AssemblyId = toolAssemblyId,
                ReportProblemEnumItem = reportProblemEnum,
                ProblemDescription = problemDescription,
                AdditionalInformation = additionalInfo,
                QueryContextFields = new QueryContextFields(new QueryContext(applicationSettings.CurrentQueryContext))
            };

            return WebAccessor.Post(ServiceName, "ReportAssemblyProblem", null, clientRequestContext, cb);
        }

        public bool UpdateMiscItem(long miscItemId, string productDescription, string catalogNumber, string grade,
        IApplicationSettings applicationSettings, int quantity = 0, OnResult<bool> cb = null)
        {
            // quantity defaults to 0 and is added to the query even when the caller leaves it out.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddMiscItemId(miscItemId)
                .AddProductDescription(productDescription)
                .AddCatalogNumber(catalogNumber)
                .AddGrade(grade)
                .AddQuantity(quantity);
            return WebAccessor.Get<bool>(ServiceName, "UpdateMiscItem", queryString.ToString(), cb);
        }

        public IList<IJobInfo> ListAllJobs(IApplicationSettings applicationSettings, OnResult<IList<IJobInfo>> cb = null)
        {
            // Nothing is chained onto this builder, so the query carries only the fields taken
            // from the current query context.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext);
            // Uses GetEnumerable instead of Get, so the response is read as a list of IJobInfo.
            return WebAccessor.GetEnumerable<IJobInfo>(ServiceName, "ListAllJobs", queryString.ToString(),cb);
        }

        public IJobsInformation ListCurrentUserJobs(IApplicationSettings applicationSettings, bool createdByOnly = false, OnResult<IJobsInformation> cb = null)
        {
            // createdByOnly defaults to false and is always sent.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddCreatedByOnly(createdByOnly);
            return WebAccessor.Get<IJobsInformation>(ServiceName, "ListCurrentUserJobs", queryString.ToString(), cb);
        }

        public IJobInfo GetJobInfoById(IApplicationSettings applicationSettings, long jobId)
        {
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext);
            // The return value of AddJobId is ignored here, which relies on the builder recording
            // the job id on itself. UpdateJobFeature depends on the same behaviour.
            queryString.AddJobId(jobId);
            // No callback is passed, so the result reaches the caller only through the return
            // value.
            return WebAccessor.Get<IJobInfo>(ServiceName, "GetJobInfo", queryString.ToString());
        }

        public IList<IToolAssemblyInfo> ListJobsToolAssemblies(long jobId, ToolLibraryType toolLibraryType,
        IApplicationSettings applicationSettings, IList<ToolAssemblyInfoRequests> requests = null,
        OnResult<IList<IToolAssemblyInfo>> cb = null)
        {
            // Takes a single ToolLibraryType value, whereas GetToolAssemblyInfo_ takes a list of
            // them for connectables.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddJobId(jobId)
                .AddToolLibraryType(toolLibraryType)
                .AddRequestsCsv(requests);

            return WebAccessor.GetEnumerable<IToolAssemblyInfo>(ServiceName, "ListJobsToolAssemblies", queryString.ToString(),cb);
        }

        public IToolAssemblyItems GetToolAssemblyItems(long toolAssemblyId, IApplicationSettings applicationSettings,
        IList<ToolAssemblyInfoRequests> requests = null, OnResult<IToolAssemblyItems> cb = null)
        {
            // Assembly id and optional requests CSV, the same shape as GetToolItemTree below.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssemblyId(toolAssemblyId).AddRequestsCsv(requests);

            return WebAccessor.Get<IToolAssemblyItems>(ServiceName, "GetToolAssemblyItems", queryString.ToString(), cb);
        }

        public IToolItemTree GetToolItemTree(long toolAssemblyId, IApplicationSettings applicationSettings,
        IList<ToolAssemblyInfoRequests> requests = null, OnResult<IToolItemTree> cb = null)
        {
            // The same query shape as GetToolAssemblyItems, sent to a different remote operation.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssemblyId(toolAssemblyId).AddRequestsCsv(requests);

            return WebAccessor.Get<IToolItemTree>(ServiceName, "GetToolItemTree", queryString.ToString(), cb);
        }

        /// <summary>
        /// This variant takes no lock. GetToolAssemblyInfo wraps it in the static lock.
        /// </summary>
        public IToolAssemblyInfo GetToolAssemblyInfo_(long toolAssemblyId, IApplicationSettings applicationSettings,
            IList<ToolAssemblyInfoRequests> requests = null, List<ToolLibraryType> toolLibraryTypesForConnectables = null,
            List<int> userInventoryIdsForConnectables = null, OnResult<IToolAssemblyInfo> cb = null)
        {
            // The two connectable lists default to null and are handed to the builder unchanged.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssemblyId(toolAssemblyId)
                .AddRequestsCsv(requests)
                .AddToolLibraryTypesForConnectables(toolLibraryTypesForConnectables)
                .AddUserInventoryIdsForConnectables(userInventoryIdsForConnectables);

            return WebAccessor.Get<IToolAssemblyInfo>(ServiceName, "GetToolAssemblyInfo", queryString.ToString(), cb);
        }

        public IList<IMiscItemInfo> GetMiscItems(long toolAssemblyId, IApplicationSettings applicationSettings, Brand brand,
            IList<ToolAssemblyInfoRequests> requests = null, OnResult<IList<IMiscItemInfo>> cb = null)
        {
            // Scopes the request to the single given brand, as the other misc-item methods do.
            var query = new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand> { brand });
            var queryString = new QueryStringBuilder(query)
                .AddToolAssemblyId(toolAssemblyId).AddRequestsCsv(requests);

            // Uses GetEnumerable, so the response is read as a list of IMiscItemInfo.
            return WebAccessor.GetEnumerable<IMiscItemInfo>(ServiceName, "GetMiscItems", queryString.ToString(), cb);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="jobId"></param>
        /// <param name="localAbsolutePathName"> Pass full path of file you wish to add to Job.</param>
        /// <param name="applicationSettings"></param>
        /// <param name="cb"></param>
        /// <returns></returns>
        public int UploadJobImage(long jobId, string localAbsolutePathName, IApplicationSettings applicationSettings, OnResult<bool> cb = null)
        {
            try
            {
                // The upload name is the base file name plus "_", an 18-digit local timestamp, and
                // the original extension. For example, "part.png" becomes "part_" followed by 18
                // digits and ".png". This keeps repeated uploads of the same file from sharing a
                // name, except within the same ten-thousandth of a second.
                var fileName = Path.GetFileNameWithoutExtension(localAbsolutePathName)
                    + "_" + DateTime.Now.ToString("yyyyMMddHHmmssffff") + Path.GetExtension(localAbsolutePathName);
                // The first of two remote calls: it uploads the local file as a user-contributed
                // document under the generated name.
                var fileInfo = _miviNorClient.FileServiceClient.UploadDoc(localAbsolutePathName,
                                                                                   PublisherId.UserContributed,
                                                                                   fileName);
                // imageId stays 0 when the upload returns nothing, and in that case the job is
                // left unchanged.
                int imageId = 0;
                // SetJobImage is called only after an upload that produced a file info object,
                // because it needs that object's DocumentId.
                if (fileInfo != null)
                {
                    imageId = fileInfo.DocumentId;
                    var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                        .AddJobId(jobId).AddImageId(imageId);

                    // Links the uploaded document to the job. The bool result is discarded, and cb
                    // is the only way to see it.
                    WebAccessor.Get<bool>(ServiceName, "SetJobImage", queryString.ToString(), cb);
                }

                // Returns the uploaded document id, or 0 when the upload returned no file info.
                return imageId;
            }
            catch (Exception e)
            {
                // Every exception from either call, including file path errors, is rethrown in the
                // form produced by MiviNorClient.WrapException.
                throw MiviNorClient.WrapException(e);
            }
        }

        public long CopyJob(long jobId, IApplicationSettings applicationSettings, OnResult<long> cb = null)
        {
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddJobId(jobId);
            // Returns the id produced by the service for the copy.
            return WebAccessor.Get<long>(ServiceName, "CopyJob", queryString.ToString(), cb);
        }

        public long CopyJobFeature(long copyFromJobFeatureId, long copyToJobId, IApplicationSettings applicationSettings, OnResult<long> cb = null)
        {
            // Source feature id and target job id are sent under separate keys, so the argument
            // order matters.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddCopyFromJobFeatureId(copyFromJobFeatureId)
                .AddCopyToJobId(copyToJobId);
            return WebAccessor.Get<long>(ServiceName, "CopyJobFeature", queryString.ToString(), cb);
        }

        public List<long> CopyJobFeatures(List<long> copyJobFeatureIds, long copyToJobId, IApplicationSettings applicationSettings, OnResult<List<long>> cb = null)
        {
            // The multi-feature form sends the whole id list in one request and returns a list of
            // ids.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddCopyFromJobFeatureIds(copyJobFeatureIds)
                .AddCopyToJobId(copyToJobId);
            return WebAccessor.Get<List<long>>(ServiceName, "CopyJobFeatures", queryString.ToString(), cb);
        }

        public List<ISendJobResult> SendJob(ISendJobRequest request, IApplicationSettings applicationSettings, OnResult<List<ISendJobResult>> cb = null)
        {
            // A null request, or a request without JobInfo, returns null without contacting the
            // service.
            if (request == null || request.JobInfo == null) return null;

            // The email address list is flattened with ToCsvOpt. The job thread flag and the user
            // message are sent alongside the job id.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddJobId(request.JobInfo.Id)
                .AddEmailAddressesCsv(request.EmailAddressesList.ToCsvOpt())
                .AddUserMessage(request.EmailUserMessage)
                .AddIncludeJobThread(request.IncludeJobThread);
            return WebAccessor.Get<List<ISendJobResult>>(ServiceName, "SendJob", queryString.ToString(), cb);
        }

        public List<ISendJobResult> CreateAndSendJob(CreateAndSendJobContext createAndSendJobContext, OnResult<List<ISendJobResult>> onResult = null)
        {
            // POST with the context object as the body. Creating and sending happen in one remote
            // operation.
            return WebAccessor.Post(ServiceName, "CreateAndSendJob", null, createAndSendJobContext, onResult);
        }

        public long CopyToolAssembly(long toolAssemblyId, IApplicationSettings applicationSettings, long copyToJobId = 0, OnResult<long> cb = null)
        {
            // copyToJobId defaults to 0, and the 0 is still added to the query.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssemblyId(toolAssemblyId)
                .AddCopyToJobId(copyToJobId);
            return WebAccessor.Get<long>(ServiceName, "CopyToolAssembly", queryString.ToString(), cb);
        }

        public List<long> CopyToolAssemblies(IApplicationSettings applicationSettings, List<long> assembliesIds, long copyToJobId, OnResult<List<long>> cb = null)
        {
            // All assembly ids go in one request together with the target job id.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssembliesIds(assembliesIds)
                .AddCopyToJobId(copyToJobId);

            return WebAccessor.Get<List<long>>(ServiceName, "CopyToolAssemblies", queryString.ToString(), cb);
        }

        /// <summary>
        /// Set order of ToolAssemblies
        /// </summary>
        /// <param name="toolAssemblyIdsInOrder">Job Tool Assembly IDs in desired order</param>
        /// <param name="applicationSettings"></param>
        /// <param name="cb"></param>
        /// <returns></returns>
        public bool ReorderToolAssemblies(IList<long> toolAssemblyIdsInOrder, IApplicationSettings applicationSettings, OnResult<bool> cb = null)
        {
            // The ids are sent in the order the list holds them, and that order is the requested
            // ordering.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssemblyIdsInOrder(toolAssemblyIdsInOrder);

            return WebAccessor.Get<bool>(ServiceName, "ReorderToolAssemblies", queryString.ToString(), cb);
        }

        public IList<long> GetToolItemsWithOpenWorkpieceSidePorts(long toolAssemblyId, IApplicationSettings applicationSettings, OnResult<IList<long>> cb = null)
        {
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssemblyId(toolAssemblyId);
            // Returns the ids of the tool items reported as having open workpiece-side ports.
            return WebAccessor.GetEnumerable<long>(ServiceName, "GetToolItemsWithOpenWorkpieceSidePorts", queryString.ToString(), cb);
        }

        public IToolAssemblyConnectableItemsInfo GetToolAssemblyConnectableItemsInfo(long toolAssemblyId,
            IApplicationSettings applicationSettings, OnResult<IToolAssemblyConnectableItemsInfo> cb = null)
        {
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssemblyId(toolAssemblyId);
            // Keyed only by the assembly id.
            return WebAccessor.Get<IToolAssemblyConnectableItemsInfo>(ServiceName, "GetToolAssemblyConnectableItemsInfo", queryString.ToString(), cb);
        }

        public virtual long AddFeatureToJob(IApplicationSettings applicationSettings, long jobId,
            int featureId, Dictionary<string, string> featureParameterToValue, string featureName, int featureSequenceId,
            Units featureUnits, int sequence, string externalId = null, OnResult<long> cb = null)
        {
            // convert the featureParameterToValue into pairs of , seperated strings to avoid more complex
            // doing service calls over a dictionary
            string paramName, paramValue;
            // The dictionary is split into one string of parameter names and one of values, using
            // ',' as the separator. The two strings are then sent as FeatureParameters and
            // FeatureValues.
            RuleEngineUtil.ConvertTableToPairOfStrings(featureParameterToValue, ',', out paramName, out paramValue);

            // The three provider ids are fixed ProviderFormat constants cast to short, so every
            // call sends the same feature, rule and ranking providers whatever the caller passes.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddJobId(jobId)
                .AddFeatureId(featureId)
                .AddFeatureParameters(paramName)
                .AddFeatureValues(paramValue)
                .AddFeatureName(featureName)
                .AddFeatureSequenceId(featureSequenceId)
                .AddFeatureUnits(featureUnits)
                .AddSequence(sequence)
                .AddExternalId(externalId)
                .AddFeatureProviderId((short)ProviderFormat.MiviNorJson)
                .AddRuleProviderId((short)ProviderFormat.IronCADLiveRule)
                .AddRankingProviderId((short)ProviderFormat.IronCADPython);

            return WebAccessor.Get<long>(ServiceName, "AddFeatureToJob", queryString.ToString(), cb);
        }

        public virtual bool UpdateJobFeature(IApplicationSettings applicationSettings, long jobFeatureId,
            int featureId = 0, Dictionary<string, string> featureParameterToValue = null, string featureName = null,
            int featureSequenceId = 0, Units featureUnits = Units.US_Imperial, string externalId = null,
            OnResult<bool> cb = null)
        {
            // The defaults (0, null and Units.US_Imperial) are chained onto the query the same as
            // supplied values. Leaving featureUnits out therefore sends US_Imperial.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddJobFeatureId(jobFeatureId)
                .AddFeatureId(featureId)
                .AddFeatureName(featureName)
                .AddFeatureSequenceId(featureSequenceId)
                .AddFeatureUnits(featureUnits)
                .AddExternalId(externalId);
            // Parameters are added only for a non-null dictionary, so a call without one sends no
            // FeatureParameters or FeatureValues.
            if (featureParameterToValue != null)
            {
                // convert the featureParameterToValue into pairs of , seperated strings to avoid
                // doing more complex service calls over a dictionary
                string paramName, paramValue;
                RuleEngineUtil.ConvertTableToPairOfStrings(featureParameterToValue, ',', out paramName, out paramValue);
                // The return value is ignored, so this relies on the Add calls updating the
                // builder created above.
                queryString.AddFeatureParameters(paramName)
                    .AddFeatureValues(paramValue);
            }

            return WebAccessor.Get<bool>(ServiceName, "UpdateJobFeature", queryString.ToString(), cb);
        }

        public virtual bool DeleteJobFeature(IApplicationSettings applicationSettings, long jobFeatureId,
            bool deleteToolAssemblies = true, OnResult<bool> cb = null)
        {
            // deleteToolAssemblies defaults to true and is always sent.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddJobFeatureId(jobFeatureId)
                .AddDeleteToolAssemblies(deleteToolAssemblies);

            return WebAccessor.Get<bool>(ServiceName, "DeleteJobFeature", queryString.ToString(), cb);
        }

        public List<IDeleteOperationResult> DeleteJobFeatures(IApplicationSettings applicationSettings,
            List<long> jobFeatureIds, bool deleteToolAssemblies = true, OnResult<List<IDeleteOperationResult>> cb = null)
        {
            // Sends the whole feature id list in one request, with the same deleteToolAssemblies
            // default of true.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddJobFeatureIds(jobFeatureIds)
                .AddDeleteToolAssemblies(deleteToolAssemblies);

            return WebAccessor.Get<List<IDeleteOperationResult>>(ServiceName, "DeleteJobFeatures", queryString.ToString(), cb);
        }

        public virtual IList<IJobFeatureInfo> ListJobsFeatures(IApplicationSettings applicationSettings, long jobId,
            IList<ToolAssemblyInfoRequests> requests = null, OnResult<IList<IJobFeatureInfo>> cb = null)
        {
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddJobId(jobId)
                .AddRequestsCsv(requests);
            // Uses Get with an IList type instead of GetEnumerable.
            return WebAccessor.Get<IList<IJobFeatureInfo>>(ServiceName, "ListJobsFeatures", queryString.ToString(), cb);
        }

        public bool LinkToolAssembliesToJobFeature(IApplicationSettings applicationSettings, IList<long> toolAssemblyIdsInOrder,
            long jobFeatureId, IList<long> operationIds = null, OnResult<bool> cb = null)
        {
            // The assembly ids keep their list order. operationIds defaults to null and is handed
            // to the builder as is.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddToolAssemblyIdsInOrder(toolAssemblyIdsInOrder)
                .AddJobFeatureId(jobFeatureId)
                .AddOperationIds(operationIds);
            return WebAccessor.Get<bool>(ServiceName, "LinkToolAssembliesToJobFeature", queryString.ToString(), cb);
        }

        public bool LinkToolAssemblyToRankingData(IApplicationSettings applicationSettings, long toolAssemblyId,
            long toolItemId, Dictionary<string, string> rankingInputParameterToValue, string ncMachParmNamesCsv, string ncMachParmValuesCsv,
            bool adjustForNcMachine, Units unit, OnResult<bool> cb = null)
        {
            // convert the rankingInputParameterToValue into pairs of , seperated strings to avoid more complex
            // doing service calls over a dictionary
            string paramName, paramValue;
            // SetUpRankingInputParameters transforms the caller's dictionary first, and only its
            // result is flattened into the names string and the values string.
            var rankingInputParameters = RuleEngineServiceClient.SetUpRankingInputParameters(rankingInputParameterToValue);
            RuleEngineUtil.ConvertTableToPairOfStrings(rankingInputParameters, ',', out paramName, out paramValue);

            // The query context is rebuilt with the given unit in the fifth constructor argument
            // and nulls for the three arguments in between. The unit therefore comes from the
            // caller, not from the settings.
            var queryString = new QueryStringBuilder(new QueryContext(applicationSettings.CurrentQueryContext, null, null, null, unit))
                .AddToolAssemblyId(toolAssemblyId)
                .AddToolItemId(toolItemId)
                .AddRankingInputParameter(paramName)
                .AddRankingInputValue(paramValue)
                .AddNcMachParmNamesCsv(ncMachParmNamesCsv)
                .AddNcMachParmValuesCsv(ncMachParmValuesCsv)
                .AddAdjustForNcMachine(adjustForNcMachine);

            return WebAccessor.Get<bool>(ServiceName, "LinkToolAssemblyToRankingData", queryString.ToString(), cb);
        }

        public virtual bool ReorderJobFeatures(IApplicationSettings applicationSettings, IList<long> jobFeatureIdsInOrder, OnResult<bool> cb = null)
        {
            // Feature ids are sent in list order, and that order is the new sequence.
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddJobFeatureIdsInOrder(jobFeatureIdsInOrder);
            return WebAccessor.Get<bool>(ServiceName, "ReorderJobFeatures", queryString.ToString(), cb);
        }

        public IEnumerable<IFeatureErrorInfo> ReplaceJobFeatures(IApplicationSettings applicationSettings,
            long jobId, IEnumerable<IJobFeatureInfoExt> newFeatures, IEnumerable<long> featureIdsToDelete, OnResult<IEnumerable<IFeatureErrorInfo>> cb = null)
        {
            // The features are converted into JobFeatureInfo objects so their parameter
            // dictionaries can be flattened before the request is posted.
            var jfiList = new List<JobFeatureInfo>();
            // A null newFeatures throws a NullReferenceException here, before anything is sent.
            foreach (var feature in newFeatures)
            {
                // convert the featureParameterToValue into pairs of , seperated strings to avoid more complex
                // doing service calls over a dictionary
                string paramName, paramValue;
                // Each feature's Parameters dictionary is flattened into a names string and a
                // values string, as in AddFeatureToJob.
                RuleEngineUtil.ConvertTableToPairOfStrings(feature.Parameters, ',', out paramName, out paramValue);

                jfiList.Add(new JobFeatureInfo
                {
                    ExternalId = feature.ExternalId,
                    FeatureId = feature.FeatureId,
                    FeatureName = feature.FeatureName,
                    FeatureParameters = paramName,
                    FeatureValues = paramValue,
                    FeatureSequenceId = feature.FeatureSequenceId,
                    UnitSystem = feature.UnitSystem
                });
            }
            // New features, the ids to delete and the job id all go into one request.
            // featureIdsToDelete is passed through as given.
            var request = new ReplaceJobFeaturesRequest(jfiList, featureIdsToDelete, jobId);
            // The result is the feature errors returned by the service.
            return WebAccessor.Post(ServiceName, "ReplaceJobFeatures", null, request, cb);
        }

        public bool ExpandCollapseAllToolAssemblies(long jobId, bool isCollapsed, IApplicationSettings applicationSettings, OnResult<bool> cb = null)
        {
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddJobId(jobId)
                .AddIsCollapsed(isCollapsed);
            // Applies one collapsed state to every tool assembly of the job.
            return WebAccessor.Get<bool>(ServiceName, "ExpandCollapseAllToolAssemblies", queryString.ToString(), cb);
        }

        public long InsertToolItem(ClientInsertToolItemContext clientInsertToolItemContext, OnResult<long> onResult = null)
        {
            // POST with the context object as the body. The new item's id comes back as a long.
            return WebAccessor.Post(ServiceName, "InsertToolItem", null, clientInsertToolItemContext, onResult);
        }

        public long SwapToolItem(ClientSwapToolItemContext clientSwapToolItemContext, OnResult<long> onResult = null)
        {
            // Same POST pattern as InsertToolItem, for a swap.
            return WebAccessor.Post(ServiceName, "SwapToolItem", null, clientSwapToolItemContext, onResult);
        }

        public IConnectableItemsGroupInformation GetConnectableItemsInformationForInserting(
            GetConnectableItemsForInsertingContext getConnectableItemsContext, OnResult<IConnectableItemsGroupInformation> onResult = null)
        {
            // The insert and swap lookups are separate operations with separate context types.
            return WebAccessor.Post(ServiceName, "GetConnectableItemsInformationForInserting",
                null, getConnectableItemsContext, onResult);
        }

        public IConnectableItemsGroupInformation GetConnectableItemsInformationForSwapping(
            GetConnectableItemsForSwappingContext getConnectableItemsContext, OnResult<IConnectableItemsGroupInformation> onResult = null)
        {
            // The swap counterpart of the lookup above.
            return WebAccessor.Post(ServiceName, "GetConnectableItemsInformationForSwapping",
                null, getConnectableItemsContext, onResult);
        }

        public bool ExpandCollapseAllFolders(bool isCollapsed, IApplicationSettings applicationSettings, OnResult<bool> onResult = null)
        {
            var queryString = new QueryStringBuilder(applicationSettings.CurrentQueryContext)
                .AddIsCollapsed(isCollapsed);

            // Sends only the collapsed flag and the current query context, with no folder id.
            return WebAccessor.Get<bool>(ServiceName, "ExpandCollapseAllFolders", queryString.ToString(), onResult);
        }
    }
}
