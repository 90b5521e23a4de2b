/*
 * One parent-to-child link between two tool item ids; Order puts ParentId before ChildId in the
 * serialized form.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ToolItemIdPair : IToolItemIdPair
    {
        [DataMember(Order = 1)]
        public long ParentId { get; set; }

        [DataMember(Order = 2)]
        public long ChildId { get; set; }
    }
}
