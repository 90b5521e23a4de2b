/*
 * Serializable tree node that extends the count node with several name variants, image lists,
 * description bullets, logical children and level, and documentation URLs keyed by
 * TechnicalDocType.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public class ToolProductTreeNode : ToolProductTreeNodeCount, IToolProductTreeNode
    {
        [DataMember]
        public string NodeNameUnique { get; set; }

        [DataMember]
        public string NodeName { get; set; }

        [DataMember]
        public string NodeNameEnglish { get; set; }

        [DataMember]
        public string NodeNameForUrl { get; set; }

        [DataMember]
        public string ExtendedNodeName { get; set; }

        [DataMember]
        public string SecondaryNodeName { get; set; }

        [DataMember]
        public List<string> PrimaryImages { get; set; }

        [DataMember]
        public List<string> ArtworkImages { get; set; }

        [DataMember]
        public bool IsTerminalNode { get; set; }

        [DataMember]
        public List<string> DescriptionBullets { get; set; }

        /// <summary>
        /// Child node ids as longs, stored on the node itself and apart from the tree's
        /// ParentToChild pairs.
        /// </summary>
        [DataMember]
        public List<long> LogicalChildren { get; set; }

        [DataMember]
        public long LogicalLevel { get; set; }

        /// <summary>
        /// Dictionary keys are unique, so each TechnicalDocType maps to at most one URL string.
        /// </summary>
        [DataMember]
        public Dictionary<TechnicalDocType, string> TechnicalDocsUrls { get; set; }
    }
}
