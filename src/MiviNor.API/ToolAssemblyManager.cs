/*
 * Turns caller requests about tool assemblies in jobs and tool libraries into calls on three
 * remote clients: the job service, the NC machine service and the tool library service. The
 * application settings held by the manager are passed along with each of these remote calls.
 * Assembly data comes back as info objects, which the manager wraps in ToolAssemblyExt objects;
 * most of these share one ToolItemManager that is built in the constructor over the same job
 * client. When GetJobsToolAssemblies reloads a job's list, it keeps the caller's current assembly
 * object in the list and gives it the fresh data, so existing references to that object stay
 * valid. The tool-package members do no work and throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.ToolLibrary;
using MiviNor.Enumerations.Constants;
using MiviNor.Data;
using MiviNor.Interface;
using MiviNor.Interface.ApiManagers;
using Constants = MiviNor.Enumerations.Constants;

namespace MiviNor.API
{
    /// <summary>
    /// Lets the manager put new data into an assembly object that already exists instead of
    /// creating a new one, so code that holds a reference to the object sees the reloaded info.
    /// </summary>
    class ToolAssemblyExt : ToolAssembly
    {
        internal ToolAssemblyExt(IToolAssemblyInfoExtended toolAssemblyInfoExtended, IToolItemManager toolItemManager)
            : base(toolAssemblyInfoExtended, toolItemManager)
        {

        }

        /// <summary>
        /// Only Info is replaced, so the object itself, and every reference to it, stays the same.
        /// </summary>
        internal void UpdateInfo(ToolAssemblyManager toolAssemblyManager, IToolAssemblyInfoExtended newToolAssemblyInfoExtended)
        {
            Info = newToolAssemblyInfoExtended;
        }
    }

    /// <summary>
    /// ToolAssemblyManager class exposes all tool assembly provided services to clients like Mfg Mill. It manages all tool assemblies forming the job like
    /// Getting tool assemblies from tool hierarchies, creation new tool assemblies, deletion of tool assemlies. It takes care of all activties applied 
    /// on tool assemblies to render in Mfg Mill job.
    /// </summary>
    public partial class ToolAssemblyManager : IToolAssemblyManager
    {
        /// <summary>
        /// Carries the job-scoped assembly operations and is also the client behind every
        /// ToolItemManager this class creates.
        /// </summary>
        private readonly IJobServiceClientWrapper _jobClient;
        private readonly INcMachineServiceClientWrapper _machineClient;
        /// <summary>
        /// Passed with every remote call this class makes.
        /// </summary>
        private readonly IApplicationSettings _applicationSettings;
        /// <summary>
        /// Shared by the ToolAssemblyExt, TempToolAssembly and ToolLibraryInfoExt objects this
        /// class builds; LinkedToolAssembly gets its own instance instead.
        /// </summary>
        private readonly IToolItemManager _toolItemManager;
        private readonly Client.ServicesInterface.Remote.IToolLibraryServiceClient _toolLibraryServiceClient;

        /// <summary>
        /// Creates a ToolAssemblyManager with input parameters. ApiFactory use it to create 
        /// ToolAssemblyManager instance as well.
        /// </summary>
        /// <param name="jobClient">IJobServiceClientWrapper instance</param>
        /// <param name="machineClient">INcMachineServiceClientWrapper instance</param>
        /// <param name="toolLibraryServiceClient">IToolLibraryServiceClient instance</param>
        /// <param name="applicationSettings">IApplicationSettings instance.</param>
        /// <returns>IToolAssemblyManager implemntation</returns>
        public static IToolAssemblyManager CreateToolAssemblyManager(
            IJobServiceClientWrapper jobClient,
            INcMachineServiceClientWrapper machineClient,
            Client.ServicesInterface.Remote.IToolLibraryServiceClient toolLibraryServiceClient,
            IApplicationSettings applicationSettings
        )
        {
            // The constructor is private, so this factory is the only way to get an instance from
            // outside the class.
            return new ToolAssemblyManager(
                jobClient,
                machineClient,
                toolLibraryServiceClient,
                applicationSettings
            );
        }

        private ToolAssemblyManager(
            IJobServiceClientWrapper jobClient,
            INcMachineServiceClientWrapper machineClient,
            Client.ServicesInterface.Remote.IToolLibraryServiceClient toolLibraryServiceClient,
            IApplicationSettings applicationSettings
        )
        {
            _jobClient = jobClient;
            _machineClient = machineClient;
            _toolLibraryServiceClient = toolLibraryServiceClient;
            _applicationSettings = applicationSettings;
            // Created here over the same job client, so item-level calls go through the same
            // client as assembly-level calls.
            _toolItemManager = new ToolItemManager(_jobClient);
        }

        #region IToolAssemblyManager Methods

        /// <summary>
        /// Loads every assembly of the job for the given library type and wraps each one. If the
        /// caller passes its current assembly, that object is swapped into the new collection in
        /// place of the freshly built object with the same Id.
        /// </summary>
        public IAssemblyCollection GetJobsToolAssemblies(IJob job, Enumerations.User.ToolLibraryType toolLibraryType, IToolAssembly currentAssembly = null)
        {
            //assumption: current assembly id and jobId for the current assembly is the same as input assembly and jobId
            var toolAssemblies =
                new AssemblyCollection(
                _jobClient.GetFullToolAssembliesByJob(_applicationSettings, job, toolLibraryType).Select(
                    toolAssemblyInfo => new ToolAssemblyExt(toolAssemblyInfo, _toolItemManager)).ToList<IToolAssembly>().AsReadOnly()
            );

            // Stays null when no current assembly is given, and in that case the returned
            // collection holds only new objects.
            long? currentAssemblyId = null;
            if (currentAssembly != null)
            {
                currentAssemblyId = currentAssembly.Info.Id;
            }

            if (currentAssemblyId.HasValue)
            {
                //Find assembly using ID
                var newAssembly = toolAssemblies.SingleOrDefault(assembly =>
                                                  assembly.Info.Id == currentAssemblyId);

                //change content in current directly instead of creating new object. Then
                //it can be referenced aby process and get acess to new data (to avoid cross
                //referencing to old items. Recreating tool assemblies for each job change cause
                //new reference object for the current Assembly which breaks the UI references
                var casted = (currentAssembly as ToolAssemblyExt);
                // The in-place swap needs both conditions. If the current assembly is another
                // type, such as TempToolAssembly, or if its Id is no longer in the job, the
                // caller's object is left unchanged and does not appear in the result.
                if (casted != null && newAssembly != null)
                {
                    // The caller's object takes over the loaded info, so its data now matches what
                    // the service returned.
                    casted.UpdateInfo(this, newAssembly.Info);
                    // Example: the loaded Ids are 5, 7 and 9 and the current Id is 7. Index 1 then
                    // holds the caller's object, now carrying the loaded info for 7, and the new
                    // object built for 7 is dropped.
                    toolAssemblies[toolAssemblies.IndexOf(newAssembly)] = currentAssembly;
                }
            }

            return toolAssemblies;
        }

        public List<long> CreateToolAssembliesWithEachItem(
            Dictionary<Enumerations.Enum.Brand, Dictionary<long, List<long>>> parentNodeIdToObjectIdPerBrand,
            IJob job)
        {
            // The filter unit comes from the preferences of the job's owner. The current filters
            // come from the job's current assembly and are sent as null when the job has none.
            IUser user = job.Info.Owner;
            return _jobClient.CreateToolAssembliesWithEachItem(parentNodeIdToObjectIdPerBrand, job.Info.Id, _applicationSettings,
                                                               job.CurrentToolAssembly?.CurrentFilters, user.Preferences.FilterUnit);
        }

        public List<long> CreateToolsWithEachItem(Enumerations.User.ToolLibraryType toolLibraryType,
                                                  Dictionary<Enumerations.Enum.Brand, Dictionary<long, List<long>>> parentNodeIdToObjectIdPerBrand,
                                                  IGroupedFilters groupedFilters, Constants.Units filterUnit)
        {
            return _toolLibraryServiceClient.CreateToolsWithEachItem(
                toolLibraryType,
                parentNodeIdToObjectIdPerBrand,
                _applicationSettings,
                groupedFilters,
                filterUnit);
        }

        public IToolAssembly AddToolAssemblyToJob(IToolAssemblyInfoExtended toolAssemblyInfoExtended, bool markAssemblyAsTemp)
        {
            // The service returns the new assembly's id. Only a positive id counts as created.
            long toolAssemblyId = _jobClient.AddToolAssemblyToJob(toolAssemblyInfoExtended, _applicationSettings, markAssemblyAsTemp);
            if (toolAssemblyId > 0)
            {
                // The new assembly is read back by id and owned by the JobOwner from the given
                // info, so a failed read also gives null.
                return GetToolAssemblyById(toolAssemblyInfoExtended.JobOwner, toolAssemblyId);
            }

            // A zero or negative id from the service means nothing is created here.
            return null;
        }

        /// <summary>
        /// Makes a copy of the given assembly that leaves out one tool item, and returns it linked
        /// to the original assembly and to the item that was left out.
        /// </summary>
        public IToolAssembly AddTempToolAssemblyAsCopyToJob(IToolAssembly toolAssembly, IToolItem toolItemToExclude, IToolAssemblyInfoExtended toolAssemblyInfoExtended)
        {
            // Copy with exclusion of tool item from origin assembly
            IToolAssemblyWithToolItemTreeCopyResult result =
                _jobClient.CreateToolAssemblyWithToolItemTreeCopy(toolAssembly.Info.Id, toolItemToExclude.Info.Id, true, _applicationSettings);

            // The wrapper's info is built from the given info but carries the copy's new id, and
            // the wrapper gets its own ToolItemManager.
            return new LinkedToolAssembly(
                                            toolAssembly,
                                            toolItemToExclude,
                                            result,
                                            new ToolAssemblyInfoExtended(toolAssemblyInfoExtended, result.ToolAssemblyInfo.Id),
                                            new ToolItemManager(_jobClient)
                                         );
        }

        public bool DeleteToolAssembly(IToolAssemblyInfoExtended toolAssemblyInfoExtended)
        {
            return _jobClient.DeleteToolAssembly(toolAssemblyInfoExtended, _applicationSettings);
        }

        public List<IDeleteOperationResult> DeleteToolAssemblies(List<IToolAssemblyInfoExtended> toolAssemblyInfos)
        {
            // Each entry is cast to IToolAssemblyInfo because the client takes a list of the base
            // interface type.
            return _jobClient.DeleteToolAssemblies(toolAssemblyInfos.ConvertAll(x => (IToolAssemblyInfo)x), _applicationSettings);
        }

        public bool PurgeToolAssemblyFromJob(IToolAssemblyInfoExtended toolAssemblyInfoExtended)
        {
            return _jobClient.PurgeToolAssemblyFromJob(toolAssemblyInfoExtended, _applicationSettings);
        }

        public bool RecoverToolAssemblyForJob(IToolAssemblyInfo toolAssemblyInfo)
        {
            return _jobClient.RecoverToolAssemblyForJob(toolAssemblyInfo, _applicationSettings);
        }

        public bool RecoverToolAssembliesForJob(List<long> toolAssembliesIds)
        {
            return _jobClient.RecoverToolAssembliesForJob(toolAssembliesIds, _applicationSettings);
        }

        public bool UpdateToolAssemblyForJob(IToolAssembly toolAssembly, IToolAssemblyInfoExtended newAssemblyInfoExtended)
        {
            return _jobClient.UpdateToolAssemblyForJob(toolAssembly, newAssemblyInfoExtended, _applicationSettings);
        }

        public bool ReportAssemblyProblem(IToolAssembly toolAssembly, Enumerations.Constants.ReportProblemEnum reportProblemEnum, string problemDesc, List<string> additionalInfo)
        {
            // The argument order differs from this method's: additionalInfo goes before
            // problemDesc in the client call.
            return _jobClient.ReportAssemblyProblem(toolAssembly.Info.Id, reportProblemEnum, additionalInfo, problemDesc, _applicationSettings);
        }

        public int ChangeJobsImage(IJobInfoExtended jobInfo, string imagePath)
        {
            return _jobClient.ChangeJobsImage(_applicationSettings, jobInfo, imagePath);
        }

        /// <summary>
        /// When copyToJobId is left out, 0 is sent and the service decides what that value means.
        /// </summary>
        public long CopyToolAssembly(IToolAssembly toolAssembly, long copyToJobId = 0)
        {
            return _jobClient.CopyToolAssembly(_applicationSettings, toolAssembly, copyToJobId);
        }

        public List<long> CopyToolAssemblies(List<IToolAssembly> assemblies, long copyToJobId)
        {
            // Only the Ids of the assemblies are sent to the service.
            return _jobClient.CopyToolAssemblies(_applicationSettings, assemblies.Select(x => x.Info.Id).ToList(), copyToJobId);
        }

        public IToolAssembly AddTempToolAssemblyToJob(IJob job)
        {
            // Built locally from the job without any remote call.
            return new TempToolAssembly(job, _toolItemManager);
        }

        public bool ReorderJobsToolAssemblies(IList<long> assemblyIds)
        {
            return _jobClient.ReorderJobsToolAssemblies(assemblyIds, _applicationSettings);
        }
        #endregion

        /// <summary>
        /// Fetches the info by id and wraps it with the given job as its owner. Returns null when
        /// the service finds nothing.
        /// </summary>
        public IToolAssembly GetToolAssemblyById(IJob job, long assemblyId)
        {
            IToolAssemblyInfo assemblyInfo = _jobClient.GetToolAssemblyInfoById(assemblyId, _applicationSettings);
            if (assemblyInfo != null)
            {
                return new ToolAssemblyExt(
                    new ToolAssemblyInfoExtended(assemblyInfo, job, true), _toolItemManager);
            }

            return null;
        }

        public void LinkMachineInfoToAssemblies(IList<long> assemblyIds, long jobId, long machineId, long machineComponentId, int featureId, decimal efficiency)
        {
            // All assemblies in the list get the same machine, component, feature and efficiency
            // values in one call.
            _machineClient.LinkMachineInformationToAssemblies(_applicationSettings, assemblyIds, jobId, machineId, machineComponentId, featureId, efficiency);
        }

        public void UnlinkAssembliesFromMachine(IList<long> assemblyIds)
        {
            _machineClient.UnlinkAssembliesFromMachine(_applicationSettings, assemblyIds);
        }

        public IToolAssembly CreateToolAssemblyWithItems(IJob job, IList<IToolItemInfoExtended> toolItems, bool markAssemblyAsTemp, IGroupedFilters filterList)
        {
            // The filter unit comes from the preferences of the job's owner, which matches
            // CreateToolAssembliesWithEachItem.
            IToolAssemblyInfo info = _jobClient.CreateToolAssemblyFromItems(job.Info.Id, toolItems, filterList, _applicationSettings,
                                            markAssemblyAsTemp, job.Info.Owner.Preferences.FilterUnit);
            if (info != null)
            {
                return new ToolAssemblyExt(
                    new ToolAssemblyInfoExtended(info, job, true), _toolItemManager);
            }
            // A null info from the service gives null here rather than an empty assembly.
            return null;
        }

        /// <summary>
        /// Reads the Tools library; GetMyWorkholdingsInfo below is the same apart from the library
        /// type.
        /// </summary>
        public IToolLibraryInfoExt GetMyToolsInfo(IUser user)
        {
            IToolLibraryInfo toolLibInfo = _toolLibraryServiceClient.GetToolLibraryInfo(_applicationSettings, Enumerations.User.ToolLibraryType.Tools);
            // The wrapper pairs the library info with the shared item manager and the given user.
            return new ToolLibraryInfoExt(toolLibInfo, _toolItemManager, user);
        }

        public IToolLibraryInfoExt GetMyWorkholdingsInfo(IUser user)
        {
            IToolLibraryInfo toolLibInfo = _toolLibraryServiceClient.GetToolLibraryInfo(_applicationSettings, Enumerations.User.ToolLibraryType.Workholdings);
            return new ToolLibraryInfoExt(toolLibInfo, _toolItemManager, user);
        }

        public ICollaborationServiceResult CopyTool(long toolAssemblyId)
        {
            return _toolLibraryServiceClient.CopyTool(toolAssemblyId, _applicationSettings);
        }

        public List<ICollaborationServiceResult> CopyTools(List<long> toolAssemblyIds)
        {
            return _toolLibraryServiceClient.CopyTools(toolAssemblyIds, _applicationSettings);
        }

        public ICollaborationServiceResult CopyToolFromJob(long toolAssemblyId, Enumerations.User.ToolLibraryType toolLibraryTypeId)
        {
            return _toolLibraryServiceClient.CopyToolFromJob(toolAssemblyId, toolLibraryTypeId, _applicationSettings);
        }

        public List<ICollaborationServiceResult> CopyToolsFromJob(List<long> toolAssemblyIds, Enumerations.User.ToolLibraryType toolLibraryTypeId)
        {
            return _toolLibraryServiceClient.CopyToolsFromJob(toolAssemblyIds, toolLibraryTypeId, _applicationSettings);
        }

        public ICollaborationServiceResult CopyToolToJob(long toolAssemblyId, long copyToJobId, bool isTemp = false)
        {
            return _toolLibraryServiceClient.CopyToolToJob(toolAssemblyId, copyToJobId, _applicationSettings, isTemp);
        }

        public List<ICollaborationServiceResult> CopyToolsToJob(List<long> toolAssemblyIds, long jobId)
        {
            return _toolLibraryServiceClient.CopyToolsToJob(toolAssemblyIds, jobId, _applicationSettings);
        }

        public ICollaborationServiceResult RemoveTool(long toolAssemblyId)
        {
            return _toolLibraryServiceClient.RemoveTool(toolAssemblyId, _applicationSettings);
        }

        public List<ICollaborationServiceResult> RemoveTools(List<long> toolAssemblyIds, List<long> deleteCustomToolObjectIds = null)
        {
            // When deleteCustomToolObjectIds is left out, null is passed on to the service.
            return _toolLibraryServiceClient.RemoveTools(toolAssemblyIds, _applicationSettings, deleteCustomToolObjectIds);
        }

        public bool ExpandCollapseAllToolAssemblies(long jobId, bool isCollapsed)
        {
            return _jobClient.ExpandCollapseAllToolAssemblies(jobId, isCollapsed, _applicationSettings);
        }

        public bool ExpandCollapseAllTools(Enumerations.User.ToolLibraryType toolLibraryType, bool isCollapsed)
        {
            return _toolLibraryServiceClient.ExpandCollapseAllTools(toolLibraryType, isCollapsed, _applicationSettings);
        }

        public List<ISendJobResult> CreateAndSendJob(List<string> emailAddresses, string userMessage, List<long> toolAssemblyIds,
                                                     List<long> toolItemIds, List<IToolItemInfoExtended> toolItemInfos)
        {
            // The assemblies, items and item infos are passed on unchanged, together with the
            // addresses and the message, and the service returns one result per send.
            return _toolLibraryServiceClient.CreateAndSendJob(emailAddresses, userMessage, toolAssemblyIds, toolItemIds, toolItemInfos, _applicationSettings);
        }

        // The web services have no tool-package operation to call.
        public IAssemblyCollection GetToolPackagesToolAssemblies(IToolPackage toolPackage) => throw new NotSupportedException();
        public IToolAssembly AddToolAssemblyToToolPackage(IToolAssemblyInfoExtended toolAssemblyInfoExtended) => throw new NotSupportedException();
        public void DeleteToolAssemblyFromToolPackage(IToolAssemblyInfoExtended toolAssemblyInfoExtended) => throw new NotSupportedException();
    }
}
