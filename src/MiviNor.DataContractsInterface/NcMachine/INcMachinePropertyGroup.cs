/*
 * A machine property group: two group ids and its property values, each a string tagged with a
 * unit system.
 */
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.NcMachine
{
    public interface INcMachinePropertyGroup
    {
        int NcMachinePropertyGroupId { get; set; }
        long GroupId { get; set; }
        IList<INcMachinePropertyValue> PropertyValues { get; set; }
    }
}
