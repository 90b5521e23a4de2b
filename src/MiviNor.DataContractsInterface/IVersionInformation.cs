namespace MiviNor.DataContractsInterface
{
    /// <summary>
    /// Clients compare ClientServerCompatibilityVersion, not ServerVersion, to decide whether they
    /// can talk to this server.
    /// </summary>
    public interface IVersionInformation
    {
        /// <summary>
        /// Full version string for the current version of the server
        /// </summary>
        string ServerVersion { get; }

        /// <summary>
        /// The client-server compatibility version
        /// </summary>
        string ClientServerCompatibilityVersion { get; }
    }
}
