using System.Collections.Generic;

using System.Runtime.Serialization;

namespace MiviNor.DataContracts.NcMachine
{
    /// <summary>
    /// Request to update one property group instance of a user's machine.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.NcMachine")]
    [KnownType(typeof(ClientUserNcMachGroupPropertyValue))]
    [KnownType(typeof(QueryContextFields))]
    public class NcMachineDataUpdateContext
    {
        [DataMember] public MiviNor.DataContractsInterface.IQueryContextFields QueryContextFields { get; set; }
        [DataMember] public long UserNcMachineId { get; set; }
        [DataMember] public long UserNcMachinePropertyGroupInstId { get; set; }
        /// <summary>
        /// Interface-typed list, so its concrete type is registered as known.
        /// </summary>
        [DataMember] public IList<MiviNor.DataContractsInterface.IClientUserNcMachGroupPropertyValue> GroupPropertyValues { get; set; }
    }
}
