/*
 * One property value, held as a string, for a property group identified by
 * NcMachinePropertyGroupId and PropId.
 */
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContractsInterface
{
    public interface IClientUserNcMachGroupPropertyValue
    {
        int NcMachinePropertyGroupId { get; set; }

        PropId PropertyId { get; set; }

        string StringValue { get; set; }
    }
}
