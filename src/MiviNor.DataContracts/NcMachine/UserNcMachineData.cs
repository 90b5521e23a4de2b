/*
 * Extends the user NC machine record with the data for each of its property group instances.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.NcMachine;

namespace MiviNor.DataContracts.NcMachine
{
    [DataContract(Namespace = "MiviNor.DataContracts.NcMachine")]
    [KnownType(typeof(UserNcMachPropGroupInstData))]
    public partial class UserNcMachineData : UserNcMachine, IUserNcMachineData
    {
        /// <summary>
        /// Elements resolve as UserNcMachPropGroupInstData, the known type declared on the class.
        /// </summary>
        [DataMember]
        public List<IUserNcMachPropGroupInstData> NcMachinePropertyGroupInstData { get; set; }
    }
}
