/*
 * Extends the job client with jobs, their features, and tool assemblies built from connected tool
 * items. Jobs and assemblies are identified by long ids. Tool items connect through ports with a
 * ToolItemConnectionMode and are chosen with grouped filters in a desired unit. Jobs and
 * assemblies each have delete, purge and recover calls, and jobs can also be copied, reordered and
 * sent to other users.
 */
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Pub;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using System.Collections.Generic;

namespace MiviNor.Client.ServicesInterface.RemoteWrapper
{
    public interface IJobServiceClientWrapper : IJobServiceClient
    {
        /// <summary>
        /// Adds a free-form tool item to the given assembly id and returns a long.
        /// </summary>
        long AddAdditionalItemsToAssembly(IApplicationSettings applicationSettings, long assemblyId, IFreeFormToolItemInfo freeFormToolItemInfo);
        long AddFeatureToJob(IJobFeatureInfoExt feature, IJob job, IApplicationSettings applicationSettings);
        /// <summary>
        /// Connects to toolItemIdToConnectTo. The port number defaults to 0 and the connection mode
        /// to AutoConnect, and the result is a list of long ids.
        /// </summary>
        IList<long> AddItemToToolAssemblyExt(IToolItemInfoExtended toolItemInfo, IGroupedFilters lastFiltersUsed, IApplicationSettings applicationSettings, Units desiredUnits, long toolItemIdToConnectTo, short toolItemPortNumber = 0, ToolItemConnectionMode toolItemConnectionMode = ToolItemConnectionMode.AutoConnect);
        /// <summary>
        /// markJobAsTemp sets whether the job is added as temporary; AddToolAssemblyToJob takes the
        /// matching isTemp flag.
        /// </summary>
        IJobInfo AddJobToUser(IJobInfoExtended jobInfo, bool markJobAsTemp, IApplicationSettings applicationSettings);
        long AddToolAssemblyToJob(IToolAssemblyInfoExtended assemblyInfoExtended, IApplicationSettings applicationSettings, bool isTemp);
        int ChangeJobsImage(IApplicationSettings applicationSettings, IJobInfo jobInfo, string imagePath);
        long CopyJobForUser(IApplicationSettings applicationSettings, IJobInfo jobInfo);
        List<long> CopyToolAssemblies(IApplicationSettings applicationSettings, List<long> assembliesIds, long copyToJobId);
        /// <summary>
        /// copyToJobId defaults to 0 here, while CopyToolAssemblies takes it explicitly for a list
        /// of assembly ids.
        /// </summary>
        long CopyToolAssembly(IApplicationSettings applicationSettings, IToolAssembly assembly, long copyToJobId = 0);
        List<ISendJobResult> CreateAndSendJob(List<string> emailAddresses, string userMessage, List<long> toolAssemblyIds, List<long> toolItemIds, List<IToolItemInfoExtended> toolItems, IGroupedFilters groupedFilters, Units filterUnit);
        /// <summary>
        /// Uses the same brand, then parent node id, then object ids map as the tool library's
        /// CreateToolsWithEachItem, but targets one job id.
        /// </summary>
        List<long> CreateToolAssembliesWithEachItem(Dictionary<Brand, Dictionary<long, List<long>>> parentNodeIdToObjectIdPerBrand, long jobId, IApplicationSettings applicationSettings, IGroupedFilters groupedFilters, Units filterUnit);
        /// <summary>
        /// Builds the assembly from a list of tool items, using the filters last used and the
        /// desired units.
        /// </summary>
        IToolAssemblyInfo CreateToolAssemblyFromItems(long jobId, IList<IToolItemInfoExtended> toolItems, IGroupedFilters lastFiltersUsed, IApplicationSettings applicationSettings, bool isTemp, Units desiredUnits);
        /// <summary>
        /// extremityToolItemIdToExclude names the tool item left out of the copied tree.
        /// </summary>
        IToolAssemblyWithToolItemTreeCopyResult CreateToolAssemblyWithToolItemTreeCopy(long toolAssemblyId, long extremityToolItemIdToExclude, bool isTemp, IApplicationSettings applicationSettings);
        /// <summary>
        /// Deleting an item takes a connection mode, as inserting and swapping do.
        /// </summary>
        bool DeleteItemFromToolAssembly(IToolItemInfoExtended toolItemInfoExtended, ToolItemConnectionMode toolItemConnectionMode, IApplicationSettings applicationSettings);
        /// <summary>
        /// isDeleteToolAssemblies states whether the feature's tool assemblies are deleted with it.
        /// </summary>
        bool DeleteJobFeature(IFeature feature, bool isDeleteToolAssemblies, IApplicationSettings applicationSettings);
        ICollaborationServiceResult DeleteJobFromUser(IJobInfo jobInfo, IApplicationSettings applicationSettings);
        bool DeleteMiscItem(long miscItemId, IApplicationSettings applicationSettings, Brand brand);
        /// <summary>
        /// The batch delete returns a list of results, while DeleteJobFromUser returns a single
        /// ICollaborationServiceResult.
        /// </summary>
        List<ICollaborationServiceResult> DeleteMultipleJobsFromUser(List<long> idsOfJobsToDelete, IApplicationSettings applicationSettings);
        List<IDeleteOperationResult> DeleteToolAssemblies(List<IToolAssemblyInfo> toolAssemblyInfos, IApplicationSettings applicationSettings);
        bool DeleteToolAssembly(IToolAssemblyInfo toolAssemblyInfoExtended, IApplicationSettings applicationSettings);
        bool ExpandCollapseAllFolders(bool isCollapsed, IApplicationSettings applicationSettings);
        /// <summary>
        /// The insert lookup takes an ms and a wps tool item id, while the swap lookup takes one.
        /// Both default the merge mode to MergeWithCommonParent, units to Imperial and the assembly
        /// item group to null. Only the insert lookup also accepts library types and inventory ids
        /// for connectables, both defaulting to null.
        /// </summary>
        IConnectableItemsGroupInformation GetConnectableItemsInformationForInserting(long msAssemblyToolItemId, long wpsAssemblyToolItemId, IGroupedFilters filter, Brand brand, IApplicationSettings applicationSettings, FilterMergeMode filterMergeMode = FilterMergeMode.MergeWithCommonParent, Units selectedFilterUnit = Units.Imperial, AssemblyItemGroup? assemblyItemGroupOpt = null, List<ToolLibraryType> toolLibraryTypesForConnectables = null, List<int> userInventoryIdsForConnectables = null);
        IConnectableItemsGroupInformation GetConnectableItemsInformationForSwapping(long swappingAssemblyToolItemId, IGroupedFilters filter, Brand brand, IApplicationSettings applicationSettings, FilterMergeMode filterMergeMode = FilterMergeMode.MergeWithCommonParent, Units selectedFilterUnit = Units.Imperial, AssemblyItemGroup? assemblyItemGroupOpt = null);
        IEnumerable<IToolAssemblyInfoExtended> GetFullToolAssembliesByJob(IApplicationSettings applicationSettings, IJob job, ToolLibraryType toolLibraryType);
        IJobInfoExtended GetJobInfoForUserById(IUser user, IApplicationSettings applicationSettings, long jobId);
        IJobsInformation GetJobsByUser(IUser user, IApplicationSettings applicationSettings);
        IEnumerable<IJobFeatureInfoExt> GetJobsFeatures(IJob job, IApplicationSettings applicationSettings);
        IList<IMiscItemInfo> GetMiscItems(long assemblyId, IApplicationSettings applicationSettings, Brand brand);
        IToolAssemblyInfo GetToolAssemblyInfo(IToolAssembly assembly, IApplicationSettings applicationSettings);
        /// <summary>
        /// myWorkshopSelectedFilters is optional and defaults to null.
        /// </summary>
        IToolAssemblyInfo GetToolAssemblyInfoById(long assemblyId, IApplicationSettings applicationSettings, List<IMyWorkshopFilterInfo> myWorkshopSelectedFilters = null);
        IToolItemTree GetToolAssemblyToolTree(IToolAssembly toolAssembly, IApplicationSettings applicationSettings);
        IList<long> GetToolItemsWithOpenWorkpieceSidePorts(IApplicationSettings applicationSettings, long assemblyId);
        /// <summary>
        /// Connects at msToolItemIdToConnectTo and wpsToolItemIdToConnectTo, with the ms port
        /// number, connection mode and desired units given explicitly, and returns a long.
        /// </summary>
        long InsertToolItem(IToolItemInfoExtended toolItemInfo, IGroupedFilters lastFiltersUsed, long msToolItemIdToConnectTo, long wpsToolItemIdToConnectTo, short msPortNumberToConnectTo, Units desiredUnits, ToolItemConnectionMode toolItemConnectionMode, IApplicationSettings applicationSettings);
        /// <summary>
        /// Assembly ids are passed in their intended order; operationIds defaults to null.
        /// </summary>
        bool LinkToolAssembliesToJobFeature(IList<long> toolAssemblyIdsInOrder, long jobFeatureId, IApplicationSettings applicationSettings, IList<long> operationIds = null);
        /// <summary>
        /// Purge and recover calls exist for both jobs and tool assemblies, and each returns a
        /// bool.
        /// </summary>
        bool PurgeJobFromUser(IJobInfo jobInfo, IApplicationSettings applicationSettings);
        bool PurgeToolAssemblyFromJob(IToolAssemblyInfoExtended toolAssemblyInfoExtended, IApplicationSettings applicationSettings);
        bool RecoverJobForUser(IJobInfo jobInfo, IApplicationSettings applicationSettings);
        bool RecoverToolAssemblyForJob(IToolAssemblyInfo toolAssemblyInfo, IApplicationSettings applicationSettings);
        /// <summary>
        /// Both reorder calls take ids in the wanted order and return a bool.
        /// </summary>
        bool ReorderJobFeatures(IList<long> jobFeatureIdsInOrder, IApplicationSettings applicationSettings);
        bool ReorderJobsToolAssemblies(IList<long> assemblyIds, IApplicationSettings applicationSettings);
        /// <summary>
        /// Takes objectIdOld and objectIdNew within one assembly for the given brand, and returns a
        /// long.
        /// </summary>
        long ReplaceMiscItem(long assemblyId, long objectIdOld, long objectIdNew, IApplicationSettings applicationSettings, Brand brand);
        List<ISendJobResult> SendJobToOtherUsers(IApplicationSettings applicationSettings, ISendJobRequest request);
        /// <summary>
        /// Swapping names the item to swap out and the ms port, with explicit units and connection
        /// mode, and returns a long.
        /// </summary>
        long SwapToolItem(IToolItemInfoExtended toolItemInfo, IGroupedFilters lastFiltersUsed, long toolItemIdToSwapOut, short msPortNumberToConnectTo, Units desiredUnits, ToolItemConnectionMode toolItemConnectionMode, IApplicationSettings applicationSettings);
        bool UpdateJobFeature(IJobFeatureInfoExt feature, IApplicationSettings applicationSettings);
        bool UpdateJobForUser(IJob job, IJobInfoExtended newJobInfo, IApplicationSettings applicationSettings);
        bool UpdateMiscItem(IMiscItemInfo miscItemInfo, object applicationSettings);
        bool UpdateToolAssemblyForJob(IToolAssembly toolAssembly, IToolAssemblyInfoExtended newAssemblyInfoExtended, object applicationSettings);
    }
}
