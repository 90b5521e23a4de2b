/*
 * Adds a turret's tool capacity and preferred coupling to the spindle values. It uses the turret's
 * PropIds and the same rule as the base class: a value being edited first, then the stored turret,
 * then a default.
 */
using MiviNor.Enumerations.Constants;
using MiviNor.Interface.NcMachine;

namespace MiviNor.Client.Infrastructure.View_Models.Machine
{
    /// <summary>
    /// A turret tool spindle; Turret is null for one not saved yet.
    /// </summary>
    public class MachineTurretViewModel : MachineComponentViewModel
    {
        public MachineTurretViewModel(INcTurret turret)
            : base(turret, PropId.NcTurretName, PropId.NcTurretMaxPower, PropId.NcTurretMaxTorque, PropId.NcTurretMaxSpeed)
        {
            Turret = turret;
        }

        public INcTurret Turret { get; }

        /// <summary>
        /// An edited 12.0 gives 12. With no edited value and no turret, the result is 0.
        /// </summary>
        public int NumberOfTools => (int)(GetNumber(PropId.NcTurretMaxToolCapacity) ?? Turret?.MaxToolCapacity ?? 0);

        /// <summary>
        /// A found string property wins even if its value is null; otherwise the stored connections
        /// are used, or null when there is no turret.
        /// </summary>
        public string PreferredCoupling => FindProperty(PropId.NcTurretConnections) is ViewModels.Machining.MachiningFeatureStringPropertyViewModel coupling
            ? coupling.Value
            : Turret?.Connections;
    }
}
