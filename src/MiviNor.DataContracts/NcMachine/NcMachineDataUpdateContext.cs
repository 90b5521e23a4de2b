/*
 * Update payload naming one user NC machine and one of its property group instances, with the
 * property values to write for that group.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts.NcMachine
{
    [DataContract(Namespace = "MiviNor.DataContracts.NcMachine")]
    [KnownType(typeof(ClientUserNcMachGroupPropertyValue))]
    [KnownType(typeof(QueryContextFields))]
    public class NcMachineDataUpdateContext
    {
        [DataMember]
        public IQueryContextFields QueryContextFields { get; set; }

        [DataMember]
        public long UserNcMachineId { get; set; }

        [DataMember]
        public long UserNcMachinePropertyGroupInstId { get; set; }

        /// <summary>
        /// The values are held through an interface, and ClientUserNcMachGroupPropertyValue is
        /// registered as a known type so they serialize, as QueryContextFields does for the
        /// context.
        /// </summary>
        [DataMember]
        public IList<IClientUserNcMachGroupPropertyValue> GroupPropertyValues { get; set; }
    }
}
