namespace MiviNor.DataContracts.ToolSvc
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// The contract namespace is MiviNor.DataContracts, not the CLR namespace ending in ToolSvc.
    /// Changing it breaks existing clients. Members have no Order, so they serialize
    /// alphabetically.
    /// </summary>
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ArtworkDetails
    {
        [DataMember]
        public long TreeNodeId { get; set; }
        /// <summary>
        /// Each list may be null when absent from the message.
        /// </summary>
        [DataMember]
        public List<ApplicationIcon> ApplicationIcons { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Brand { get; set; }
        [DataMember]
        public string Units { get; set; }
        [DataMember]
        public List<string> DescriptionBullets { get; set; }
        [DataMember]
        public string ProductImageUrl { get; set; }
        [DataMember]
        public string CalloutImageUrl { get; set; }
        [DataMember]
        public Properties Properties { get; set; }
        [DataMember]
        public WorkpieceMaterials WorkpieceMaterials { get; set; }
        [DataMember]
        public List<TreeNode> Navigation { get; set; }
   }
}
