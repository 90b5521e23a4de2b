/*
 * Holds the data of one industry solution tree node on top of DatabaseObject. This covers a name
 * and an English name, a description, image references as strings, terminal and active flags, and
 * a node count. Links to other nodes are carried outside the node, by the tree.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.IndustrySolution;

namespace MiviNor.DataContracts.IndustrySolution
{
    [DataContract(Namespace = "MiviNor.DataContracts.IndustrySolution")]
    public class IndustrySolutionTreeNode : DatabaseObject, IIndustrySolutionTreeNode
    {
        [DataMember]
        public string NodeName { get; set; }

        [DataMember]
        public string NodeNameEnglish { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public List<string> PrimaryImages { get; set; }

		[DataMember]
        public bool IsTerminalNode { get; set; }
		
        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public int NodeCount { get; set; }
    }
}
