/*
 * Declares user NC machine calls: create, clone, delete, send, list and read machine data, and
 * link or unlink machines to jobs. It also links tool assemblies to machine parameters, manages
 * property group instances and uploads machine images. Most calls take IApplicationSettings and no
 * callback. Four calls accept an optional callback: the two property group instance calls,
 * SendUserNcMachine and UploadMachineImage. The two property group instance calls take a
 * NcMachineDataUpdateContext instead of settings.
 */
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContracts.NcMachine;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.DataContractsInterface.NcMachine;
using System.Collections.Generic;

namespace MiviNor.Client.ServicesInterface.Remote
{
    public interface INcMachineServiceClient : IServiceClient
    {
        /// <summary>
        /// The add and update calls for property group instances take only a
        /// NcMachineDataUpdateContext; add returns the new instance id as a long.
        /// </summary>
        long AddUserNcMachinePropertyGroupInstance(NcMachineDataUpdateContext ncMachineDataUpdateContext, OnResult<long> cb = null);
        /// <summary>
        /// The clone goes to the user whose id is given as userIdToReceiveTheClone, and the new
        /// machine id is returned.
        /// </summary>
        long CloneUserNcMachineInst(IApplicationSettings applicationSettings, long userNcMachineIdToClone, long userIdToReceiveTheClone);
        long CreateUserNcMachineForCurrentUser(IApplicationSettings applicationSettings);
        /// <summary>
        /// Deleting returns an ICollaborationServiceResult, while the other mutating calls here
        /// return IGenericResponse.
        /// </summary>
        ICollaborationServiceResult DeleteUserNcMachineForCurrentUser(IApplicationSettings applicationSettings, long userNcMachineId);
        IGenericResponse DeleteUserNcMachinePropGroupInst(IApplicationSettings applicationSettings, long userNcMachineId, long ncMachPropGroupInstId);
        /// <summary>
        /// FindUserNcMachineIdLinkToJobId returns one machine id for a job, while
        /// ListJobIdsLinkToUserNcMachineId returns every job id linked to a machine.
        /// </summary>
        long FindUserNcMachineIdLinkToJobId(IApplicationSettings applicationSettings, long jobId);
        IFeedAndSpeedCalculationUserNcMachineInfo GetSavedUserNcMachineInfoGivenToolAssembly(IApplicationSettings applicationSettings, long toolAssemblyId);
        /// <summary>
        /// ncPropGroupInstIdOpt and ncPropGroupIdOpt default to 0.
        /// </summary>
        IUserNcMachineData GetUserNcMachineData(IApplicationSettings applicationSettings, long userNcMachineId, long ncPropGroupInstIdOpt = 0, int ncPropGroupIdOpt = 0);
        /// <summary>
        /// Tool assembly ids are passed in order together with the job, machine, group instance and
        /// a decimal machine efficiency. The unlink call takes only the ordered ids.
        /// </summary>
        IGenericResponse LinkToolAssembliesToNcMachParameters(IApplicationSettings applicationSettings, IList<long> toolAssemblyIdsInOrder, long jobId, long userNcMachineId, long ncPropGroupInstId, decimal machineEfficiency);
        IGenericResponse LinkUserNcMachineToJobForCurrentUser(IApplicationSettings applicationSettings, long userNcMachineId, long jobId);
        IList<long> ListJobIdsLinkToUserNcMachineId(IApplicationSettings applicationSettings, long userNcMachineId);
        IList<IUserNcMachineData> ListUserNcMachineDataForCurrentUser(IApplicationSettings applicationSettings, long ncPropGroupInstIdOpt = 0, int ncPropGroupIdOpt = 0);
        IList<IUserNcMachine> ListUserNcMachinesForCurrentUser(IApplicationSettings applicationSettings);
        /// <summary>
        /// The return type is IList, but the callback is typed OnResult of List.
        /// </summary>
        IList<ISendUserNcMachineResult> SendUserNcMachine(IApplicationSettings applicationSettings, long userNcMachineIdToSend, IList<string> emailAddressesList, string userMessage, OnResult<List<ISendUserNcMachineResult>> onResult = null);
        IGenericResponse UnLinkToolAssembliesFromNcMachParameters(IApplicationSettings applicationSettings, IList<long> toolAssemblyIdsInOrder);
        /// <summary>
        /// Unlinking needs only the job id.
        /// </summary>
        IGenericResponse UnLinkUserNcMachineFromJobForCurrentUser(IApplicationSettings applicationSettings, long jobId);
        IGenericResponse UpdateUserNcMachineImageId(IApplicationSettings applicationSettings, long userNcMachineId, int imageId);
        IGenericResponse UpdateUserNcMachinePropertyGroupInstance(NcMachineDataUpdateContext ncMachineDataUpdateContext, OnResult<IGenericResponse> cb = null);
        /// <summary>
        /// UploadMachineImage returns an int, but its callback is typed OnResult of bool, so the
        /// int is available only from the return value.
        /// </summary>
        int UploadMachineImage(string localAbsolutePathName, IApplicationSettings applicationSettings, OnResult<bool> cb = null);
    }
}
