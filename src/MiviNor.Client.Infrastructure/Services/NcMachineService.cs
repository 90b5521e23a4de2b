/*
 * Keeps the current user's NC machines, spindles and turrets in step between the machines data
 * provider and the session's user object. Each mutating call goes to the provider first and then
 * applies the same change to Session.Info.User, so the in-memory user model mirrors what the
 * provider was given. SendMachineTo touches only the provider. Machine property groups are fetched
 * once and kept in a static field shared by all instances.
 */
using System.Collections.Generic;
using MiviNor.Client.Infrastructure.Managers;
using MiviNor.Common.Core;
using MiviNor.DataContractsInterface;
using MiviNor.DataContractsInterface.MachiningFeature;
using MiviNor.DataContractsInterface.NcMachine;
using MiviNor.Interface;
using MiviNor.Interface.NcMachine;
using MiviNor.Interface.Provider;
using System.Linq;

namespace MiviNor.Client.Infrastructure.Services
{
    public class NcMachineService : INcMachineService
    {
        public event System.EventHandler<NcMachineEventArgs> OnMachineUpdated = delegate { };
        public event System.EventHandler<NcTurretEventArgs> OnTurretUpdated = delegate { };
        public event System.EventHandler<NcSpindleEventArgs> OnSpindleUpdated = delegate { };

        /// <summary>
        ///     NcMachineService
        /// </summary>
        /// <param name="dataProvider"></param>
        public NcMachineService(IMachinesDataProvider dataProvider)
        {
            _machinesDataProvider = dataProvider;
        }

        /// <summary>
        /// Resolved from the application-wide object provider on every read instead of being held,
        /// so a session replaced after construction is picked up.
        /// </summary>
        private ISession Session
        {
            get { return ApplicationObjectsProvider.Instance.Get<ISession>(); }
        }

        /// <summary>
        /// Only this method handles a missing session, returning an empty list; the other members
        /// dereference Session directly and so need one to exist.
        /// </summary>
        public IEnumerable<INcMachine> GetMachinesForCurrentUser()
        {
            return Session == null ? new List<INcMachine>() : Session.Info.User.GetMachines();
        }

        /// <summary>
        /// When the provider returns null, nothing is added to the session and null goes back to
        /// the caller.
        /// </summary>
        public INcMachine AddNcMachine()
        {
            INcMachine machine = _machinesDataProvider.AddNcMachineForCurrentUser();

            if (machine != null)
            {
                Session.Info.User.AddNcMachine(machine);
            }

            return machine;
        }

        public void UpdateNcMachine(INcMachine machine)
        {
            _machinesDataProvider.UpdateNcMachine(machine);
            Session.Info.User.UpdateNcMachine(machine);
        }

        /// <summary>
        /// The whole machine list is refreshed from the session after the provider call, whatever
        /// result the provider returned, instead of removing just this machine.
        /// </summary>
        public ICollaborationServiceResult DeleteMachine(INcMachine machine)
        {
            var serviceResult = _machinesDataProvider.DeleteNcMachine(machine);
            Session.Info.User.RefreshNcMachines();

            return serviceResult;
        }

        /// <summary>
        /// Returns true only when the provider produced a clone, which is then added to the user's
        /// machines.
        /// </summary>
        public bool CopyMachine(INcMachine machine)
        {
            INcMachine clonedMachine = _machinesDataProvider.CloneNcMachine(machine);

            if (clonedMachine != null)
            {
                Session.Info.User.AddNcMachine(clonedMachine);
                return true;
            }
            return false;
        }

        public IList<ISendUserNcMachineResult> SendMachineTo(INcMachine machine, IList<string> destinationEmails,
            string notes)
        {
            return _machinesDataProvider.SendNcMachineToUsers(machine, destinationEmails, notes);
        }

        /// <summary>
        /// Adding takes two provider calls: AddNcSpindle creates a record only to obtain its Id,
        /// which is copied onto the caller's spindle before UpdateNcSpindle stores the full data;
        /// reversing the order would send the update without the new Id.
        /// </summary>
        public bool AddSpindleToMachine(INcMachine machine, INcSpindle spindle)
        {

            // Request from the Data Provider the ID 
            INcSpindle result = _machinesDataProvider.AddNcSpindle(machine);

            if (result != null)
            {
                spindle.Id = result.Id;
                _machinesDataProvider.UpdateNcSpindle(spindle);
                Session.Info.User.AddNcSpindle(machine, spindle);
                return true;
            }
            // As in AddTurretToMachine, false means the provider supplied no ID.
            return false;
        }

        /// <summary>
        /// Always returns true; the provider call's outcome is not inspected.
        /// </summary>
        public bool DeleteSpindleFromMachine(INcMachine machine, INcSpindle spindle)
        {
            _machinesDataProvider.DeleteNcSpindle(spindle);
            Session.Info.User.DeleteNcSpindle(machine, spindle);
            return true;
        }

        public bool UpdateSpindle(INcMachine machine, INcSpindle spindle)
        {
            _machinesDataProvider.UpdateNcSpindle(spindle);
            Session.Info.User.UpdateNcSpindle(machine, spindle);
            return true;
        }

        /// <summary>
        /// Uses the same create-then-update order as AddSpindleToMachine, taking only the Id from
        /// the provider's turret.
        /// </summary>
        public bool AddTurretToMachine(INcMachine machine, INcTurret turret)
        {

            // Request from the Data Provider the ID 
            INcTurret nctTurret = _machinesDataProvider.AddNcTurret(machine);

            if (nctTurret != null)
            {
                turret.Id = nctTurret.Id;
                _machinesDataProvider.UpdateNcTurret(turret);
                Session.Info.User.AddNcTurret(machine, turret);
                return true;
            }
            return false;
        }

        public bool DeleteTurretFromMachine(INcMachine machine, INcTurret turret)
        {
            _machinesDataProvider.DeleteNcTurret(turret);
            Session.Info.User.DeleteNcTurret(machine, turret);
            return true;
        }

        public bool UpdateTurret(INcMachine machine, INcTurret turret)
        {
            _machinesDataProvider.UpdateNcTurret(turret);

            Session.Info.User.UpdateNcTurret(machine, turret);
            return true;
        }

        public void RefreshNcMachines()
        {
            Session.Info.User.RefreshNcMachines();
        }

        /// <summary>
        /// The first call fetches and materializes the groups; because the field is static, later
        /// calls on any instance return that same list without asking the provider again, and
        /// nothing here clears it.
        /// </summary>
        public IList<IMachiningFeaturePropertyGroupOfProperties> GetNcMachinePropertyGroups()
        {
            return _machiningGroups ?? (_machiningGroups = _machinesDataProvider.GetNcMachinePropertyGroups().DenullOpt().ToList());
        }

        private void NotifyMachineUpdated(INcMachine machine)
        {
            if (OnMachineUpdated != null)
            {
                OnMachineUpdated(this, new NcMachineEventArgs(machine));
            }
        }

        private void NotifyTurretUpdated(INcTurret turret)
        {
            if (OnTurretUpdated != null)
            {
                OnTurretUpdated(this, new NcTurretEventArgs(turret));
            }
        }

        private void NotifySpindleUpdated(INcSpindle spindle)
        {
            if (OnSpindleUpdated != null)
            {
                OnSpindleUpdated(this, new NcSpindleEventArgs(spindle));
            }
        }

        private readonly IMachinesDataProvider _machinesDataProvider;
        private static IList<IMachiningFeaturePropertyGroupOfProperties> _machiningGroups;
    }
}
