/*
 * Base for the remote service clients: it keeps the shared IMiviNorClient and a service path, and
 * exposes the client's session, its web accessor and the full service address.
 */
namespace MiviNor.Client.Services.Remote
{
    using MiviNor.Client.ServicesInterface.Remote;

    public abstract class ServiceClient : IServiceClient
    {
        protected IMiviNorClient _miviNorClient;

        // e.g. "/ToolAssembly.svc", "/ModificationServices.svc"
        protected string _uriServiceLocation;

        // active base URI followed by the service location, e.g. <base uri>/ToolAssembly.svc
        public string ServiceName
        {
            get
            {
                // Computed on every read, so a change to ActiveUriBaseName redirects later calls
                // without rebuilding the client.
                return _miviNorClient.ActiveUriBaseName + _uriServiceLocation;
            }
        }

        public IServicesSession Session { get { return _miviNorClient.Session; } }
        public IWebAccessor WebAccessor { get { return _miviNorClient.WebAccessor; } }

        protected ServiceClient(IMiviNorClient miviNorClient, string uriServiceLocation)
        {
            _miviNorClient = miviNorClient;
            _uriServiceLocation = uriServiceLocation;
        }
    }
}
