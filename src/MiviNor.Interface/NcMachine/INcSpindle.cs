/*
 * Spindle limits for speed, power and torque, plus properties keyed by PropId.
 */
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using System.Collections.Generic;

namespace MiviNor.Interface.NcMachine
{
    public interface INcSpindle
    {
        /// <summary>
        /// A get-only link back to the owning machine, while Id stays settable.
        /// </summary>
        INcMachine Machine { get; }
        long Id { get; set; }
        string Name { get; set; }
        int MaxSpeed { get; set; }
        decimal MaxPower { get; set; }
        decimal MaxTorque { get; set; }
        Dictionary<PropId, IObjectPropertyValue> Properties { get; set; }
    }
}
