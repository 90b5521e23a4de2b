// Stand-in of a web proxy that asks for a user name and password (HTTP 407), between the client and the stand-in of the
// MiviNor web services, for running and testing the client on this machine: it forwards only to that server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace MiviNorServer
{
    /// <summary>
    /// Listens on 127.0.0.1:port for requests in the absolute form a client sends to its proxy ("GET http://host/path"),
    /// answers 407 until one carries "Proxy-Authorization: Basic" with the user name and password set here, and then
    /// passes it to the server stand-in and its answer back (one request per connection).
    /// </summary>
    public class ProxyStandIn : IDisposable
    {
        private readonly TcpListener _listener;
        private readonly Uri _server;
        private readonly HttpClient _forward = new HttpClient(new HttpClientHandler { UseProxy = false, AllowAutoRedirect = false });

        /// <summary>The proxy's account; set by the one who runs it (a test's own call).</summary>
        public string User { get; set; }
        public string Password { get; set; }
        /// <summary>The user names of the credentials the proxy refused, in order.</summary>
        public List<string> Refused { get; } = new List<string>();
        /// <summary>"http://127.0.0.1:PORT/", known once started (port 0 takes a free one).</summary>
        public string Address => "http://127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port + "/";

        public ProxyStandIn(int port, string serverBaseUri)
        {
            _server = new Uri(serverBaseUri);
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        public void Start()
        {
            _listener.Start();
            Accept(_listener, Serve);
        }

        /// <summary>Serves each connection the listener takes, until it stops.</summary>
        internal static void Accept(TcpListener listener, Func<TcpClient, Task> serve)
        {
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = await listener.AcceptTcpClientAsync(); }
                    catch (Exception) { return; }
                    _ = Task.Run(() => serve(client));
                }
            });
        }

        private async Task Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                var head = ReadHead(stream);
                if (head == null)
                    return;
                var lines = head.Split("\r\n");
                var start = lines[0].Split(' ');
                var headers = lines.Skip(1).Where(l => l.Contains(':'))
                    .Select(l => (Name: l.Substring(0, l.IndexOf(':')).Trim(), Value: l.Substring(l.IndexOf(':') + 1).Trim())).ToList();
                var length = headers.Where(h => h.Name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase)).Select(h => int.Parse(h.Value)).FirstOrDefault();
                var body = new byte[length];
                for (int read = 0; read < length;)
                    read += stream.Read(body, read, length - read);

                var auth = headers.Where(h => h.Name.Equals("Proxy-Authorization", StringComparison.OrdinalIgnoreCase)).Select(h => h.Value).FirstOrDefault();
                var given = auth != null && auth.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))) : null;
                if (given != User + ":" + Password)
                {
                    if (given != null)
                        lock (Refused) Refused.Add(given.Substring(0, given.IndexOf(':')));
                    Write(stream, "407 Proxy Authentication Required", new[] { "Proxy-Authenticate: Basic realm=\"proxy\"", "Content-Type: text/plain" },
                        Encoding.UTF8.GetBytes("Proxy Authentication Required"));
                    return;
                }

                var target = new Uri(start[1]);
                if (target.Authority != _server.Authority)
                {
                    Write(stream, "502 Bad Gateway", new string[0], Encoding.UTF8.GetBytes("Only " + _server.Authority + " is reached through this proxy"));
                    return;
                }
                var request = new HttpRequestMessage(new HttpMethod(start[0]), target);
                if (length > 0)
                    request.Content = new ByteArrayContent(body);
                foreach (var (name, value) in headers.Where(h => !h.Name.StartsWith("Proxy-", StringComparison.OrdinalIgnoreCase) && h.Name != "Host"))
                    if (!request.Headers.TryAddWithoutValidation(name, value))
                        request.Content?.Headers.TryAddWithoutValidation(name, value);
                using var response = await _forward.SendAsync(request);
                var reply = await response.Content.ReadAsByteArrayAsync();
                var replyHeaders = response.Headers.Concat(response.Content.Headers).Where(h => h.Key != "Content-Length" && h.Key != "Transfer-Encoding")
                    .Select(h => h.Key + ": " + string.Join(", ", h.Value));
                Write(stream, (int)response.StatusCode + " " + response.ReasonPhrase, replyHeaders, reply);
            }
        }

        internal static string ReadHead(Stream stream)
        {
            var head = new List<byte>();
            while (head.Count < 4 || head[head.Count - 4] != '\r' || head[head.Count - 3] != '\n' || head[head.Count - 2] != '\r' || head[head.Count - 1] != '\n')
            {
                int b = stream.ReadByte();
                if (b < 0)
                    return null;
                head.Add((byte)b);
            }
            return Encoding.ASCII.GetString(head.ToArray(), 0, head.Count - 4);
        }

        internal static void Write(Stream stream, string status, IEnumerable<string> headers, byte[] body)
        {
            var head = "HTTP/1.1 " + status + "\r\n" + string.Concat(headers.Select(h => h + "\r\n"))
                + "Content-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
            stream.Write(Encoding.ASCII.GetBytes(head));
            stream.Write(body);
        }

        public void Dispose()
        {
            _listener.Stop();
            _forward.Dispose();
        }
    }
}
