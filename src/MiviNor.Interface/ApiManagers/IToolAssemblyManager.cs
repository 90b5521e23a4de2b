/*
 * Handles tool assemblies in tool packages, jobs and tool libraries. It lists, creates, adds,
 * updates, deletes, recovers, purges, copies and reorders them, links them to machines, reports
 * problems, and sends them. Most single-item methods have batch variants that take id or object
 * lists. Library-wide calls are selected by a ToolLibraryType. Several add and copy methods take a
 * temp flag or create temp assemblies.
 */
namespace MiviNor.Interface.ApiManagers
{
    using System.Collections.Generic;
    using Enumerations.Constants;
    using Enumerations.User;
    using DataContractsInterface;

    public interface IToolAssemblyManager
    {
        IAssemblyCollection GetToolPackagesToolAssemblies(IToolPackage toolPackage);
        IToolAssembly AddToolAssemblyToToolPackage(IToolAssemblyInfoExtended toolAssemblyInfoExtended);
        void DeleteToolAssemblyFromToolPackage(IToolAssemblyInfoExtended toolAssemblyInfoExtended);
        /// <summary>
        /// currentToolAssembly is optional and defaults to null.
        /// </summary>
        IAssemblyCollection GetJobsToolAssemblies(IJob job, ToolLibraryType toolLibraryType,
            IToolAssembly currentToolAssembly = null);
        /// <summary>
        /// The nested map is keyed first by brand, then by a parent node id, with a list of object
        /// ids under each node. The result is a list of ids.
        /// </summary>
        List<long> CreateToolAssembliesWithEachItem(Dictionary<Enumerations.Enum.Brand, Dictionary<long, List<long>>> parentNodeIdToObjectIdPerBrand, IJob job);
        /// <summary>
        /// Uses the same brand, node and object map as CreateToolAssembliesWithEachItem. It targets
        /// a ToolLibraryType instead of a job and also takes filters and their unit.
        /// </summary>
        List<long> CreateToolsWithEachItem(ToolLibraryType toolLibraryType, Dictionary<Enumerations.Enum.Brand, Dictionary<long, List<long>>> parentNodeIdToObjectIdPerBrand, IGroupedFilters groupedFilters, Units filterUnit);
        IToolAssembly AddToolAssemblyToJob(IToolAssemblyInfoExtended toolAssemblyInfoExtended, bool markAssemblyAsTemp);

        /// <summary>
        /// Takes a source assembly, the tool item named as excluded, and the info for the new temp
        /// assembly.
        /// </summary>
        IToolAssembly AddTempToolAssemblyAsCopyToJob(IToolAssembly toolAssembly, IToolItem toolItemToExclude,
            IToolAssemblyInfoExtended toolAssemblyInfoExtended);

        bool DeleteToolAssembly(IToolAssemblyInfoExtended toolAssemblyInfoExtended);
        List<IDeleteOperationResult> DeleteToolAssemblies(
            List<IToolAssemblyInfoExtended> toolAssemblyInfos);
        bool UpdateToolAssemblyForJob(IToolAssembly toolAssembly, IToolAssemblyInfoExtended newAssemblyInfoExtended);
        /// <summary>
        /// Takes a problem kind, a free-text description and a list of extra strings.
        /// </summary>
        bool ReportAssemblyProblem(IToolAssembly toolAssembly, ReportProblemEnum reportProblemEnum, string problemDesc, List<string> additionalInfo);
        /// <summary>
        /// Takes a job info and an image path. IJobManager has a method of the same name that takes
        /// an IJob instead.
        /// </summary>
        int ChangeJobsImage(IJobInfoExtended jobInfo, string imagePath);
        bool RecoverToolAssemblyForJob(IToolAssemblyInfo toolAssemblyInfo);
        bool RecoverToolAssembliesForJob(List<long> toolAssembliesIds);
        bool PurgeToolAssemblyFromJob(IToolAssemblyInfoExtended toolAssemblyInfoExtended);
        /// <summary>
        /// copyToJobId defaults to 0.
        /// </summary>
        long CopyToolAssembly(IToolAssembly toolAssembly, long copyToJobId = 0);
        List<long> CopyToolAssemblies(List<IToolAssembly> assemblies, long copyToJobId);
        IToolAssembly AddTempToolAssemblyToJob(IJob job);
        bool ReorderJobsToolAssemblies(IList<long> assemblyIds);
        IToolAssembly GetToolAssemblyById(IJob job, long assemblyId);
        /// <summary>
        /// Links the listed assemblies of one job to one machine and machine component, along with
        /// a feature id and a decimal efficiency.
        /// </summary>
        void LinkMachineInfoToAssemblies(IList<long> assemblyIds, long jobId, long machineId, long machineComponentId, int featureId, decimal efficiency);
        void UnlinkAssembliesFromMachine(IList<long> assemblyIds);
        IToolAssembly CreateToolAssemblyWithItems(IJob job, IList<IToolItemInfoExtended> toolItems, bool markAssemblyAsTemp, IGroupedFilters filterList);
        IToolLibraryInfoExt GetMyToolsInfo(IUser user);
        IToolLibraryInfoExt GetMyWorkholdingsInfo(IUser user);
        ICollaborationServiceResult CopyTool(long toolAssemblyId);
        List<ICollaborationServiceResult> CopyTools(List<long> toolAssemblyIds);
        ICollaborationServiceResult CopyToolFromJob(long toolAssemblyId, ToolLibraryType toolLibraryTypeId);
        List<ICollaborationServiceResult> CopyToolsFromJob(List<long> toolAssemblyIds, ToolLibraryType toolLibraryTypeId);
        /// <summary>
        /// isTemp defaults to false.
        /// </summary>
        ICollaborationServiceResult CopyToolToJob(long toolAssemblyId, long copyToJobId, bool isTemp = false);
        List<ICollaborationServiceResult> CopyToolsToJob(List<long> toolAssemblyIds, long jobId);
        ICollaborationServiceResult RemoveTool(long toolAssemblyId);
        /// <summary>
        /// deleteCustomToolObjectIds is optional and defaults to null.
        /// </summary>
        List<ICollaborationServiceResult> RemoveTools(List<long> toolAssemblyIds, List<long> deleteCustomToolObjectIds = null);
        bool ExpandCollapseAllToolAssemblies(long jobId, bool isCollapsed);
  
        /// <summary>
        /// Applies to a whole library type, while ExpandCollapseAllToolAssemblies applies to one
        /// job id.
        /// </summary>
        bool ExpandCollapseAllTools(ToolLibraryType toolLibraryType, bool isCollapsed);
      
        /// <summary>
        /// Unlike IJobManager.CreateAndSendJob, this takes no filters and no unit.
        /// </summary>
        List<ISendJobResult> CreateAndSendJob(List<string> emailAddresses, string userMessage,
            List<long> toolAssemblyIds, List<long> toolItemIds, List<IToolItemInfoExtended> toolItemInfos);
    }
}
