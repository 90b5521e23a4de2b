/*
 * Database object for one property group instance of a user NC machine, holding that group's
 * property values and their units.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.NcMachine;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts.NcMachine
{
    [DataContract(Namespace = "MiviNor.DataContracts.NcMachine")]
    [KnownType(typeof(UserNcMachGroupPropertyValue))]
    public class UserNcMachPropGroupInstData : DatabaseObject, IUserNcMachPropGroupInstData
    {
        /// <summary>
        /// The list is typed by interface, and UserNcMachGroupPropertyValue is the known type used
        /// to read its elements.
        /// </summary>
        [DataMember]
        public List<IUserNcMachGroupPropertyValue> NcMachineGroupPropertyValues { get; set; }

        [DataMember]
        public Units Units { get; set; }
    }
}
