/*
 * Declares a client contract that extends INcMachineServiceClient with NC machine management for
 * the current user. It covers adding, cloning, updating and deleting machines, spindles and
 * turrets; tying a machine to jobs; linking tool assemblies to machine details; sending a machine
 * to other users; and uploading a machine image. Every member takes IApplicationSettings as its
 * first argument.
 */
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.DataContractsInterface.NcMachine;
using MiviNor.Interface;
using MiviNor.Interface.NcMachine;
using System.Collections.Generic;

namespace MiviNor.Client.ServicesInterface.RemoteWrapper
{
    public interface INcMachineServiceClientWrapper : INcMachineServiceClient
    {
        INcMachine AddNcMachineForCurrentUser(IApplicationSettings applicationSettings);
        INcSpindle AddNcSpindle(IApplicationSettings applicationSettings, INcMachine machine);
        INcTurret AddNcTurret(IApplicationSettings applicationSettings, INcMachine machine);
        void AssociateNcMachineToJob(IApplicationSettings applicationSettings, INcMachine machine, IJob job);
        INcMachine CloneNcMachine(IApplicationSettings applicationSettings, INcMachine machine);
        /// <summary>
        /// This is the only delete here that returns a result; the spindle and turret deletes
        /// return nothing.
        /// </summary>
        ICollaborationServiceResult DeleteNcMachine(IApplicationSettings applicationSettings, INcMachine machine);
        void DeleteNcSpindle(IApplicationSettings applicationSettings, INcSpindle spindle);
        void DeleteNcTurret(IApplicationSettings applicationSettings, INcTurret turret);
        /// <summary>
        /// Unlike AssociateNcMachineToJob, this takes only the job, so the job alone names the link
        /// to remove.
        /// </summary>
        void DisassociateNcMachineToJob(IApplicationSettings applicationSettings, IJob job);
        IList<long> GetJobIdsAssociatedWithMachine(IApplicationSettings applicationSettings, INcMachine machine);
        IList<DataContractsInterface.MachiningFeature.IMachiningFeaturePropertyGroup> GetMachinePropertyGroups(IApplicationSettings applicationSettings);
        /// <summary>
        /// Returns a single machine id rather than an INcMachine. GetJobIdsAssociatedWithMachine
        /// goes the other way and returns a list of job ids.
        /// </summary>
        long GetNcMachineAssociatedWithJob(IApplicationSettings applicationSettings, IJob job);
        IList<INcMachine> GetNcMachinesForCurrentUser(IApplicationSettings applicationSettings);
        IFeedAndSpeedCalculationUserNcMachineInfo GetSavedMachineInfoForToolAssembly(IApplicationSettings applicationSettings, long toolAssemblyId);
        /// <summary>
        /// Links several assemblies in one call to a job, a machine, one of its components and a
        /// feature, with efficiency as a decimal. UnlinkAssembliesFromMachine needs only the
        /// assembly ids.
        /// </summary>
        void LinkMachineInformationToAssemblies(IApplicationSettings applicationSettings, IList<long> assemblyIds, long jobId, long machineId, long machineComponentId, int featureId, decimal efficiency);
        /// <summary>
        /// The outcome comes back as a list of ISendUserNcMachineResult rather than a single value,
        /// alongside a list of addresses and free-text notes.
        /// </summary>
        IList<ISendUserNcMachineResult> SendNcMachineToUsers(IApplicationSettings applicationSettings, INcMachine machine, IList<string> emailAddressesList, string notes);
        void UnlinkAssembliesFromMachine(IApplicationSettings applicationSettings, IList<long> assemblyIds);
        void UpdateNcMachine(IApplicationSettings applicationSettings, INcMachine machine);
        void UpdateNcSpindle(IApplicationSettings applicationSettings, INcSpindle spindle);
        void UpdateNcTurret(IApplicationSettings applicationSettings, INcTurret turret);
        /// <summary>
        /// The image is given as a path to a local file rather than a stream, and the call returns
        /// an int.
        /// </summary>
        int UploadMachineImage(IApplicationSettings applicationSettings, string localAbsolutePathName);
    }
}
