/*
 * Declares the client contract for the tool library: copying tool assemblies into the library,
 * between a library and a job, and to e-mail recipients as a job, plus fetching library contents
 * and removing tools. Single-assembly methods return one ICollaborationServiceResult, and each
 * batch counterpart takes a list of ids and returns a list of results. Every method also takes an
 * optional callback typed to its own return value.
 */
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.ToolLibrary;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.User;
using MiviNor.Interface;
using System;
using System.Collections.Generic;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface IToolLibraryServiceClient : IServiceClient
    {
        ICollaborationServiceResult CopyTool(long toolAssemblyId, IApplicationSettings applicationSettings, OnResult<ICollaborationServiceResult> cb = null);
        ICollaborationServiceResult CopyToolFromJob(long toolAssemblyId, ToolLibraryType toolLibraryTypeId, IApplicationSettings applicationSettings, OnResult<ICollaborationServiceResult> cb = null);
        /// <summary>
        /// One of two overloads: this one defaults isTemp to false and returns a plain result,
        /// while the next takes isTemp explicitly with a list of ToolAssemblyInfoRequests and
        /// returns an ICollaborationCopyToolToJobResult.
        /// </summary>
        ICollaborationServiceResult CopyToolToJob(long toolAssemblyId, long copyToJobId, IApplicationSettings applicationSettings, bool isTemp = false, OnResult<ICollaborationServiceResult> cb = null);
        ICollaborationCopyToolToJobResult CopyToolToJob(long toolAssemblyId, long copyToJobId, bool isTemp, IList<ToolAssemblyInfoRequests> requests, IApplicationSettings applicationSettings, OnResult<ICollaborationCopyToolToJobResult> cb = null);
        List<ICollaborationServiceResult> CopyTools(List<long> toolAssemblyIds, IApplicationSettings applicationSettings, OnResult<List<ICollaborationServiceResult>> cb = null);
        List<ICollaborationServiceResult> CopyToolsFromJob(List<long> toolAssemblyIds, ToolLibraryType toolLibraryTypeId, IApplicationSettings applicationSettings, OnResult<List<ICollaborationServiceResult>> cb = null);
        List<ICollaborationServiceResult> CopyToolsToJob(List<long> toolAssemblyIds, long jobId, IApplicationSettings applicationSettings, OnResult<List<ICollaborationServiceResult>> cb = null);
        List<ISendJobResult> CreateAndSendJob(List<string> emailAddresses, string userMessage, List<long> toolAssemblyIds, List<long> toolItemIds, List<IToolItemInfoExtended> toolItemInfos, IApplicationSettings applicationSettings, OnResult<List<ISendJobResult>> onResult = null);
        /// <summary>
        /// The map is keyed by brand, then by parent node id, down to a list of object ids. The
        /// grouped filters and filter unit are passed with it, and a list of long ids comes back.
        /// </summary>
        List<long> CreateToolsWithEachItem(ToolLibraryType toolLibraryType, Dictionary<Brand, Dictionary<long, List<long>>> parentNodeIdToObjectIdPerBrand, IApplicationSettings applicationSettings, IGroupedFilters groupedFilters, Units filterUnit, OnResult<List<long>> onResult = null);
        bool ExpandCollapseAllTools(ToolLibraryType toolLibraryType, bool isCollapsed, IApplicationSettings applicationSettings, OnResult<bool> cb = null);
        IToolLibraryInfo GetToolLibraryInfo(IApplicationSettings applicationSettings, ToolLibraryType toolLibraryType, IList<ToolAssemblyInfoRequests> requests = null, OnResult<IToolLibraryInfo> cb = null);
        /// <summary>
        /// Every narrowing argument is optional: the per-brand object id map and lastFetchedTime
        /// default to null and ownedByCurrentUserOnly to false, so a caller may pass a previous
        /// fetch time or none.
        /// </summary>
        IToolLibraryItemsInfo GetToolLibraryItemsForCurrentUser(IApplicationSettings applicationSettings, Dictionary<Brand, List<long>> objectIdsPerBrand = null, bool ownedByCurrentUserOnly = false, DateTime? lastFetchedTime = null, OnResult<IToolLibraryItemsInfo> onResult = null);
        /// <summary>
        /// deleteCustomToolObjectIds defaults to null in both the single and batch removal, so
        /// callers may pass no custom tool object ids at all.
        /// </summary>
        ICollaborationServiceResult RemoveTool(long toolAssemblyId, IApplicationSettings applicationSettings, List<long> deleteCustomToolObjectIds = null, OnResult<ICollaborationServiceResult> cb = null);
        List<ICollaborationServiceResult> RemoveTools(List<long> toolAssembliesIds, IApplicationSettings applicationSettings, List<long> deleteCustomToolObjectIds = null, OnResult<List<ICollaborationServiceResult>> cb = null);
    }
}
