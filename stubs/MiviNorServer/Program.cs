// Stand-in of the MiviNor web services, for running and testing the client on this machine:
// starts the stand-in on 127.0.0.1 and runs until Ctrl+C or the process is stopped.
using System;
using System.Threading;

namespace MiviNorServer
{
    public static class Program
    {
        public const int DefaultPort = 8731;
        public const string PortVariable = "MIVINOR_SERVER_PORT";

        public static int Main(string[] args)
        {
            string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable(PortVariable);
            int port = DefaultPort;
            if (!string.IsNullOrEmpty(portText) && !int.TryParse(portText, out port))
            {
                Console.Error.WriteLine("usage: MiviNorServer [port]   (or " + PortVariable + "; default " + DefaultPort + ")");
                return 2;
            }

            using (var server = new StandInServer(port))
            using (var stop = new ManualResetEventSlim())
            {
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
                server.Router.Log = Console.Out;
                server.Start();
                Console.WriteLine("MiviNor web services stand-in listening on " + server.BaseUri);
                Console.WriteLine("custom tool configurator stand-in: MIVINOR_WEB_HOSTS='" + server.Configurator.Hosts + "' SSL_CERT_FILE=" + server.Configurator.CertificateFile);
                stop.Wait();
            }
            return 0;
        }
    }
}
