using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts;

/// <summary>
/// ANSI Catalog Number Group members information
/// </summary>
[DataContract(Namespace = "MiviNor.DataContracts")]
[KnownType(typeof(RelatedToolProduct))]
public class RelatedToolProductGroup : DatabaseObject, IRelatedToolProductGroup
{
    /// <inheritdoc />
    [DataMember]
    public string Name { get; set; }

    /// <inheritdoc />
    [DataMember]
    public List<IRelatedToolProduct> RelatedToolProducts { get; set; }
}
