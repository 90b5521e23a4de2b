/*
 * Wraps a MiviNorClient to ask the server for client upgrade advice and to download an installer
 * to a file. The constructor initialises the client's stateful service clients, so both methods
 * run against a client that is already prepared.
 */
using MiviNor.Client.Services.Remote;
using MiviNor.Client.Services.Proxy;
using MiviNor.DataContractsInterface;
using MiviNor.Enumerations.Constants;
using MiviNor.Enumerations.User;
using MiviNor.Interface;

namespace MiviNor.API
{
    public class VersionHandler :IVersionHandler
    {
        #region Private Variable

        private readonly MiviNorClient _miviNorClient;

        #endregion

        /// <summary>
        /// Gets CloudClient.
        /// </summary>
        public MiviNorClient CloudClient
        {
            // Returns the same instance passed to the constructor, so callers share its state with
            // this handler.
            get { return _miviNorClient; }
        }

        /// <summary>
        /// Version Handler Constructor
        /// </summary>
        /// <param name="miviNorClient"></param>
        public VersionHandler(MiviNorClient miviNorClient)
        {
            _miviNorClient = miviNorClient;
            // Initialisation runs once, with a null argument, before any call can reach
            // BaseServiceClient or FileServiceClient.
            _miviNorClient.InitializeStatefullServiceClients(null);
        }

        #region Public Methods
        /// <summary>
        /// Will query for an available update
        /// </summary>
        /// <returns>A client update advice object with the needed infomation</returns>
        public IClientVersionUpgradeAdviceV1 CheckForUpdates(ClientAppPrivateLabel clientAppPrivateLabel)
        {
            return _miviNorClient.BaseServiceClient.GetClientVersionUpgradeAdviceV1(clientAppPrivateLabel);
        }

        public void DownloadInstall(ServerType serverType, string brandPrefix, string destinationFileName)
        {
            // The file service client performs the transfer. This method passes the three
            // arguments through unchanged.
            _miviNorClient.FileServiceClient.DownloadInstall(serverType, brandPrefix, destinationFileName);
        }

        #endregion
    }
}
