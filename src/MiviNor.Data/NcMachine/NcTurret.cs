/*
 * Extends a spindle into a turret with a tool capacity and a connections string, and stores every
 * value under turret-specific PropId keys. Because the base constructor sets name, speed, power
 * and torque through these overrides, a turret keeps all of its data under turret keys. Its own
 * two fields are set after the base constructor finishes.
 */
using MiviNor.Enumerations.Constants;
using MiviNor.Interface.NcMachine;

namespace MiviNor.Data.NcMachine
{
    public class NcTurret : NcSpindle, INcTurret
    {

        public const int DefaultMaxToolCapacity = 1;

        public const string DefaultConnections = "";

        /// <summary>
        /// Overriding both accessors sends every read and write to NcTurretName, so code that uses
        /// the NcSpindleName key directly finds no value for a turret.
        /// </summary>
        public override string Name
        {
            get

            {
                return GetProperty<string>(PropId.NcTurretName);
            }
            set
            {
                SetProperty(PropId.NcTurretName, value);
            }
        }

        /// <summary>
        /// Like the spindle, the value is stored as a decimal and truncated to int on reading.
        /// </summary>
        public override int MaxSpeed
        {
            get

            {
                return (int)GetProperty<decimal>(PropId.NcTurretMaxSpeed);
            }
            set

            {
                SetProperty(PropId.NcTurretMaxSpeed, (decimal)value);
            }
        }

        public override decimal MaxPower
        {
            get

            {
                return GetProperty<decimal>(PropId.NcTurretMaxPower);
            }
            set

            {
                SetProperty(PropId.NcTurretMaxPower, value);
            }
        }

        public override decimal MaxTorque
        {
            get

            {
                return GetProperty<decimal>(PropId.NcTurretMaxTorque);
            }
            set

            {
                SetProperty(PropId.NcTurretMaxTorque, value);
            }
        }

        /// <summary>
        /// The capacity is stored as a decimal and cast back to int, so a fractional stored value
        /// is truncated. The constructor's default is 1.
        /// </summary>
        public int MaxToolCapacity
        {
            get

            {
                return (int)GetProperty<decimal>(PropId.NcTurretMaxToolCapacity);
            }
            set

            {
                SetProperty(PropId.NcTurretMaxToolCapacity, (decimal)value);
            }
        }

        public string Connections
        {
            get

            {
                return GetProperty<string>(PropId.NcTurretConnections);
            }
            set

            {
                SetProperty(PropId.NcTurretConnections, value);
            }
        }

        /// <summary>
        /// The base constructor runs first and writes the four shared values through the overrides
        /// above, and then the turret-only values are stored.
        /// </summary>
        public NcTurret(INcMachine machine, long id, string name = DefaultName, int maxSpeed = DefaultMaxSpeed, decimal maxPower = DefaultMaxPower,
                        decimal maxTorque = DefaultMaxTorque, int maxToolCapacity = DefaultMaxToolCapacity, string connections = DefaultConnections)
            : base(machine, id, name, maxSpeed, maxPower, maxTorque)
        {
            this.MaxToolCapacity = maxToolCapacity;
            this.Connections = connections;
        }
    }
}
