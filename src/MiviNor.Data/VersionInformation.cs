/*
 * Holds the server version and the client-server compatibility version as given, with no parsing
 * or comparison.
 */
using MiviNor.DataContractsInterface;

namespace MiviNor.Data
{
    public class VersionInformation : IVersionInformation
    {
        public string ServerVersion { get; private set; }
        public string ClientServerCompatibilityVersion { get; private set; }

        public  VersionInformation (string serverVersion, string clientServerCompatibilityVersion)
        {
            ClientServerCompatibilityVersion = clientServerCompatibilityVersion;
            ServerVersion                    = serverVersion;
        }
    }
}
