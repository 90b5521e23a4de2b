using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts;

/// <summary>
/// Represents a numeric value along with a count. This is used with standard search functionality when numeric values are populated in filter
/// </summary>
[DataContract(Namespace = "MiviNor.DataContracts")]
public class NumericWithCount : INumericWithCount
{
    /// <inheritdoc />
    [DataMember]
    public decimal? Value { get; set; }

    /// <inheritdoc />
    [DataMember]
    public long Count { get; set; }
}
