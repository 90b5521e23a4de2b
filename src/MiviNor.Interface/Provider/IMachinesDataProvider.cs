namespace MiviNor.Interface.Provider
{
	using System.Collections.Generic;
	using DataContractsInterface;
	using DataContractsInterface.FeedAndSpeed;
	using DataContractsInterface.MachiningFeature;
	using DataContractsInterface.NcMachine;
	using NcMachine;

	/// <summary>
	/// Provides NC machine data.
	/// </summary>
	public interface IMachinesDataProvider : IDataServiceProvider
	{
		/// <summary>
		/// Gets the machines of the current user.
		/// </summary>
		/// <returns>The machines.</returns>
		IEnumerable<INcMachine> GetMachinesForCurrentUser();

		/// <summary>
		/// Adds a turret to a machine.
		/// </summary>
		/// <param name="machine">The machine.</param>
		/// <returns>The new turret.</returns>
		INcTurret AddNcTurret(INcMachine machine);

		/// <summary>
		/// Adds a spindle to a machine.
		/// </summary>
		/// <param name="machine">The machine.</param>
		/// <returns>The new spindle.</returns>
		INcSpindle AddNcSpindle(INcMachine machine);

		/// <summary>
		/// Updates a machine.
		/// </summary>
		/// <param name="machine">The machine.</param>
		void UpdateNcMachine(INcMachine machine);

		/// <summary>
		/// Adds a machine for the current user.
		/// </summary>
		/// <returns>The new machine.</returns>
		INcMachine AddNcMachineForCurrentUser();

		/// <summary>
		/// Deletes a machine.
		/// </summary>
		/// <param name="machine">The machine.</param>
		/// <returns>The operation result.</returns>
		ICollaborationServiceResult DeleteNcMachine(INcMachine machine);

		/// <summary>
		/// Updates a turret.
		/// </summary>
		/// <param name="turret">The turret.</param>
		void UpdateNcTurret(INcTurret turret);

		/// <summary>
		/// Updates a spindle.
		/// </summary>
		/// <param name="spindle">The spindle.</param>
		void UpdateNcSpindle(INcSpindle spindle);

		/// <summary>
		/// Deletes a turret.
		/// </summary>
		/// <param name="turret">The turret.</param>
		void DeleteNcTurret(INcTurret turret);

		/// <summary>
		/// Deletes a spindle.
		/// </summary>
		/// <param name="spindle">The spindle.</param>
		void DeleteNcSpindle(INcSpindle spindle);

		/// <summary>
		/// Uploads an image file.
		/// </summary>
		/// <param name="fileName">The file name.</param>
		/// <returns>The id of the uploaded image.</returns>
		int UploadImageFile(string fileName);

		/// <summary>
		/// Clones a machine.
		/// </summary>
		/// <param name="sourceMachine">The source machine.</param>
		/// <returns>The cloned machine.</returns>
		INcMachine CloneNcMachine(INcMachine sourceMachine);

		/// <summary>
		/// Gets the machine property groups.
		/// </summary>
		/// <returns>The property groups.</returns>
		IList<IMachiningFeaturePropertyGroupOfProperties> GetNcMachinePropertyGroups();

		/// <summary>
		/// Associates a machine to a job.
		/// </summary>
		/// <param name="machine">The machine.</param>
		/// <param name="job">The job.</param>
		void AssociateNcMachineToJob(INcMachine machine, IJob job);

		/// <summary>
		/// Gets the machine associated with a job.
		/// </summary>
		/// <param name="job">The job.</param>
		/// <returns>The machine id.</returns>
		long GetNcMachineAssociatedWithJob(IJob job);

		/// <summary>
		/// Gets the ids of the jobs associated with a machine.
		/// </summary>
		/// <param name="machine">The machine.</param>
		/// <returns>The job ids.</returns>
		IList<long> GetJobIdsAssociatedWithMachine(INcMachine machine);

		/// <summary>
		/// Sends a machine to users.
		/// </summary>
		/// <param name="machine">The machine.</param>
		/// <param name="emailAddressesList">The email addresses.</param>
		/// <param name="notes">The notes.</param>
		/// <returns>The send results.</returns>
		IList<ISendUserNcMachineResult> SendNcMachineToUsers(INcMachine machine, IList<string> emailAddressesList, string notes);

		/// <summary>
		/// Disassociates the machine from a job.
		/// </summary>
		/// <param name="job">The job.</param>
		void DisassociateNcMachineFromJob(IJob job);

		/// <summary>
		/// Gets the saved machine info for a tool assembly.
		/// </summary>
		/// <param name="toolAssemblyId">The tool assembly id.</param>
		/// <returns>The saved machine info.</returns>
		IFeedAndSpeedCalculationUserNcMachineInfo GetSavedMachineInfoForToolAssembly(long toolAssemblyId);
	}
}
