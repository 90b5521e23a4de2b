// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// the HTTP listener on 127.0.0.1 that hands every request to the router.
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace MiviNorServer
{
    /// <summary>
    /// Serves "http://127.0.0.1:PORT/{any base path}/{Service}.svc/{WebMethod}?{query}". The client's
    /// base URI (e.g. http://127.0.0.1:8731/WebServices) is free: only the segment ending in ".svc" and
    /// what follows it choose the handler.
    /// </summary>
    public class StandInServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public ServerState State { get; } = new ServerState();
        public Catalogue Catalogue { get; }
        public Router Router { get; } = new Router();
        public string BaseUri { get; }
        /// <summary>The outside web configurator of custom tools, started beside the services.</summary>
        public ConfiguratorStandIn Configurator { get; } = new ConfiguratorStandIn();

        public StandInServer(int port, string catalogueFileOpt = null)
        {
            BaseUri = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(BaseUri);
            Catalogue = Catalogue.Load(catalogueFileOpt ?? Path.Combine(AppContext.BaseDirectory, "catalogue.xml"));
            BaseService.Register(Router, State, Catalogue);
            JobService.Register(Router, State, Catalogue);
            FolderService.Register(Router, State, Catalogue);
            NcMachineService.Register(Router, State, Catalogue);
            WorkgroupService.Register(Router, State, Catalogue);
            CollaborationService.Register(Router, State, Catalogue);
            FeedsAndSpeedsService.Register(Router, State, Catalogue);
            DataService.Register(Router, State, Catalogue);
            ToolProductService.Register(Router, State, Catalogue);
            MaterialService.Register(Router, State, Catalogue);
            NotificationMessageService.Register(Router, State, Catalogue);
            ECommerceService.Register(Router, State, Catalogue);
            CustomSolutionService.Register(Router, State, Catalogue);
            InventoryService.Register(Router, State, Catalogue);
            RuleEngineService.Register(Router, State, Catalogue);
            ToolAssemblyService.Register(Router, State, Catalogue);
            ToolLibraryService.Register(Router, State, Catalogue);
            ExportJobService.Register(Router, State, Catalogue);
            ReportService.Register(Router, State, Catalogue);
            InsertRankingService.Register(Router, State, Catalogue);
            FileService.Register(Router, State, Catalogue);
            IndustrySolutionService.Register(Router, State, Catalogue);
        }

        public void Start()
        {
            _listener.Start();
            Configurator.Start();
            Task.Run(AcceptLoop);
        }

        private async Task AcceptLoop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                _ = Task.Run(() => Router.Handle(context));
            }
        }

        public void Dispose()
        {
            if (_listener.IsListening)
                _listener.Stop();
            _listener.Close();
            Configurator.Dispose();
        }
    }
}
