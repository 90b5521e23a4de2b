using System.Runtime.Serialization;
using MiviNor.DataContractsInterface;

namespace MiviNor.DataContracts;

/// <summary>
/// Shared base contract; ObjectId is serialized for every derived type.
/// </summary>
[DataContract(Namespace = "MiviNor.DataContracts")]
public class DatabaseObject : IDatabaseObject
{
    /// <inheritdoc />
    [DataMember]
    public long ObjectId { get; set; }
}
