using System.Runtime.Serialization;

using MiviNor.DataContractsInterface.NcMachine;

namespace MiviNor.DataContracts.NcMachine
{
    /// <summary>
    /// A property value tagged with the machine property group it belongs to.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.NcMachine")]
    public class UserNcMachGroupPropertyValue : ObjectPropertyValue, IUserNcMachGroupPropertyValue
    {
        [DataMember] public int NcMachinePropertyGroupId { get; set; }
        /// <summary>
        /// The numbers are fixed; stored group ids would shift if they changed.
        /// </summary>
        public enum GroupIdType
        {
            NcMachine = 1,
            Spindle = 2,
            Turret = 3
        }
    }
}
