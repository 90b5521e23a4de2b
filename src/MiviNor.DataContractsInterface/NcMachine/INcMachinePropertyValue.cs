/*
 * A property value held as a string, tagged with a property id and a unit system.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContractsInterface.NcMachine
{
    public interface INcMachinePropertyValue
    {
        PropId PropertyId { get; set; }

        string StringValue { get; set; }

        Units Units { get; set; }
    }
}
