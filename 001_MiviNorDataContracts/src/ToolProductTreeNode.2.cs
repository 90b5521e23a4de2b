using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.Enumerations.Constants;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts;

/// <summary>
/// Handles the node info with data transfer contract
/// </summary>
[DataContract(Namespace = "MiviNor.DataContracts")]
public class ToolProductTreeNode : ToolProductTreeNodeCount, IToolProductTreeNode
{
    /// <inheritdoc />
    [DataMember]
    public string NodeName { get; set; }

    /// <inheritdoc />
    [DataMember]
    public string NodeNameEnglish { get; set; }

    /// <inheritdoc />
    [DataMember]
    public string ExtendedNodeName { get; set; }

    /// <inheritdoc />
    [DataMember]
    public string SecondaryNodeName { get; set; }

    /// <inheritdoc />
    [DataMember]
    public List<string> PrimaryImages { get; set; }

    /// <inheritdoc />
    [DataMember]
    public List<string> ArtworkImages { get; set; }

    /// <inheritdoc />
    [DataMember]
    public bool IsTerminalNode { get; set; }

    /// <inheritdoc />
    [DataMember]
    public List<string> DescriptionBullets { get; set; }

    /// <inheritdoc />
    [DataMember]
    public List<long> LogicalChildren { get; set; }

    /// <inheritdoc />
    [DataMember]
    public long LogicalLevel { get; set; }

    /// <inheritdoc />
    [DataMember]
    public Dictionary<TechnicalDocType, string> TechnicalDocsUrls { get; set; }
}
