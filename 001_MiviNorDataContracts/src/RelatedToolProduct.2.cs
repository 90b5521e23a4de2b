using System.Runtime.Serialization;

namespace MiviNor.DataContracts;

/// <summary>
/// Base for ToolInsert, so members added here also appear in every ToolInsert on the wire.
/// </summary>
[DataContract(Namespace = "MiviNor.DataContracts")]
public class RelatedToolProduct : DatabaseObject, DataContractsInterface.IRelatedToolProduct
{
    /// <inheritdoc />
    [DataMember]
    public string MaterialNumber { get; set; }

    /// <inheritdoc />
    [DataMember]
    public string ANSICatalogNumber { get; set; }
}
