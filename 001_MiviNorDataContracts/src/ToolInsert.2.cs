using System.Collections.Generic;
using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts;

/// <summary>
/// Tool Insert members information
/// </summary>
[DataContract(Namespace = "MiviNor.DataContracts")]
public class ToolInsert : RelatedToolProduct, IToolInsert
{
    /// <inheritdoc />
    [DataMember]
    public IEnumerable<long> InsertProductNode { get; set; }
}
