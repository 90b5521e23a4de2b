using System.Collections.Generic;
using System.Linq;
using MiviNor.Client.ServicesInterface.RemoteWrapper;
using MiviNor.Client.ServicesInterface.Settings;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.FeedAndSpeed;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.DataContractsInterface.NcMachine;
using MiviNor.Interface;
using MiviNor.Interface.NcMachine;
using MiviNor.Interface.Provider;


namespace MiviNor.API.Provider
{
    /// <summary>
    /// Provides User Ids/Machines Info to the Machine View Model.
    /// These ids/info are used to save machines to or retrieve machines from cloud.
    /// </summary>
    public class MachinesDataProvider : IMachinesDataProvider
    {
        /// <summary>
        /// Every call in this class is forwarded to this client together with the current settings;
        /// the provider keeps no state of its own.
        /// </summary>
        private readonly INcMachineServiceClientWrapper _machineClient;
        /// <summary>
        /// Passed on each call rather than read once, so a change of user or settings takes effect
        /// on the next request.
        /// </summary>
        private readonly IApplicationSettings _applicationSettings;

        /// <summary>
        /// Initialize an instance of the class
        /// </summary>
        /// <param name="machineClient">Instance of INcMachineServiceClientWrapper containing functionality to
        /// make calls to Machine Service</param>
        /// <param name="applicationSettings">Instance of IApplicationSettings containing current user settings</param>
        public MachinesDataProvider(INcMachineServiceClientWrapper machineClient, IApplicationSettings applicationSettings)
        {
            _machineClient = machineClient;
            _applicationSettings = applicationSettings;
        }

        /// <summary>
        /// Get the list of NC Machines for the current User
        /// </summary>
        /// <returns>List of NC Machines</returns>
        public IEnumerable<INcMachine> GetMachinesForCurrentUser()
        {
            // Same service call as GetNcMachinesForCurrentUser; only the declared return type
            // differs, so both reflect the same server list.
            return _machineClient.GetNcMachinesForCurrentUser(_applicationSettings);
        }

        /// <summary>
        /// Upload a machine image to the MachinesDataProvider
        /// </summary>
        /// <param name="fileName">the file to be uploaded</param>
        /// <returns>the Object Id for the file uploaded</returns>
        public int UploadImageFile(string fileName)
        {
            // The returned id is what callers store to refer to the uploaded image later.
            return _machineClient.UploadMachineImage(_applicationSettings, fileName);
        }

        /// <summary>
        /// Add NC machine for current user
        /// </summary>
        /// <returns>New NC Machine info</returns>
        public INcMachine AddNcMachineForCurrentUser()
        {
            // The machine is created by the service and returned; callers should use the returned
            // object rather than build one locally.
            return _machineClient.AddNcMachineForCurrentUser(_applicationSettings);
        }

        /// <summary>
        /// Get collection of all machines and their spindles and turrets for the current User.
        /// </summary>
        /// <returns>A collection of all machines and their spindles and turrets for the current User</returns>
        public IList<INcMachine> GetNcMachinesForCurrentUser()
        {
            return _machineClient.GetNcMachinesForCurrentUser(_applicationSettings);
        }

        /// <summary>
        /// Update an existing NC machine
        /// </summary>
        /// <param name="machine"></param>
        public void UpdateNcMachine(INcMachine machine)
        {
            // Sends the whole machine object; the service decides which fields change.
            _machineClient.UpdateNcMachine(_applicationSettings, machine);
        }


        /// <summary>
        ///     Delete an existing NC machine.
        /// Note: This will also delete and detach all cloned machines from this machine, and set machine key
        /// on job to zero for all jobs that this machine is associated to.
        /// </summary>
        /// <param name="machine"></param>
        /// <returns>ICollaborationServiceResult containing whether deletion was done by Locked user per each job.</returns>
        public ICollaborationServiceResult DeleteNcMachine(INcMachine machine)
        {
            // Per the summary, deleting also affects cloned machines and job associations, so the
            // result must be checked per job for lock outcomes.
            return _machineClient.DeleteNcMachine(_applicationSettings, machine);
        }

        /// <summary>
        /// Add new spindle to an NC machine.
        /// </summary>
        /// <param name="machine">Machine to add.</param>
        /// <returns>New spindle.</returns>
        public INcSpindle AddNcSpindle(INcMachine machine)
        {
            // The spindle is created by the service for the given machine and returned; the
            // machine passed in is not updated here.
            return _machineClient.AddNcSpindle(_applicationSettings, machine);
        }


        /// <summary>
        /// Update an existing spindle.
        /// </summary>
        /// <param name="spindle"></param>
        public void UpdateNcSpindle(INcSpindle spindle)
        {
            _machineClient.UpdateNcSpindle(_applicationSettings, spindle);
        }

        /// <summary>
        /// Delete an existing spindle.
        /// </summary>
        /// <param name="spindle"></param>
        public void DeleteNcSpindle(INcSpindle spindle)
        {
            _machineClient.DeleteNcSpindle(_applicationSettings, spindle);
        }

        /// <summary>
        /// Add new turret to an NC machine.
        /// </summary>
        /// <param name="machine">Machine to add.</param>
        /// <returns>New turret.</returns>
        public INcTurret AddNcTurret(INcMachine machine)
        {
            // As with spindles, the new turret comes back from the service and must be attached by
            // the caller if needed.
            return _machineClient.AddNcTurret(_applicationSettings, machine);
        }

        /// <summary>
        /// Update an existing turret.
        /// </summary>
        /// <param name="turret"></param>
        public void UpdateNcTurret(INcTurret turret)
        {
            _machineClient.UpdateNcTurret(_applicationSettings, turret);
        }

        /// <summary>
        /// Delete an existing turret.
        /// </summary>
        /// <param name="turret"></param>
        public void DeleteNcTurret(INcTurret turret)
        {
            _machineClient.DeleteNcTurret(_applicationSettings, turret);
        }

        /// <summary>
        /// Clone machine.
        /// </summary>
        /// <param name="machine">Machine to clone.</param>
        /// <returns>New machine.</returns>
        public INcMachine CloneNcMachine(INcMachine machine)
        {
            // The clone is a new service-side machine; its id differs from the source.
            return _machineClient.CloneNcMachine(_applicationSettings, machine);
        }

        /// <summary>
        /// Associate a machine to a job.
        /// </summary>
        /// <param name="machine">the machine to associate</param>
        /// <param name="job">the job</param>
        public void AssociateNcMachineToJob(INcMachine machine, IJob job)
        {
            _machineClient.AssociateNcMachineToJob(_applicationSettings, machine, job);
        }

        /// <summary>
        /// Get the id of the user nc machine associated with a job.
        /// </summary>
        /// <param name="job">the job to find machine for</param>
        /// <returns>id of the associated machine; &lt;=0 if there is no machine associated with the job</returns>
        public long GetNcMachineAssociatedWithJob(IJob job)
        {
            // Per the summary, a value of zero or below means no machine is associated, so callers
            // must test for that rather than null.
            return _machineClient.GetNcMachineAssociatedWithJob(_applicationSettings, job);
        }

        /// <summary>
        /// Get the jobIds associated with the machine.
        /// </summary>
        /// <param name="machine">the machine for which jobIds are needed.</param>
        /// <returns>list of jobIds associated with the given machine.</returns>
        public IList<long> GetJobIdsAssociatedWithMachine(INcMachine machine)
        {
            return _machineClient.GetJobIdsAssociatedWithMachine(_applicationSettings, machine);
        }

        /// <summary>
        /// Sends the machine to users.
        /// </summary>
        /// <param name="machine">The machine.</param>
        /// <param name="emailAddressesList">The email addresses list.</param>
        /// <param name="notes">The notes.</param>
        /// <returns></returns>
        public IList<ISendUserNcMachineResult> SendNcMachineToUsers(INcMachine machine, IList<string> emailAddressesList, string notes)
        {
            // One result per send, so callers can report which addresses failed.
            return _machineClient.SendNcMachineToUsers(_applicationSettings, machine, emailAddressesList, notes);
        }

        /// <summary>
        /// Disassociate a machine from a job.
        /// </summary>        
        /// <param name="job">the job</param>
        public void DisassociateNcMachineFromJob(IJob job)
        {
            // Only the job is needed because a job has at most one associated machine in this API.
            _machineClient.DisassociateNcMachineToJob(_applicationSettings, job);
        }

        /// <summary>
        /// Gets the saved information of machine by toolAssemblyId.
        /// </summary>
        /// <param name="toolAssemblyId">The toolAssemblyId.</param>
        /// <returns></returns>
        public IFeedAndSpeedCalculationUserNcMachineInfo GetSavedMachineInfoForToolAssembly(long toolAssemblyId)
        {
            return _machineClient.GetSavedMachineInfoForToolAssembly(_applicationSettings, toolAssemblyId);
        }

        /// <summary>
        /// Gets the nc machine property groups.
        /// </summary>
        /// <returns></returns>
        public IList<IMachiningFeaturePropertyGroupOfProperties> GetNcMachinePropertyGroups()
        {
            // The service returns a wider type; only groups that carry properties are kept.
            var propertyGroups = _machineClient.GetMachinePropertyGroups(_applicationSettings);
            // OfType silently drops any element that is not a property group, including nulls, so
            // the result can be shorter than the service list.
            return propertyGroups.OfType<IMachiningFeaturePropertyGroupOfProperties>().ToList();
        }
    }
}
