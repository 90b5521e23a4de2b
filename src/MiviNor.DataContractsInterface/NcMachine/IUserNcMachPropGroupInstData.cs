/*
 * A stored property group instance: its group property values and a unit system.
 */
using MiviNor.Enumerations.Constants;
using System.Collections.Generic;

namespace MiviNor.DataContractsInterface.NcMachine
{
    public interface IUserNcMachPropGroupInstData : IDatabaseObject
    {
        List<IUserNcMachGroupPropertyValue> NcMachineGroupPropertyValues { get; set; }
        Units Units { get; set; }
    }
}
