/*
 * Manages NC machines, their spindles and turrets, links between machines, jobs and tool
 * assemblies, and sending machines to users. Nearly every method builds a new NcMachineClient from
 * the shared client's NcMachineServiceClient and the settings passed in, makes one call on it and
 * returns its result, so no state is kept between calls. UploadMachineImage instead calls the
 * service client directly. GetMachinePropertyGroups goes to the rule engine service client and
 * converts the properties of each group into properties with units.
 */
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

using MiviNor.Client.Services.Proxy;
using MiviNor.Client.Services.Remote;
using MiviNor.Client.ServicesInterface.Remote;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContracts;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.DataContractsInterface.NcMachine;
using MiviNor.Enumerations.Enum;
using MiviNor.Interface;
using MiviNor.Interface.NcMachine;
using MiviNor.Data;
using Constants = MiviNor.Enumerations.Constants;
using DataContractsInterface = MiviNor.DataContractsInterface;

namespace MiviNor.Client.Services.RemoteWrapper
{
    public class NcMachineServiceClientWrapper : NcMachineServiceClient, INcMachineServiceClientWrapper
    {
        /// <summary>
        /// Only passes the client to the base class; the inherited _miviNorClient is what every
        /// method here uses to reach the service clients.
        /// </summary>
        public NcMachineServiceClientWrapper(IMiviNorClient miviNorClient)
                : base(miviNorClient)
        {
            
        }

        #region Manage NcMachines

        public IList<INcMachine> GetNcMachinesForCurrentUser(IApplicationSettings applicationSettings)
        {
            // A new NcMachineClient is created for each call, so each operation runs with the
            // settings given in that call.
            NcMachineClient machineClient = new NcMachineClient(_miviNorClient.NcMachineServiceClient, applicationSettings);

            return machineClient.GetNcMachinesForCurrentUser();
        }

        public INcMachine AddNcMachineForCurrentUser(IApplicationSettings applicationSettings)
        {
            NcMachineClient machineClient = new NcMachineClient(_miviNorClient.NcMachineServiceClient, applicationSettings);

            return machineClient.AddNcMachineForCurrentUser();
        }

        public void UpdateNcMachine(IApplicationSettings applicationSettings, INcMachine machine)
        {
            NcMachineClient machineClient = new NcMachineClient(_miviNorClient.NcMachineServiceClient, applicationSettings);
            // The machine is passed through; nothing comes back from the update.
            machineClient.UpdateNcMachine(machine);
        }

        public ICollaborationServiceResult DeleteNcMachine(IApplicationSettings applicationSettings, INcMachine machine)
        {
            NcMachineClient machineClient = new NcMachineClient(_miviNorClient.NcMachineServiceClient, applicationSettings);

            // Returns the result object from the client's delete call to the caller.
            return machineClient.DeleteNcMachine(machine);
        }

        public INcSpindle AddNcSpindle(IApplicationSettings applicationSettings, INcMachine machine)
        {
            NcMachineClient machineClient = new NcMachineClient(_miviNorClient.NcMachineServiceClient, applicationSettings);

            // The new spindle is created for the given machine and returned as the client built
            // it.
            return machineClient.AddNcSpindle(machine);
        }

        public void UpdateNcSpindle(IApplicationSettings applicationSettings,INcSpindle spindle)
        {
            NcMachineClient machineClient = new NcMachineClient(_miviNorClient.NcMachineServiceClient, applicationSettings);
            machineClient.UpdateNcSpindle(spindle);
        }

        public void DeleteNcSpindle(IApplicationSettings applicationSettings, INcSpindle spindle)
        {
            NcMachineClient machineClient = new NcMachineClient(_miviNorClient.NcMachineServiceClient, applicationSettings);

            machineClient.DeleteNcSpindle(spindle);
        }

        public INcTurret AddNcTurret(IApplicationSettings applicationSettings, INcMachine machine)
        {
            NcMachineClient machineClient = new NcMachineClient(_miviNorClient.NcMachineServiceClient, applicationSettings);

            // The new turret is attached to the given machine and returned as the client built it.
            return machineClient.AddNcTurret(machine);
        }
        public void UpdateNcTurret(IApplicationSettings applicationSettings, INcTurret turret)
        {
            NcMachineClient machineClient = new NcMachineClient(_miviNorClient.NcMachineServiceClient, applicationSettings);
            machineClient.UpdateNcTurret(turret);
        }

        public void DeleteNcTurret(IApplicationSettings applicationSettings, INcTurret turret)
        {
            NcMachineClient machineClient = new NcMachineClient(_miviNorClient.NcMachineServiceClient, applicationSettings);
            machineClient.DeleteNcTurret(turret);
        }

        public INcMachine CloneNcMachine(IApplicationSettings applicationSettings, INcMachine machine)
        {
            NcMachineClient machineClient = new NcMachineClient(_miviNorClient.NcMachineServiceClient, applicationSettings);

            // Returns the copy made by the client; the machine passed in is handed over as the
            // source.
            return machineClient.CloneNcMachine(machine);
        }

        #endregion Manage NcMachines

        #region Manage association of NcMachines and Job

        public void AssociateNcMachineToJob(IApplicationSettings applicationSettings, INcMachine machine, IJob job)
        {
            NcMachineClient machineClient = new NcMachineClient(_miviNorClient.NcMachineServiceClient, applicationSettings);

            // Both the machine and the job go to the client, which records their association.
            machineClient.AssociateNcMachineToJob(machine, job);
        }

        public void DisassociateNcMachineToJob(IApplicationSettings applicationSettings, IJob job)
        {
            NcMachineClient machineClient = new NcMachineClient(_miviNorClient.NcMachineServiceClient, applicationSettings);

            // Only the job is passed, and the client's method is named
            // DisassociateNcMachineFromJob rather than ...ToJob.
            machineClient.DisassociateNcMachineFromJob(job);
        }

        public void LinkMachineInformationToAssemblies(IApplicationSettings applicationSettings, IList<long> assemblyIds,
            long jobId, long machineId, long machineComponentId, int featureId, decimal efficiency)
        {
            NcMachineClient machineClient = new NcMachineClient(_miviNorClient.NcMachineServiceClient, applicationSettings);

            // Forwards the assembly ids, job, machine, machine component and efficiency to
            // LinkToolAssembliesToNcMachine.
            machineClient.LinkToolAssembliesToNcMachine(assemblyIds, jobId, machineId, machineComponentId, efficiency);
        }

        public void UnlinkAssembliesFromMachine(IApplicationSettings applicationSettings, IList<long> assemblyIds)
        {
            NcMachineClient machineClient = new NcMachineClient(_miviNorClient.NcMachineServiceClient, applicationSettings);

            // Removes the machine links of all the given assemblies in one call.
            machineClient.UnlinkToolAssembliesFromNcMachine(assemblyIds);
        }
        #endregion Manage association of NcMachines and Job



        public IFeedAndSpeedCalculationUserNcMachineInfo GetSavedMachineInfoForToolAssembly(IApplicationSettings applicationSettings, long toolAssemblyId)
        {
            NcMachineClient machineClient = new NcMachineClient(_miviNorClient.NcMachineServiceClient, applicationSettings);

            // Returns the machine information saved for the one tool assembly id.
            return machineClient.GetSavedMachineInfoForToolAssembly(toolAssemblyId);
        }

        public long GetNcMachineAssociatedWithJob(IApplicationSettings applicationSettings, IJob job)
        {
            NcMachineClient machineClient = new NcMachineClient(_miviNorClient.NcMachineServiceClient, applicationSettings);

            // The associated machine comes back as a long id, not a machine object.
            return machineClient.GetNcMachineAssociatedWithJob(job);
        }

        public IList<long> GetJobIdsAssociatedWithMachine(IApplicationSettings applicationSettings, INcMachine machine)
        {
            NcMachineClient machineClient = new NcMachineClient(_miviNorClient.NcMachineServiceClient, applicationSettings);

            // Returns the ids of every job the client reports as linked to the machine.
            return machineClient.GetJobIdsAssociatedWithMachine(machine);
        }

        /// <summary>
        /// Calls the service client directly with the local file path, the settings and a null
        /// third argument, and returns its int result.
        /// </summary>
        public int UploadMachineImage(IApplicationSettings applicationSettings, string localAbsolutePathName)
            => _miviNorClient.NcMachineServiceClient.UploadMachineImage(localAbsolutePathName, applicationSettings,null);

        /// <summary>
        /// Get Nc Machine Property Groups.
        /// 
        /// Each group has a list of properties associated to it.
        /// </summary>
        /// <param name="applicationSettings"></param>
        /// <returns></returns>
        public IList<DataContractsInterface.MachiningFeature.IMachiningFeaturePropertyGroup> GetMachinePropertyGroups(IApplicationSettings applicationSettings)
        {
            // The groups come from the rule engine service client, not from NcMachineClient.
            var groups = _miviNorClient.
                RuleEngineServiceClient.ListNcMachinePropertyGroups(applicationSettings);

            foreach (var group in groups)
            {
                // Only groups that carry a property list are converted; other groups are returned
                // unchanged.
                if (group is DataContractsInterface.MachiningFeature.IMachiningFeaturePropertyGroupOfProperties)
                {
                    (group as DataContractsInterface.MachiningFeature.IMachiningFeaturePropertyGroupOfProperties).FeatureProperties =
                        (group as DataContractsInterface.MachiningFeature.IMachiningFeaturePropertyGroupOfProperties).FeatureProperties.
                        Select(p => p.ToExtendedProperty().ToPropertyWithUnit(
                            _miviNorClient.GetPropById((Constants.PropId)p.PropertyId))).ToList();
                }
            }

            // The same list is returned, with the property groups changed in place by the loop
            // above.
            return groups;
        }

        #region Send Settings

        /// <summary>
        /// Send NcMachine info to specified users by email
        /// </summary>
        /// <param name="applicationSettings"></param>
        /// <param name="machine"></param>
        /// <param name="emailAddressesList"></param>
        /// <param name="notes"></param>
        /// <returns></returns>
        public IList<ISendUserNcMachineResult> SendNcMachineToUsers(IApplicationSettings applicationSettings, INcMachine machine,
            IList<string> emailAddressesList, string notes)
        {
            NcMachineClient machineClient = new NcMachineClient(_miviNorClient.NcMachineServiceClient, applicationSettings);

            // Sends the machine, the address list and the notes to the client, which returns one
            // result per recipient.
            return machineClient.SendNcMachineToUsers(machine, emailAddressesList, notes);
        }

        #endregion Send Settings
    }
}
