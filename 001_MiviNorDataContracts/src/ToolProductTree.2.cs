using MiviNor.DataContractsInterface;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MiviNor.DataContracts;


/// <summary>
/// Tree sent flat: ParentToChild holds the edges between node ObjectIds and Nodes holds the node
/// data; KnownType entries cover the interface-typed collections.
/// </summary>
[DataContract(Namespace = "MiviNor.DataContracts")]
[KnownType(typeof(ObjectIdPair))]
[KnownType(typeof(ToolProductTreeNode))]
public class ToolProductTree : IToolProductTree
{
    /// <inheritdoc />
    [DataMember]
    public DateTime LastModifiedUtc { get; set; }

    /// <inheritdoc />
    [DataMember]
    public long RootNodeId { get; set; }

    /// <inheritdoc />
    [DataMember]
    public IEnumerable<IObjectIdPair> ParentToChild { get; set; }

    /// <inheritdoc />
    [DataMember]
    public IEnumerable<IToolProductTreeNode> Nodes { get; set; }
}
