/*
 * Base node contract that inherits ObjectId and adds a NodeType and a long ToolItemCount;
 * ToolProductTreeNode builds on it.
 */
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ToolProductTreeNodeCount : DatabaseObject, IToolProductTreeNodeCount
    {
        [DataMember]
        public long ToolItemCount { get; set; }

        [DataMember]
        public NodeType NodeType { get; set; }
    }
}
