/*
 * Client-side description of one tool item to add. It names the object, its parent node and the
 * assembly it goes into. It can also name an existing tool item, a port number, a connection mode
 * and a port-closing flag for connecting the new item. ClientCreateToolAssemblyWithItemsContext
 * carries a list of these.
 */
using MiviNor.DataContracts.Filters;
using MiviNor.Enumerations.Constants;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ClientAddToolItemContext
    {
        [DataMember]
        public ClientFilterGroupStates LastFiltersUsed { get; set; }

        [DataMember]
        public long ObjectId { get; set; }

        [DataMember]
        public long ParentNodeId { get; set; }

        [DataMember]
        public long AssemblyId { get; set; }

        [DataMember]
        public long ToolItemIdToConnectTo { get; set; }

        [DataMember]
        public bool IsMachineSideToolItem { get; set; }

        [DataMember]
        public QueryContextFields QueryContextFields { get; set; }

        /// <summary>
        /// A short, so port numbers above 32767 cannot be carried.
        /// </summary>
        [DataMember]
        public short ToolItemToConnectToPortNumber { get; set; }

        [DataMember]
        public bool CloseMsPort { get; set; }

        [DataMember]
        public ToolItemConnectionMode ToolItemConnectionMode { get; set; }
    }
}
