using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts;

/// <summary>
/// Handles the string value with count. This works with standard search functionality. For string type fields, values along with count is returned
/// </summary>
[DataContract(Namespace = "MiviNor.DataContracts")]
public class StringWithCount : IStringWithCount
{
    /// <inheritdoc />
    [DataMember]
    public string Value { get; set; }

    /// <inheritdoc />
    [DataMember]
    public long Count { get; set; }
}
