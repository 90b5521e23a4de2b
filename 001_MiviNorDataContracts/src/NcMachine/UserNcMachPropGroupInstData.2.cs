using System.Collections.Generic;

using System.Runtime.Serialization;

using MiviNor.DataContractsInterface.NcMachine;

using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.NcMachine
{
    /// <summary>
    /// Values of one property group instance and the units they are in.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.NcMachine")]
    [KnownType(typeof(UserNcMachGroupPropertyValue))]
    public class UserNcMachPropGroupInstData : IUserNcMachPropGroupInstData
    {
        [DataMember] public List<IUserNcMachGroupPropertyValue> NcMachineGroupPropertyValues { get; set; }
        [DataMember] public Units Units { get; set; }
    }
}
