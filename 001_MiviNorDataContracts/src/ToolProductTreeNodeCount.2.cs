using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts;

/// <summary>
/// Count of tool items beneath a node; ToolProductTreeNode inherits these members.
/// </summary>
[DataContract(Namespace = "MiviNor.DataContracts")]
public class ToolProductTreeNodeCount : DatabaseObject, IToolProductTreeNodeCount
{
    /// <inheritdoc />
    [DataMember]
    public long ToolItemCount { get; set;}

    /// <inheritdoc />
    [DataMember]
    public NodeType NodeType { get; set; }
}
