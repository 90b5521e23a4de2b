/*
 * Holds one spindle's limits in a property container keyed by PropId, along with a reference to
 * its machine and an id. The properties are virtual so that a subclass can keep the same values
 * under different keys. The constructor writes through those virtual setters, so an override
 * decides where the initial values are stored.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Interface.NcMachine;

namespace MiviNor.Data.NcMachine
{
    public class NcSpindle : PropertyContainerObject, INcSpindle
    {
        public const string DefaultName = "Default";
        public const int DefaultMaxSpeed = 0;
        public const decimal DefaultMaxPower = 0;
        public const decimal DefaultMaxTorque = 0;

        /// <summary>
        /// The owning machine is fixed at construction. Building the spindle does not add it to
        /// machine.Spindles, so the caller has to call AddSpindle.
        /// </summary>
        public INcMachine Machine { get; private set; }
        public long Id { get; set; }

        public virtual string Name
        {
            get

            {
                return GetProperty<string>(PropId.NcSpindleName);
            }
            set
            {
                SetProperty(PropId.NcSpindleName, value);
            }
        }

        /// <summary>
        /// The speed is stored as a decimal and cast to int on reading, so a container value with a
        /// fraction is truncated.
        /// </summary>
        public virtual int MaxSpeed
        {
            get

            {
                return (int)GetProperty<decimal>(PropId.NcSpindleMaxSpeed);
            }
            set

            {
                SetProperty(PropId.NcSpindleMaxSpeed, (decimal)value);
            }
        }

        public virtual decimal MaxPower
        {
            get

            {
                return GetProperty<decimal>(PropId.NcSpindleMaxPower);
            }
            set

            {
                SetProperty(PropId.NcSpindleMaxPower, value);
            }
        }

        public virtual decimal MaxTorque
        {
            get

            {
                return GetProperty<decimal>(PropId.NcSpindleMaxTorque);
            }
            set

            {
                SetProperty(PropId.NcSpindleMaxTorque, value);
            }
        }

        /// <summary>
        /// These setters are virtual calls. For an NcTurret they reach the turret overrides, so the
        /// values are stored under NcTurret keys and the NcSpindle keys are never written.
        /// </summary>
        public NcSpindle(INcMachine machine, long id, string name = DefaultName, int maxSpeed = DefaultMaxSpeed, decimal maxPower = DefaultMaxPower, decimal maxTorque = DefaultMaxTorque)
        {
            this.Machine = machine;
            this.Id = id;

            this.Name = name;
            this.MaxSpeed = maxSpeed;
            this.MaxPower = maxPower;
            this.MaxTorque = maxTorque;
        }
    }
}
