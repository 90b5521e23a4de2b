/*
 * An object property value tagged with the id of the NC machine property group it belongs to.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.NcMachine;

namespace MiviNor.DataContracts.NcMachine
{
    [DataContract(Namespace = "MiviNor.DataContracts.NcMachine")]
    public class UserNcMachGroupPropertyValue : ObjectPropertyValue, IUserNcMachGroupPropertyValue
    {
        [DataMember]
        public int NcMachinePropertyGroupId { get; set; }

        /// <summary>
        /// This nested enum numbers the group kinds from 1 and has no Document member, unlike the
        /// enum of the same name in NcMachinePropertyGroup.
        /// </summary>
        public enum GroupIdType
        {
            NcMachine = 1,
            Spindle = 2,
            Turret = 3,
        }
    }
}
