using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface.IndustrySolution;

namespace MiviNor.DataContracts.IndustrySolution
{
    /// <summary>
    /// The class inherits from DatabaseObject, so that base's data members are also serialized with
    /// each node.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts.IndustrySolution")]
    public class IndustrySolutionTreeNode : DatabaseObject, IIndustrySolutionTreeNode
    {
        [DataMember]
        public string NodeName { get; set; }
        /// <summary>
        /// Kept alongside the localized NodeName so that an English label is always available.
        /// </summary>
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
