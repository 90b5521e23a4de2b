/*
 * Carries a user NC machine id, an optional image id and the machine's property groups, together
 * with the query context fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts.NcMachine
{
    [DataContract(Namespace = "MiviNor.DataContracts.NcMachine")]
    [KnownType(typeof(NcMachinePropertyGroup))]
    [KnownType(typeof(QueryContextFields))]
    public class NcMachineContext
    {
        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }

        [DataMember]
        public Int64 UserNcMachineId { get; set; }
        /// <summary>
        /// The id is nullable, so an absent image can be told apart from an image id of zero.
        /// </summary>
        [DataMember]
        public Int32? ImageId { get; set; }

        /// <summary>
        /// NcMachinePropertyGroup is registered as a known type so the serializer can emit the
        /// group instances in this interface-typed list.
        /// </summary>
        [DataMember]
        public IList<NcMachinePropertyGroup> PropertyGroups { get; set; }
    }
}
