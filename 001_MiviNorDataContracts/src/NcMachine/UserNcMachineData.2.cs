using System.Collections.Generic;

using System.Runtime.Serialization;

namespace MiviNor.DataContracts.NcMachine
{
    /// <summary>
    /// A machine with its property group instances attached.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.NcMachine")]
    [KnownType(typeof(UserNcMachPropGroupInstData))]
    public class UserNcMachineData : UserNcMachine, MiviNor.DataContractsInterface.NcMachine.IUserNcMachineData
    {
        /// <summary>
        /// Interface-typed list, hence the UserNcMachPropGroupInstData known type.
        /// </summary>
        [DataMember] public List<MiviNor.DataContractsInterface.NcMachine.IUserNcMachPropGroupInstData> NcMachinePropertyGroupInstData { get; set; }
    }
}
