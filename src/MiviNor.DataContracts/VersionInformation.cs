/*
 * Serializable pair of version strings, one for the server and one for client-server
 * compatibility, both kept as free text.
 */
using System.Runtime.Serialization;

namespace MiviNor.DataContracts
{
    [DataContract(Namespace = "MiviNor.DataContracts")]
    public partial class VersionInformation : MiviNor.DataContractsInterface.IVersionInformation
    {
        [DataMember]
        public string ServerVersion { get; set; }

        [DataMember]
        public string ClientServerCompatibilityVersion { get; set; }
    }
}
