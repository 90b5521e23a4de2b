/*
 * Service contract for the current user's NC machines. It lists, adds, updates, deletes and copies
 * machines, sends a machine to other users with notes, and returns the machine property groups.
 * Spindles and turrets are added, updated and deleted through calls that take the owning machine
 * alongside the part, and each of these calls returns a bool. Three events report changes to a
 * machine, a turret or a spindle, and each event has its own event-args type.
 */
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.DataContractsInterface.NcMachine;
using MiviNor.Interface.NcMachine;

namespace MiviNor.Client.Infrastructure.Services
{
    public interface INcMachineService
    {
        event System.EventHandler<NcMachineEventArgs> OnMachineUpdated;
        event System.EventHandler<NcTurretEventArgs> OnTurretUpdated;
        event System.EventHandler<NcSpindleEventArgs> OnSpindleUpdated;
        IEnumerable<INcMachine> GetMachinesForCurrentUser();
        INcMachine AddNcMachine();
        void UpdateNcMachine(INcMachine machine);
        /// <summary>
        /// Deletion returns a collaboration result object. Copying and the spindle and turret calls
        /// return a plain bool instead.
        /// </summary>
        ICollaborationServiceResult DeleteMachine(INcMachine machine);
        bool CopyMachine(INcMachine machine);
        /// <summary>
        /// The caller passes the destination emails as a list, and the results come back as a list
        /// of send results.
        /// </summary>
        IList<ISendUserNcMachineResult> SendMachineTo(INcMachine machine, IList<string> destinationEmails, string notes);
        bool AddSpindleToMachine(INcMachine machine, INcSpindle spindle);
        bool DeleteSpindleFromMachine(INcMachine machine, INcSpindle spindle);
        bool UpdateSpindle(INcMachine machine, INcSpindle spindle);
        bool AddTurretToMachine(INcMachine machine, INcTurret turret);
        bool DeleteTurretFromMachine(INcMachine machine, INcTurret turret);
        bool UpdateTurret(INcMachine machine, INcTurret turret);
        void RefreshNcMachines();

        IList<IMachiningFeaturePropertyGroupOfProperties> GetNcMachinePropertyGroups();
    }
}
