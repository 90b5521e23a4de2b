/*
 * Describes a tool-item swap. It names the assembly and the tool item to swap out, an object id
 * and brand, the parent node, the port number and connection mode, the last filter states used,
 * and the query context.
 */
using System.Runtime.Serialization;
using MiviNor.DataContracts.Filters;
using MiviNor.Enumerations.Enum;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts
{
    
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ClientSwapToolItemContext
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
        public long ToolItemIdToSwapOut { get; set; }

        /// <summary>
        /// This port is a non-nullable short, unlike AssemblyConnectionContext.MsPort, so an unset
        /// value arrives as 0 rather than null.
        /// </summary>
        [DataMember]
        public short MsPortNumberToConnectTo { get; set; }

        [DataMember]
        public ToolItemConnectionMode ToolItemConnectionMode { get; set; }

        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }
    }
}
