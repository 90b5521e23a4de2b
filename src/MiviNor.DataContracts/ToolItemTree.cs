/*
 * Describes tool items by one machine-side item id, the workpiece-side ids, links between ids held
 * as ToolItemIdPair entries, and the items themselves.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof(ToolItemIdPair))]
    [KnownType(typeof(ToolItemInfo))]
    public class ToolItemTree : IToolItemTree
    {
        /// <summary>
        /// Order pins the elements to the sequence 1 to 4 instead of the default alphabetical
        /// order.
        /// </summary>
        [DataMember(Order = 1)]
        public long MachineSideToolItemId { get; set; }

        [DataMember(Order = 2)]
        public IEnumerable<long> WorkpieceSideToolItemIds { get; set; }

        [DataMember(Order = 3)]
        public IEnumerable<IToolItemIdPair> MachineToWorkpiece { get; set; }

        [DataMember(Order = 4)]
        public IEnumerable<IToolItemInfo> ToolItems { get; set; }
    }
}
