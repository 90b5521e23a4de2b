/*
 * Serializable request describing a tool item to insert into an assembly: which object and brand,
 * under which parent node and assembly, between which two existing items and on which port, and in
 * which connection mode. It also carries the filters and query fields in use.
 */
using System.Runtime.Serialization;
using MiviNor.DataContracts.Filters;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts
{
    /// <summary>
    /// The new item goes between the machine-side and workpiece-side items of the tool assembly.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ClientInsertToolItemContext
    {
        [DataMember]
        public ClientFilterGroupStates LastFiltersUsed { get; set; }

        [DataMember]
        public long ObjectId { get; set; }

        [DataMember]
        public Brand Brand { get; set; }

        [DataMember]
        public long ParentNodeId { get; set; }

        [DataMember]
        public long ToolAssemblyId { get; set; }

        [DataMember]
        public long MsToolItemIdToConnectTo { get; set; }

        [DataMember]
        public long WpsToolItemIdToConnectTo { get; set; }

        /// <summary>
        /// A short, so port numbers above 32767 do not fit.
        /// </summary>
        [DataMember]
        public short MsPortNumberToConnectTo { get; set; }

        [DataMember]
        public ToolItemConnectionMode ToolItemConnectionMode { get; set; }

        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }
    }
}
