using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts;

/// <summary>
/// Key-value like structure to handle dictionary like store of first and second ids
/// </summary>
[DataContract(Namespace = "MiviNor.DataContracts")]
public class ObjectIdPair : IObjectIdPair
{
    /// <inheritdoc />
    [DataMember(Order = 1)]
    public long FirstId { get; set; }

    /// <inheritdoc />
    [DataMember(Order = 2)]
    public long SecondId { get; set; }
}
