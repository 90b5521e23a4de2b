using System.Runtime.Serialization;

namespace MiviNor.DataContracts;

/// <summary>
/// Handles the version info with client and server version info
/// </summary>
[DataContract(Namespace = "MiviNor.DataContracts")]
public class VersionInformation : DataContractsInterface.IVersionInformation
{
    /// <inheritdoc />
    [DataMember]
    public string ServerVersion { get; set; }

    /// <inheritdoc />
    [DataMember]
    public string ClientServerCompatibilityVersion { get; set; }
}
