using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;

namespace MiviNor.DataContracts;

/// <summary>
/// Handles the product spare part info with data transfer contract
/// </summary>
[DataContract(Namespace = "MiviNor.DataContracts")]
public class ToolProductSparePart : DatabaseObject, IToolProductSparePart
{
    /// <inheritdoc />
    [DataMember]
    public string MaterialNumber { get; set; }

    /// <inheritdoc />
    [DataMember]
    public string CatalogNumber { get; set; }

    /// <inheritdoc />
    [DataMember]
    public string CatalogNumberAlt { get; set; }

    /// <inheritdoc />
    [DataMember]
    public string Description { get; set; }

    /// <inheritdoc />
    [DataMember]
    public string McPartNumber { get; set; }

    /// <inheritdoc />
    [DataMember]
    public int Quantity { get; set; }

    /// <inheritdoc />
    [DataMember]
    public string ImageFileName { get; set; }

    /// <inheritdoc />
    [DataMember]
    public bool IsIncluded { get; set; }

    /// <inheritdoc />
    [DataMember]
    public string ReplacementMaterialNumber { get; set; }

    /// <inheritdoc />
    [DataMember]
    public ToolStatus ToolStatus { get; set; }
}
