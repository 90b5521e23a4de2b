/*
 * Serializable product tree given as a root node id, a flat collection of nodes and a separate
 * collection of id pairs linking parent to child, not as nested nodes. Known types let the
 * interface-typed collections deserialize.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    [KnownType(typeof (ToolProductTreeNode))]
    [KnownType(typeof (ObjectIdPair))]
    public class ToolProductTree : IToolProductTree
    {
        // Many serialized files rely on this date - do NOT change it
        public static DateTime LastFileSerializationFormatChangeUtc { get { return IToolProductTreeAttributes.LastFileSerializationFormatChangeUtc; } }

        [DataMember]
        public DateTime LastModifiedUtc { get; set; }

        [DataMember]
        public long RootNodeId { get; set; }

        [DataMember]
        public IEnumerable<IObjectIdPair> ParentToChild { get; set; }

        [DataMember]
        public IEnumerable<IToolProductTreeNode> Nodes { get; set; }
    }
}
