/*
 * Turns client-side jobs, tool assemblies, tool items, job features and misc items into the ids,
 * flags and context objects taken by the lower-level job-service overloads this class calls, and
 * wraps some results back into client types. Most public methods first replace null settings with
 * the settings held by the injected client state, then forward to a same-named or related
 * overload. The richer operations build add, insert, swap or connectable-items contexts that pair
 * a QueryContextFields taken from the current settings with filter-group states from
 * ToolProductTreeHelper. Several reads pass a fixed list of ToolAssemblyInfoRequests that selects
 * which assembly details come back. The only shared state is the client state, which is read again
 * on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.Client.Services;
using MiviNor.Client.Services.Proxy;
using MiviNor.Client.Services.Remote;
using MiviNor.Client.Services.Utility;
using MiviNor.Common.Core;
using MiviNor.Common.Core.ThreadSafeCollections;
using MiviNor.Common.DrateDex;
using MiviNor.Data;
using MiviNor.DataContracts;
using MiviNor.DataContracts.Filters;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Pub;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using MiviNor.DataContractsInterface;
using DCC = MiviNor.DataContracts;
using EC = MiviNor.Enumerations.Constants;

namespace MiviNor.Client.Services.RemoteWrapper
{
    /// <summary>
    /// Inherits the service calls from JobServiceClient and implements IJobServiceClientWrapper on
    /// top of them, so callers can pass domain objects rather than raw ids and parameter lists.
    /// </summary>
    public class JobServiceClientWrapper : JobServiceClient, IJobServiceClientWrapper
    {
        /// <summary>
        /// Supplies the fallback ApplicationSettings whenever a caller passes null. The property is
        /// read at call time, so a settings change made in the client state shows up in the next
        /// call.
        /// </summary>
        private readonly IToolSelectionClient _clientState;

        #region Constructors

        /// <summary>
        /// The client state is kept for the settings fallback, and miviNorClient goes to the base
        /// JobServiceClient constructor.
        /// </summary>
        public JobServiceClientWrapper(IToolSelectionClient clientState, IMiviNorClient miviNorClient)
            : base(miviNorClient)
        {
            _clientState = clientState;

        }

        #endregion

        #region Methods

        /// <summary>
        /// Delegates to GetToolAssemblyInfoById, so it gets that method's null-settings fallback
        /// and workshop-filter split. The assembly's MyWorkshopSelectedFilters go along as the
        /// filter list.
        /// </summary>
        public IToolAssemblyInfo GetToolAssemblyInfo(IToolAssembly assembly, IApplicationSettings applicationSettings)
        {
            return GetToolAssemblyInfoById(assembly.Info.Id, applicationSettings, assembly.MyWorkshopSelectedFilters);
        }

        /// <summary>
        /// Lists a job's assemblies with the detail set below. Each result is wrapped in a
        /// ToolAssemblyInfoExtended that records the job as its owner.
        /// </summary>
        public IEnumerable<IToolAssemblyInfoExtended> GetFullToolAssembliesByJob(IApplicationSettings applicationSettings,
            IJob job, ToolLibraryType toolLibraryType)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            // Seven detail requests. Unlike the single-assembly reads further down, this list
            // leaves out ReplacementStatus, CuttingDiameter, OverallLength, CloseMsPort and
            // WarnMissingCompatibilityData.
            var toolAssemblyInfoRequests = new List<ToolAssemblyInfoRequests>
            {
                ToolAssemblyInfoRequests.Title,
                ToolAssemblyInfoRequests.Collapse,
                ToolAssemblyInfoRequests.NormalCutTool, 
                ToolAssemblyInfoRequests.CoolantOutlets,
                ToolAssemblyInfoRequests.MachineSideToolItems,
                ToolAssemblyInfoRequests.ConnectivityError,
                ToolAssemblyInfoRequests.ToolTree
            };
            // Select runs lazily, so the wrappers are built only when the result is enumerated,
            // and each enumeration creates new ToolAssemblyInfoExtended objects.
            return ListJobsToolAssemblies(job.Info.Id, toolLibraryType, applicationSettings, toolAssemblyInfoRequests)
                .Select(toolAssemblyInfo => new ToolAssemblyInfoExtended(toolAssemblyInfo, job, true));
        }

        /// <summary>
        /// A copyToJobId of 0 is the default and is passed on unchanged. Only the assembly's
        /// Info.Id is used from the assembly object.
        /// </summary>
        public long CopyToolAssembly(IApplicationSettings applicationSettings, IToolAssembly assembly, long copyToJobId = 0)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }
            return CopyToolAssembly(assembly.Info.Id, applicationSettings, copyToJobId);
        }

        /// <summary>
        /// The trailing null fills the last parameter of the four-argument overload. The id list is
        /// passed through as given, with no check for empty or duplicate ids.
        /// </summary>
        public List<long> CopyToolAssemblies(IApplicationSettings applicationSettings, List<long> assembliesIds, long copyToJobId)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }
            return CopyToolAssemblies(applicationSettings, assembliesIds, copyToJobId, null);
        }

        /// <summary>
        /// Settings are passed as given, with no fallback to the client state, and the argument
        /// order is flipped to match the id-first overload.
        /// </summary>
        public IList<long> GetToolItemsWithOpenWorkpieceSidePorts(IApplicationSettings applicationSettings, long assemblyId)
        {

            return GetToolItemsWithOpenWorkpieceSidePorts(assemblyId, applicationSettings);
        }

        /// <summary>
        /// The id list is passed in the caller's order, so that order is the one handed to
        /// ReorderToolAssemblies.
        /// </summary>
        public bool ReorderJobsToolAssemblies(IList<long> assemblyIds, IApplicationSettings applicationSettings)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }
            return ReorderToolAssemblies(assemblyIds, applicationSettings);
        }

        /// <summary>
        /// Settings are passed as given, with no fallback. The image path and the job id go to
        /// UploadJobImage, and its int result is returned unchanged.
        /// </summary>
        public int ChangeJobsImage(IApplicationSettings applicationSettings, IJobInfo jobInfo, string imagePath)
        {
            return UploadJobImage(jobInfo.Id, imagePath, applicationSettings);
        }

        /// <summary>
        /// Lists the current user's jobs through the settings alone. The user argument is not
        /// forwarded.
        /// </summary>
        public IJobsInformation GetJobsByUser(IUser user, IApplicationSettings applicationSettings)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }
            return ListCurrentUserJobs(applicationSettings);
        }

        /// <summary>
        /// Settings are passed as given, with no client-state fallback.
        /// </summary>
        public IJobInfoExtended GetJobInfoForUserById(IUser user, IApplicationSettings applicationSettings, long jobId)
        {
            var jobInfo = GetJobInfoById(applicationSettings, jobId);
            // A null lookup result becomes null. Otherwise the raw info is wrapped in Data.JobInfo
            // together with the user.
            return jobInfo != null ? new Data.JobInfo(jobInfo, user, true) : null;
        }

        /// <summary>
        /// Creates a new job from the extended info and returns what CreateJob returns.
        /// markJobAsTemp is forwarded, and the parent folder id sets where the job goes.
        /// </summary>
        public IJobInfo AddJobToUser(IJobInfoExtended jobInfo, bool markJobAsTemp, IApplicationSettings applicationSettings)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }
            // When no material is assigned, both the material group name and the material
            // description go out as null. The positional false after markJobAsTemp is a fixed flag
            // that callers cannot change.
            return CreateJob(jobInfo.Number, jobInfo.Title, jobInfo.Description, jobInfo.Material != null ? jobInfo.Material.Info.GroupName : null,
                                  jobInfo.Material != null ? jobInfo.Material.Info.Description : null, markJobAsTemp, false, jobInfo.ParentFolderId, applicationSettings);
        }

        /// <summary>
        /// Only the job's Id reaches DeleteJob. The returned ICollaboration result is passed back
        /// unchanged.
        /// </summary>
        public ICollaborationServiceResult DeleteJobFromUser(IJobInfo jobInfo, IApplicationSettings applicationSettings)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }
            return DeleteJob(jobInfo.Id, applicationSettings);
        }

        /// <summary>
        /// Forwards the id list as given and returns DeleteJobs' list of results.
        /// </summary>
        public List<ICollaborationServiceResult> DeleteMultipleJobsFromUser(List<long> idsOfJobsToDelete, IApplicationSettings applicationSettings)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }
            return DeleteJobs(idsOfJobsToDelete, applicationSettings);
        }

        /// <summary>
        /// Recovery needs only the job id. The rest of jobInfo is ignored.
        /// </summary>
        public bool RecoverJobForUser(IJobInfo jobInfo, IApplicationSettings applicationSettings)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }
            return RecoverJob(jobInfo.Id, applicationSettings);
        }

        /// <summary>
        /// Recovers an assembly by its id alone.
        /// </summary>
        public bool RecoverToolAssemblyForJob(IToolAssemblyInfo toolAssemblyInfo, IApplicationSettings applicationSettings)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }
            return RecoverToolAssembly(toolAssemblyInfo.Id, applicationSettings);
        }

        /// <summary>
        /// PurgeJob gets only the job id. The call is kept separate from DeleteJobFromUser, which
        /// goes through DeleteJob.
        /// </summary>
        public bool PurgeJobFromUser(IJobInfo jobInfo, IApplicationSettings applicationSettings)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }
            return PurgeJob(jobInfo.Id, applicationSettings);
        }

        /// <summary>
        /// Same wrapping as GetFullToolAssembliesByJob, but it calls the overload that takes no
        /// ToolAssemblyInfoRequests list.
        /// </summary>
        public IEnumerable<IToolAssemblyInfoExtended> GetToolAssembliesByJob(IJob job, ToolLibraryType toolLibraryType,
            IApplicationSettings applicationSettings)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            // The projection is deferred, as above. Every wrapper is tied to the same job
            // instance.
            return ListJobsToolAssemblies(job.Info.Id, toolLibraryType, applicationSettings)
                .Select(toolAssemblyInfo => new ToolAssemblyInfoExtended(toolAssemblyInfo, job, true));

        }

        /// <summary>
        /// Creates an empty assembly from the title and description, inside the job given by the
        /// extended info's JobOwner.
        /// </summary>
        public long AddToolAssemblyToJob(IToolAssemblyInfoExtended assemblyInfoExtended, IApplicationSettings applicationSettings, bool isTemp)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }
            // JobOwner.Info.Id is read without a null check, so the extended info must have an
            // owner job.
            return CreateToolAssembly(assemblyInfoExtended.Title, assemblyInfoExtended.Description, assemblyInfoExtended.JobOwner.Info.Id, applicationSettings, isTemp);
        }

        /// <summary>
        /// Builds one add-item context for each object id in a nested map of brand to parent node
        /// to object ids, then creates an assembly for each context in the given job. Settings are
        /// used as given, with no fallback, because CurrentUnits is read from them directly.
        /// </summary>
        public List<long> CreateToolAssembliesWithEachItem(Dictionary<Brand, Dictionary<long, List<long>>> parentNodeIdToObjectIdPerBrand, long jobId, IApplicationSettings applicationSettings, IGroupedFilters groupedFilters, Units filterUnit)
        {
            #region fill InfoParameters
            var clientAddToolItemContexts = new List<DCC::ClientAddToolItemContext>();
            // Built once and the same instance is shared by every context, so all items record the
            // same last-used filter state.
            ClientFilterGroupStates lastFiltersUsed = ToolProductTreeHelper.CreateClientFilterGroupStates(groupedFilters, filterUnit);
            // Example: {BrandA: {10: [1, 2]}, BrandB: {20: [3]}} gives three contexts, (1, node
            // 10, A), (2, node 10, A) and (3, node 20, B). An empty map gives an empty context
            // list.
            foreach (var brandToParentNodeIdToObjectId in parentNodeIdToObjectIdPerBrand)
            {
                Brand brand = brandToParentNodeIdToObjectId.Key;
                foreach (var parentNodeIdToObjectId in brandToParentNodeIdToObjectId.Value)
                {
                    long parentNodeId = parentNodeIdToObjectId.Key;
                    List<long> objectIds = parentNodeIdToObjectId.Value;
                    // Each context's query fields hold only that item's brand, plus the current
                    // units and language, false, and SearchBasis.TechnologyName. They are not
                    // taken from the full CurrentQueryContext.
                    objectIds.ForEach(objectId => clientAddToolItemContexts.Add(new DCC::ClientAddToolItemContext
                    {
                        ObjectId = objectId,
                        ParentNodeId = parentNodeId,
                        QueryContextFields = new QueryContextFields(new List<Brand> { brand }, applicationSettings.CurrentUnits,
                            applicationSettings.CurrentLanguage, false, SearchBasis.TechnologyName),
                        LastFiltersUsed = lastFiltersUsed
                    }));
                }
            }
            // The contexts keep the map's iteration order.
            var parameters = new DCC::ClientCreateToolAssembliesWithEachItemContext
            {
                JobId = jobId,
                ClientAddToolItemContexts = clientAddToolItemContexts
            };
            #endregion

            // The cast needs the returned collection to really be a List<long> at run time. Any
            // other collection type would throw InvalidCastException.
            return (List<long>)CreateToolAssembliesWithEachItem(parameters);
        }

        /// <summary>
        /// Builds a single assembly from an ordered list of tool items in one request and returns
        /// the new assembly's info with the detail set below.
        /// </summary>
        public IToolAssemblyInfo CreateToolAssemblyFromItems(long jobId, IList<IToolItemInfoExtended> toolItems, IGroupedFilters lastFiltersUsed,
            IApplicationSettings applicationSettings, bool isTemp, Units desiredUnits)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            // Filter states are built once and shared by all item contexts.
            var clientFilterGroupStates = ToolProductTreeHelper.CreateClientFilterGroupStates(lastFiltersUsed, desiredUnits);
            var addItemsContext = new List<DCC::ClientAddToolItemContext>();
            // Items are added in the order given. The context list is named ToolItemsMsToWpsOrder,
            // so callers should pass items in that order.
            foreach (var toolItem in toolItems)
            {
                // The connect-to id and port are 0, so placement follows the list order rather
                // than an explicit target item. Only Side == Ms counts as machine side here, while
                // AddItemToToolAssemblyExt also counts Both.
                var context = new DCC::ClientAddToolItemContext
                {
                    QueryContextFields = new QueryContextFields(applicationSettings.CurrentQueryContext),
                    LastFiltersUsed = clientFilterGroupStates,

                    ObjectId = toolItem.ObjectId,
                    ParentNodeId = toolItem.ParentNodeId,
                    IsMachineSideToolItem = toolItem.Side == AssemblyToolItemSide.Ms,
                    ToolItemIdToConnectTo = 0,
                    ToolItemToConnectToPortNumber = 0,
                    CloseMsPort = toolItem.CloseMsPort
                };
                // An empty toolItems list gives an empty context list, and the request is still
                // sent.
                addItemsContext.Add(context);
            }
            // Eleven requests, one more than the job listing asks for.
            var toolAssemblyInfoRequests = new List<ToolAssemblyInfoRequests>()
            {
                ToolAssemblyInfoRequests.Title,
                ToolAssemblyInfoRequests.Collapse,
                ToolAssemblyInfoRequests.NormalCutTool,
                ToolAssemblyInfoRequests.CoolantOutlets,
                ToolAssemblyInfoRequests.MachineSideToolItems,
                ToolAssemblyInfoRequests.ReplacementStatus,
                ToolAssemblyInfoRequests.CuttingDiameter,
                ToolAssemblyInfoRequests.OverallLength,
                ToolAssemblyInfoRequests.CloseMsPort,
                ToolAssemblyInfoRequests.ConnectivityError,
                ToolAssemblyInfoRequests.ToolTree,
            };
            // The assembly-level query context is built on its own, separate from the one inside
            // each item context.
            var parameters = new DCC::ClientCreateToolAssemblyWithItemsContext()
            {
                QueryContextFields = new QueryContextFields(applicationSettings.CurrentQueryContext),
                JobId = jobId,
                IsAssemblyTemp = isTemp,
                ToolItemsMsToWpsOrder = addItemsContext,
                AssemblyInfoRequests = toolAssemblyInfoRequests
            };

            // Returns whatever CreateToolAssemblyWithItems returns, with no wrapping.
            return CreateToolAssemblyWithItems(parameters);
        }

        /// <summary>
        /// The isTemp parameter is passed on and decides whether the copy is temporary.
        /// </summary>
        public IToolAssemblyWithToolItemTreeCopyResult CreateToolAssemblyWithToolItemTreeCopy(long toolAssemblyId,
            long extremityToolItemIdToExclude, bool isTemp, IApplicationSettings applicationSettings)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            // The same twelve requests as GetToolAssemblyInfoById, so a copied assembly comes back
            // with the same details as a single-assembly read.
            var toolAssemblyInfoRequests = new List<ToolAssemblyInfoRequests>
                {
                    ToolAssemblyInfoRequests.Title,
                    ToolAssemblyInfoRequests.Collapse,
                    ToolAssemblyInfoRequests.WarnMissingCompatibilityData,
                    ToolAssemblyInfoRequests.NormalCutTool, 
                    ToolAssemblyInfoRequests.CoolantOutlets,
                    ToolAssemblyInfoRequests.MachineSideToolItems,
                    ToolAssemblyInfoRequests.ReplacementStatus, 
                    ToolAssemblyInfoRequests.CuttingDiameter,
                    ToolAssemblyInfoRequests.OverallLength,
                    ToolAssemblyInfoRequests.CloseMsPort,
                    ToolAssemblyInfoRequests.ConnectivityError,
                    ToolAssemblyInfoRequests.ToolTree
                };
            // extremityToolItemIdToExclude goes through unchanged. The copy leaves out that item,
            // going by the parameter name.
            return CreateToolAssemblyWithToolItemTreeCopy(toolAssemblyId, extremityToolItemIdToExclude, isTemp, applicationSettings, toolAssemblyInfoRequests);
        }      

        /// <summary>
        /// Adds a free-form misc item. Only its material number, brand and other-brand text come
        /// from freeFormToolItemInfo.
        /// </summary>
        public long AddAdditionalItemsToAssembly(IApplicationSettings applicationSettings, long assemblyId, IFreeFormToolItemInfo freeFormToolItemInfo)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            // The three fixed arguments in front of the settings are an empty string and two
            // zeros, so those fields are never filled from the free-form info.
            return AddMiscItem(assemblyId, string.Empty, 0, 0, applicationSettings,
                freeFormToolItemInfo.MaterialNumber, freeFormToolItemInfo.Brand, freeFormToolItemInfo.OtherBrandText);
        }

        /// <summary>
        /// Deletes by the info's Id only.
        /// </summary>
        public bool DeleteToolAssembly(IToolAssemblyInfo toolAssemblyInfoExtended, IApplicationSettings applicationSettings)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            return DeleteToolAssembly(toolAssemblyInfoExtended.Id, applicationSettings);


        }

        /// <summary>
        /// The ids are projected in the list's order into a new list. A null element in the list
        /// throws during that projection, before DeleteToolAssemblies is called.
        /// </summary>
        public List<IDeleteOperationResult> DeleteToolAssemblies(List<IToolAssemblyInfo> toolAssemblyInfos, IApplicationSettings applicationSettings)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }
            // One delete-result entry comes back per the called overload. It is returned without
            // changes.
            return DeleteToolAssemblies(toolAssemblyInfos.Select(x => x.Id).ToList(), applicationSettings);


        }

        /// <summary>
        /// Purges by the assembly's Id only.
        /// </summary>
        public bool PurgeToolAssemblyFromJob(IToolAssemblyInfoExtended toolAssemblyInfoExtended, IApplicationSettings applicationSettings)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }
            return PurgeToolAssembly(toolAssemblyInfoExtended.Id, applicationSettings);


        }

        /// <summary>
        /// The connection mode is forwarded and controls how the remaining items are handled when
        /// this item is removed.
        /// </summary>
        public bool DeleteItemFromToolAssembly(IToolItemInfoExtended toolItemInfoExtended, ToolItemConnectionMode toolItemConnectionMode, IApplicationSettings applicationSettings)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            return RemoveToolItem(toolItemInfoExtended.Id, applicationSettings, toolItemConnectionMode);

        }

        /// <summary>
        /// Sends a full job update. The material fields are worked out from the new info, with one
        /// special case for removing a material that was assigned before.
        /// </summary>
        public bool UpdateJobForUser(IJob job, IJobInfoExtended newJobInfo, IApplicationSettings applicationSettings)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }
            // Falls back to the material description when the name is null or whitespace. For
            // example, name "" and description "Steel" sends "Steel".
            var materialName = newJobInfo.MaterialName.IsNullOrWhitespace()
                ? newJobInfo.MaterialDescription
                : newJobInfo.MaterialName;
            var materialId = newJobInfo.MaterialId;
            var materialStandard = newJobInfo.MaterialStandard;
            // The special case only applies when the stored job already has a material with a
            // positive id.
            if (job.Info.Material != null && job.Info.Material.Info.Id > 0)
            {
                // materialId is already null here. The step that matters is clearing
                // materialStandard, so a leftover standard is not sent for a material that has
                // been removed. If the job had no material before, the standard is passed through
                // even when MaterialId is null.
                if (newJobInfo.MaterialId == null) // Assigned material removed
                {
                    materialId = null;
                    materialStandard = null;
                }
            }
            // Number, title, description, group and brand always come from newJobInfo. job
            // supplies only the id.
            return UpdateJob(job.Info.Id, newJobInfo.Number, newJobInfo.Title, newJobInfo.Description,
                newJobInfo.MaterialGroup, materialName, materialId, materialStandard, newJobInfo.MaterialBrand,
                applicationSettings);
        }

        /// <summary>
        /// Settings are typed as object. The fallback only covers null, and the later "as" cast
        /// turns any non-IApplicationSettings value into null.
        /// </summary>
        public bool UpdateToolAssemblyForJob(IToolAssembly toolAssembly, IToolAssemblyInfoExtended newAssemblyInfoExtended, object applicationSettings)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            // Only the title, description and collapsed state are sent, taken from the new info.
            // The id comes from the existing assembly.
            return UpdateToolAssembly(toolAssembly.Info.Id,
                newAssemblyInfoExtended.Title,
                newAssemblyInfoExtended.Description,
                newAssemblyInfoExtended.IsCollapsed, applicationSettings as IApplicationSettings);

        }

        /// <summary>
        /// Same object-typed settings handling as UpdateToolAssemblyForJob.
        /// </summary>
        public bool UpdateMiscItem(IMiscItemInfo miscItemInfo, object applicationSettings)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }
            // Description, catalog number and grade are read from ProductInfo, so ProductInfo must
            // be non-null.
            return UpdateMiscItem(miscItemInfo.Id, miscItemInfo.ProductInfo.Description, miscItemInfo.ProductInfo.CatalogNumber, miscItemInfo.ProductInfo.Grade, applicationSettings as IApplicationSettings);
        }

        /// <summary>
        /// Adds an item with AutoConnect and no filter context. Only Side == Ms marks it as machine
        /// side. Returns the ids passed back by AddToolItem.
        /// </summary>
        public IList<long> AddItemToToolAssembly(IToolItemInfoExtended toolItemInfo, IApplicationSettings applicationSettings)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            return AddToolItem(applicationSettings, toolItemInfo.ObjectId,
                toolItemInfo.ParentNodeId, toolItemInfo.Owner.Info.Id, toolItemInfo.Side == AssemblyToolItemSide.Ms,
                ToolItemConnectionMode.AutoConnect);
        }

        /// <summary>
        /// The extended add. It carries filter state, an explicit item and port to connect to, and
        /// a connection mode. The defaults are port 0 and AutoConnect.
        /// </summary>
        public IList<long> AddItemToToolAssemblyExt(IToolItemInfoExtended toolItemInfo, IGroupedFilters lastFiltersUsed, IApplicationSettings applicationSettings, Units desiredUnits,
            long toolItemIdToConnectTo, short toolItemPortNumber = 0,
            ToolItemConnectionMode toolItemConnectionMode = ToolItemConnectionMode.AutoConnect)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            // The filter groups are converted using desiredUnits. The query context below uses the
            // settings' units.
            ClientFilterGroupStates clientFilterGroupStates = ToolProductTreeHelper.CreateClientFilterGroupStates(lastFiltersUsed, desiredUnits);
            // Here Side Both also counts as machine side, which is broader than in
            // AddItemToToolAssembly and CreateToolAssemblyFromItems.
            var clientAddToolItemContext = new DCC::ClientAddToolItemContext
            {
                QueryContextFields = new QueryContextFields(applicationSettings.CurrentQueryContext),
                LastFiltersUsed = clientFilterGroupStates,
                ObjectId = toolItemInfo.ObjectId,
                ParentNodeId = toolItemInfo.ParentNodeId,
                AssemblyId = toolItemInfo.Owner.Info.Id,
                IsMachineSideToolItem = toolItemInfo.Side == AssemblyToolItemSide.Ms || toolItemInfo.Side == AssemblyToolItemSide.Both,
                ToolItemIdToConnectTo = toolItemIdToConnectTo,
                ToolItemToConnectToPortNumber = toolItemPortNumber,
                CloseMsPort = toolItemInfo.CloseMsPort,
                ToolItemConnectionMode = toolItemConnectionMode
            };
            // Sends the filled context and returns the resulting id list unchanged.
            return AddToolItemExt(clientAddToolItemContext);
        }

        /// <summary>
        /// Inserts an item between a machine-side item and a workpiece-side item, connecting at the
        /// given machine-side port. Returns the new item's id.
        /// </summary>
        public long InsertToolItem(IToolItemInfoExtended toolItemInfo, IGroupedFilters lastFiltersUsed,
            long msToolItemIdToConnectTo, long wpsToolItemIdToConnectTo, short msPortNumberToConnectTo, Units desiredUnits, ToolItemConnectionMode toolItemConnectionMode,
            IApplicationSettings applicationSettings)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }
            ClientFilterGroupStates clientFilterGroupStates = ToolProductTreeHelper.CreateClientFilterGroupStates(lastFiltersUsed, desiredUnits);
            // The brand is taken from the item itself. The assembly id comes from its Owner, which
            // must be non-null.
            var clientInsertToolItemContext = new DCC::ClientInsertToolItemContext
            {
                QueryContextFields = new QueryContextFields(applicationSettings.CurrentQueryContext),
                LastFiltersUsed = clientFilterGroupStates,
                ObjectId = toolItemInfo.ObjectId,
                Brand = toolItemInfo.Brand,
                ParentNodeId = toolItemInfo.ParentNodeId,
                ToolAssemblyId = toolItemInfo.Owner.Info.Id,
                MsToolItemIdToConnectTo = msToolItemIdToConnectTo,
                WpsToolItemIdToConnectTo = wpsToolItemIdToConnectTo,
                MsPortNumberToConnectTo = msPortNumberToConnectTo,
                ToolItemConnectionMode = toolItemConnectionMode
            };

            // Resolves to the overload that takes the context, not to this method.
            return InsertToolItem(clientInsertToolItemContext);
        }

        /// <summary>
        /// Replaces toolItemIdToSwapOut in the owner assembly with the given item and connects it
        /// at the given machine-side port.
        /// </summary>
        public long SwapToolItem(IToolItemInfoExtended toolItemInfo, IGroupedFilters lastFiltersUsed, long toolItemIdToSwapOut,
            short msPortNumberToConnectTo, Units desiredUnits, ToolItemConnectionMode toolItemConnectionMode, IApplicationSettings applicationSettings)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }
            ClientFilterGroupStates clientFilterGroupStates = ToolProductTreeHelper.CreateClientFilterGroupStates(lastFiltersUsed, desiredUnits);
            // Built the same way as the insert context, but with a single swap-out id in place of
            // the two neighbour ids.
            var clientSwapToolItemContext = new DCC::ClientSwapToolItemContext
            {
                QueryContextFields = new QueryContextFields(applicationSettings.CurrentQueryContext),
                LastFiltersUsed = clientFilterGroupStates,
                ObjectId = toolItemInfo.ObjectId,
                Brand = toolItemInfo.Brand,
                ParentNodeId = toolItemInfo.ParentNodeId,
                ToolAssemblyId = toolItemInfo.Owner.Info.Id,
                ToolItemIdToSwapOut = toolItemIdToSwapOut,
                MsPortNumberToConnectTo = msPortNumberToConnectTo,
                ToolItemConnectionMode = toolItemConnectionMode
            };

            // Resolves to the overload that takes the context, and returns its long result.
            return SwapToolItem(clientSwapToolItemContext);
        }

        /// <summary>
        /// Gets the assembly's item tree with no extra filter, which is the trailing null.
        /// </summary>
        public IToolItemTree GetToolAssemblyToolTree(IToolAssembly toolAssembly, IApplicationSettings applicationSettings)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            // The result is dereferenced without a null check, so GetToolItemTree must return a
            // tree object.
            IToolItemTree tree = GetToolItemTree(toolAssembly.Info.Id, applicationSettings, null);

            // An empty tree is turned into null, so callers test for null instead of checking the
            // count.
            return tree.ToolItems.Any() ? tree : null;
        }

        /// <summary>
        /// Gets one assembly with the full twelve-item detail set. It can be narrowed by the
        /// selected My Workshop filters.
        /// </summary>
        public IToolAssemblyInfo GetToolAssemblyInfoById(long assemblyId, IApplicationSettings applicationSettings
            , List<IMyWorkshopFilterInfo> myWorkshopSelectedFilters = null)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }
            // Both stay null when no filters are given, which is different from the empty lists
            // produced by an empty filter list.
            List<ToolLibraryType> libraryTypes = null;
            List<int> filteredInventoryIds = null;
            if (myWorkshopSelectedFilters != null)
            {
                // Filters that are not user inventories add their library type. Duplicates and
                // order are kept.
                libraryTypes = myWorkshopSelectedFilters.Where(x => x.ToolLibraryType != ToolLibraryType.UserInventory).Select(x => x.ToolLibraryType).ToList();
                // User-inventory filters add their Id instead of a type. For example,
                // [{UserInventory, 7}, {X, 3}] gives libraryTypes [X] and filteredInventoryIds
                // [7].
                filteredInventoryIds = myWorkshopSelectedFilters.Where(x => x.ToolLibraryType == ToolLibraryType.UserInventory).Select(x => x.Id).ToList();
            }

            // The most complete request set in this class. It matches the one used after a tree
            // copy.
            var toolAssemblyInfoRequests = new List<ToolAssemblyInfoRequests>
                {
                    ToolAssemblyInfoRequests.Title,
                    ToolAssemblyInfoRequests.Collapse,
                    ToolAssemblyInfoRequests.WarnMissingCompatibilityData,
                    ToolAssemblyInfoRequests.NormalCutTool,
                    ToolAssemblyInfoRequests.CoolantOutlets,
                    ToolAssemblyInfoRequests.MachineSideToolItems,
                    ToolAssemblyInfoRequests.ReplacementStatus, 
                    ToolAssemblyInfoRequests.CuttingDiameter,
                    ToolAssemblyInfoRequests.OverallLength,
                    ToolAssemblyInfoRequests.CloseMsPort,
                    ToolAssemblyInfoRequests.ConnectivityError,
                    ToolAssemblyInfoRequests.ToolTree
                };

            // The library types and inventory ids are passed as separate trailing arguments.
            return GetToolAssemblyInfo(assemblyId, applicationSettings, toolAssemblyInfoRequests,
                libraryTypes, filteredInventoryIds);
        }

        /// <summary>
        /// Copies a job by its id and returns the long from CopyJob.
        /// </summary>
        public long CopyJobForUser(IApplicationSettings applicationSettings, IJobInfo jobInfo)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }
            return CopyJob(jobInfo.Id, applicationSettings);
        }

        /// <summary>
        /// The request object is forwarded unchanged, and the per-recipient results come back as a
        /// list.
        /// </summary>
        public List<ISendJobResult> SendJobToOtherUsers(IApplicationSettings applicationSettings, ISendJobRequest request)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }
            return SendJob(request, applicationSettings);
        }

        /// <summary>
        /// Builds a job on the fly from assemblies, item ids and new tool items, then sends it to
        /// the email addresses. No settings parameter is taken.
        /// </summary>
        public List<ISendJobResult> CreateAndSendJob(List<string> emailAddresses, string userMessage
            , List<long> toolAssemblyIds, List<long> toolItemIds, List<IToolItemInfoExtended> toolItems
            , IGroupedFilters groupedFilters, Units filterUnit)
        {
            // Always uses the client-state settings, because this method has no settings argument.
            var applicationSettings = _clientState.ApplicationSettings;
            ClientFilterGroupStates lastFiltersUsed = ToolProductTreeHelper.CreateClientFilterGroupStates(groupedFilters, filterUnit);
            // Each new item gets a query context limited to its own brand, plus the current units
            // and language. The same filter-state instance is shared by all of them.
            var toolItemContexts = toolItems.SelectOpt(toolItem =>
                new DCC::ClientAddToolItemContext
                    {
                        ObjectId = toolItem.ObjectId,
                        ParentNodeId = toolItem.ParentNodeId,
                        LastFiltersUsed = lastFiltersUsed,
                        QueryContextFields = new QueryContextFields(new List<Brand> { toolItem.Brand },
                                applicationSettings.CurrentUnits, applicationSettings.CurrentLanguage,
                                false, SearchBasis.TechnologyName)
                    }).ToList();
            // The top-level query context uses the full CurrentQueryContext, unlike the
            // brand-limited item contexts.
            var parameters = new DCC::CreateAndSendJobContext
                {
                    ToolAssemblyIds = toolAssemblyIds,
                    ToolItemIds = toolItemIds,
                    ClientAddToolItemContexts = toolItemContexts,
                    EmailAddresses = emailAddresses,
                    UserMessage = userMessage,
                    QueryContextFields = new QueryContextFields(applicationSettings.CurrentQueryContext)
                };
            // Resolves to the overload that takes the context.
            return CreateAndSendJob(parameters);
        }

        /// <summary>
        /// Lists a job's features and wraps each one in Data.JobFeatureInfoExt.
        /// </summary>
        public IEnumerable<IJobFeatureInfoExt> GetJobsFeatures(IJob job, IApplicationSettings applicationSettings)
        {
            // A null job is rejected up front because job.Info.Id is needed below.
            if (job == null)
            {
                throw new ArgumentNullException("job");
            }
            if (applicationSettings == null)
            {
                applicationSettings = this._clientState.ApplicationSettings;
            }

            var jobFeatureInfos = ListJobsFeatures(applicationSettings, job.Info.Id);
            // A null list from the lookup is passed back as null, not as an empty sequence.
            if (jobFeatureInfos == null)
            {
                return null;
            }
            // The wrapping is deferred, so each enumeration builds new wrapper objects.
            return jobFeatureInfos.Select(featureInfo => new Data.JobFeatureInfoExt(featureInfo));
        }

        /// <summary>
        /// Adds the feature to the job and returns the long from the lower-level call.
        /// </summary>
        public long AddFeatureToJob(IJobFeatureInfoExt feature, IJob job, IApplicationSettings applicationSettings)
        {
            if (feature == null)
            {
                throw new ArgumentNullException("feature");
            }
            if (job == null)
            {
                throw new ArgumentNullException("job");
            }
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }
            // A null FeatureSequenceId is sent as 0 through GetValueOrDefault. Sequence and
            // ExternalId go through unchanged.
            return
                AddFeatureToJob(applicationSettings, job.Info.Id, feature.FeatureId, feature.Parameters,
                    feature.FeatureName, feature.FeatureSequenceId.GetValueOrDefault(), feature.UnitSystem, feature.Sequence, feature.ExternalId);
        }

        /// <summary>
        /// Updates a feature, identified by its JobFeatureId.
        /// </summary>
        public bool UpdateJobFeature(IJobFeatureInfoExt feature, IApplicationSettings applicationSettings)
        {
            if (feature == null)
            {
                throw new ArgumentNullException("feature");
            }
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }


            // Unlike AddFeatureToJob, no Sequence is sent. A null FeatureSequenceId again becomes
            // 0.
            return
                UpdateJobFeature(applicationSettings, feature.JobFeatureId, feature.FeatureId,
                    feature.Parameters, feature.FeatureName, feature.FeatureSequenceId.GetValueOrDefault(), feature.UnitSystem, feature.ExternalId);


        }

        /// <summary>
        /// isDeleteToolAssemblies is forwarded and decides whether linked assemblies are deleted
        /// along with the feature.
        /// </summary>
        public bool DeleteJobFeature(IFeature feature, bool isDeleteToolAssemblies, IApplicationSettings applicationSettings)
        {
            if (feature == null)
            {
                throw new ArgumentNullException("feature");
            }
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            // The id comes from feature.Info, so Info must be non-null.
            return DeleteJobFeature(applicationSettings, feature.Info.JobFeatureId, isDeleteToolAssemblies);

        }

        /// <summary>
        /// Links the assemblies in the order given. operationIds defaults to null and is forwarded
        /// as is.
        /// </summary>
        public bool LinkToolAssembliesToJobFeature(IList<long> toolAssemblyIdsInOrder, long jobFeatureId,
            IApplicationSettings applicationSettings, IList<long> operationIds = null)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            return LinkToolAssembliesToJobFeature(applicationSettings, toolAssemblyIdsInOrder, jobFeatureId, operationIds);

        }

        /// <summary>
        /// The id order given here is the order sent to the service.
        /// </summary>
        public bool ReorderJobFeatures(IList<long> jobFeatureIdsInOrder, IApplicationSettings applicationSettings)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            return ReorderJobFeatures(applicationSettings, jobFeatureIdsInOrder);
        }

        /// <summary>
        /// Adds the new features and deletes the listed ids in one call, then returns per-feature
        /// errors.
        /// </summary>
        public IEnumerable<IFeatureErrorInfo> ReplaceJobFeatures(IEnumerable<IJobFeatureInfoExt> newFeatures, IEnumerable<long> featureIdsToDelete, IJob job,
            IApplicationSettings applicationSettings)
        {
            if (newFeatures == null)
            {
                throw new ArgumentNullException("newFeatures");
            }
            if (job == null)
            {
                throw new ArgumentNullException("job");
            }
            if (applicationSettings == null)
            {
                applicationSettings = this._clientState.ApplicationSettings;
            }
            // A null result is replaced by an empty array, so callers can enumerate the result
            // without a null check. featureIdsToDelete is not checked and may be passed as null.
            return ReplaceJobFeatures(applicationSettings, job.Info.Id, newFeatures, featureIdsToDelete) ?? new IFeatureErrorInfo[0];
        }

        /// <summary>
        /// The brand is forwarded along with the misc item id.
        /// </summary>
        public bool DeleteMiscItem(long miscItemId, IApplicationSettings applicationSettings, Brand brand)
        {
            if (applicationSettings == null)
            {
                applicationSettings = this._clientState.ApplicationSettings;
            }

            return RemoveMiscItem(miscItemId, applicationSettings, brand);
        }

        /// <summary>
        /// The trailing null fills the last parameter of the lower-level overload.
        /// </summary>
        public long ReplaceMiscItem(long assemblyId, long objectIdOld, long objectIdNew, IApplicationSettings applicationSettings, Brand brand)
        {
            if (applicationSettings == null)
            {
                applicationSettings = this._clientState.ApplicationSettings;
            }

            return ReplaceMiscItem(assemblyId, objectIdOld, objectIdNew, applicationSettings, brand, null);
        }

        /// <summary>
        /// The two trailing nulls fill the optional parameters of the lower-level overload.
        /// </summary>
        public IList<IMiscItemInfo> GetMiscItems(long assemblyId, 
            IApplicationSettings applicationSettings, Brand brand)
        {
            if (applicationSettings == null)
            {
                applicationSettings = _clientState.ApplicationSettings;
            }

            return GetMiscItems(assemblyId, applicationSettings, brand, null, null);
        }

        /// <summary>
        /// Lists items that could be inserted between two assembly items. The query is limited to
        /// one brand and uses the given filters and unit.
        /// </summary>
        public IConnectableItemsGroupInformation GetConnectableItemsInformationForInserting(long msAssemblyToolItemId,
            long wpsAssemblyToolItemId,
            IGroupedFilters filter, Brand brand, IApplicationSettings applicationSettings,
            FilterMergeMode filterMergeMode = FilterMergeMode.MergeWithCommonParent,
            Units selectedFilterUnit = Units.Imperial, AssemblyItemGroup? assemblyItemGroupOpt = null,
            List<ToolLibraryType> toolLibraryTypesForConnectables = null, List<int> userInventoryIdsForConnectables = null)
        {
            // Settings are dereferenced without a fallback, so a null applicationSettings throws.
            // The unit defaults to Imperial.
            var queryContext = new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand> { brand }, null, null, selectedFilterUnit);

            // IgnoreCache is true, and a null filter becomes an empty quick-search string. The
            // library-type and inventory lists are forwarded as given and may be null.
            var parameters = new DCC::GetConnectableItemsForInsertingContext(
                queryContext, msAssemblyToolItemId, wpsAssemblyToolItemId,
                new ClientFilterContext
                {
                    GroupStates = ToolProductTreeHelper.CreateClientFilterGroupStates(filter, selectedFilterUnit),
                    IgnoreCache = true,
                    QuickSearchString = filter == null ? "" : filter.QuickSearchString
                },
                filterMergeMode,
                assemblyItemGroupOpt, true,
            true, toolLibraryTypesForConnectables, userInventoryIdsForConnectables);
            return this.GetConnectableItemsInformationForInserting(parameters);
        }

        /// <summary>
        /// The swapping counterpart. It is built the same way, but around a single item to be
        /// replaced.
        /// </summary>
        public IConnectableItemsGroupInformation GetConnectableItemsInformationForSwapping(long swappingAssemblyToolItemId,
            IGroupedFilters filter, Brand brand, IApplicationSettings applicationSettings,
            FilterMergeMode filterMergeMode = FilterMergeMode.MergeWithCommonParent,
            Units selectedFilterUnit = Units.Imperial, AssemblyItemGroup? assemblyItemGroupOpt = null)
        {
            // As with inserting, settings must be non-null here.
            var queryContext = new QueryContext(applicationSettings.CurrentQueryContext, new ListThreadSafe<Brand> { brand }, null, null,
                selectedFilterUnit);

            // Same filter context as for inserting, with caching ignored and an empty quick search
            // when the filter is null.
            var parameters = new GetConnectableItemsForSwappingContext(
                queryContext, swappingAssemblyToolItemId,
                new ClientFilterContext
                {
                    GroupStates = ToolProductTreeHelper.CreateClientFilterGroupStates(filter, selectedFilterUnit),
                    IgnoreCache = true,
                    QuickSearchString = filter == null ? "" : filter.QuickSearchString
                }, filterMergeMode, assemblyItemGroupOpt, true);
            return this.GetConnectableItemsInformationForSwapping(parameters);
        }

        /// <summary>
        /// Settings are passed as given, with no fallback, and the trailing null fills the last
        /// parameter.
        /// </summary>
        public bool ExpandCollapseAllFolders(bool isCollapsed, IApplicationSettings applicationSettings)
        {
            return ExpandCollapseAllFolders(isCollapsed, applicationSettings, null);
        }

        #endregion

    }
}
