// Stand-in of the outside web configurator of custom tools (the pages the app's custom tool window posts its request to),
// for running and testing the client on this machine: HTTPS on 127.0.0.1 with a self-signed certificate of its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace MiviNorServer
{
    /// <summary>
    /// The request's form (its VAL- blocks: characteristic and value) opens a page with one input per characteristic;
    /// its button checks each value against the characteristic's allowed values and either shows the page again with
    /// what is wrong, or answers the configuration as hidden inputs in a form that goes to the request's hook URL
    /// (structure.hookurl). The certificate is issued by and to devserver.example for the configurator's host names;
    /// a device that is to trust it takes CertificateFile into its trust store (SSL_CERT_FILE).
    /// </summary>
    public class ConfiguratorStandIn : IDisposable
    {
        /// <summary>The characteristics the configurator knows, with their allowed values.</summary>
        private static readonly Dictionary<string, string[]> Characteristics = new Dictionary<string, string[]>
        {
            ["CS_MATL_CREATE"] = new[] { "Y", "N" }, ["CS_PROPOSAL_DWG"] = new[] { "Y", "N" }, ["CS_WORKFLOW_REQ"] = new[] { "Y", "N" }, ["XX_JALDETIA"] = new[] { "X" }
        };
        private static readonly string[] HostNames = { "config-prod.example", "config-qa.example", "devserver.example" };

        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly X509Certificate2 _certificate;

        /// <summary>The certificate (PEM) the configurator serves.</summary>
        public string CertificateFile { get; } = Path.Combine(Directory.CreateTempSubdirectory("mivinor-configurator").FullName, "configurator.pem");
        /// <summary>"name=127.0.0.1:port;..." for each host name the app posts to (the device's MIVINOR_WEB_HOSTS).</summary>
        public string Hosts => string.Join(";", HostNames.Select(h => h + "=127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port));

        public ConfiguratorStandIn()
        {
            using var key = RSA.Create(2048);
            var request = new CertificateRequest("CN=devserver.example", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var names = new SubjectAlternativeNameBuilder();
            foreach (var host in HostNames)
                names.AddDnsName(host);
            request.CertificateExtensions.Add(names.Build());
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
            _certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
            File.WriteAllText(CertificateFile, _certificate.ExportCertificatePem());
        }

        public void Start()
        {
            _listener.Start();
            ProxyStandIn.Accept(_listener, Serve);
        }

        private async Task Serve(TcpClient client)
        {
            using (client)
            using (var stream = new SslStream(client.GetStream()))
            {
                try { await stream.AuthenticateAsServerAsync(_certificate); }
                catch (Exception) { return; }
                var head = ProxyStandIn.ReadHead(stream);
                if (head == null)
                    return;
                var length = head.Split("\r\n").Where(l => l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)).Select(l => int.Parse(l.Substring(15).Trim())).FirstOrDefault();
                var body = new byte[length];
                for (int read = 0; read < length;)
                    read += stream.Read(body, read, length - read);
                var form = HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body));
                var path = head.Split(' ')[1].Split('?')[0];
                var page = path.EndsWith("/startISAConfigAction.do") ? Start(form) : path.EndsWith("/configure.do") ? Configure(form) : null;
                ProxyStandIn.Write(stream, page == null ? "404 Not Found" : "200 OK", new[] { "Content-Type: text/html; charset=utf-8" },
                    Encoding.UTF8.GetBytes(page ?? "<html><body><p>There is no page " + WebUtility.HtmlEncode(path) + ".</p></body></html>"));
            }
        }

        /// <summary>The request's characteristics (VAL-CHARC[n], VAL-VALUE[n]) in the configuration page.</summary>
        private static string Start(System.Collections.Specialized.NameValueCollection form)
        {
            var values = Enumerable.Range(1, 99).TakeWhile(n => form["VAL-CHARC[" + n + "]"] != null)
                .Select(n => (form["VAL-CHARC[" + n + "]"], form["VAL-VALUE[" + n + "]"] ?? "")).ToList();
            return Page(form["kbName"], form["structure.hookurl"], values, new List<string>());
        }

        /// <summary>Checks the configured values; the result goes to the hook URL, or the page shows what is wrong.</summary>
        private static string Configure(System.Collections.Specialized.NameValueCollection form)
        {
            var values = form.AllKeys.Where(k => k.StartsWith("CHARC-")).Select(k => (k.Substring(6), (form[k] ?? "").Trim())).ToList();
            var errors = values.Select(v => !Characteristics.TryGetValue(v.Item1, out var allowed) ? v.Item1 + " is not a characteristic of " + form["kbName"] + "."
                    : v.Item2 == "" ? v.Item1 + " needs a value." : !allowed.Contains(v.Item2) ? v.Item1 + ": " + v.Item2 + " is not one of " + string.Join(", ", allowed) + "." : null)
                .Where(e => e != null).ToList();
            if (errors.Any())
                return Page(form["kbName"], form["structure.hookurl"], values, errors);
            var result = new List<(string, string)> { ("CFG-KBNAME[1]", form["kbName"]), ("CFG-CONSISTENT[1]", "T"), ("CFG-COMPLETE[1]", "T") };
            result.AddRange(values.SelectMany((v, i) => new[] { ("VAL-CHARC[" + (i + 1) + "]", v.Item1), ("VAL-VALUE[" + (i + 1) + "]", v.Item2) }));
            return "<html><head><title>Configuration complete</title></head><body><p>" + WebUtility.HtmlEncode(form["kbName"]) + " is configured.</p>"
                + "<form method=\"post\" action=\"" + WebUtility.HtmlEncode(form["structure.hookurl"]) + "\">"
                + string.Concat(result.Select(r => "<input type=\"hidden\" name=\"" + WebUtility.HtmlEncode(r.Item1) + "\" value=\"" + WebUtility.HtmlEncode(r.Item2) + "\">"))
                + "<input type=\"submit\" value=\"Transfer\"></form></body></html>";
        }

        private static string Page(string kbName, string hookUrl, List<(string, string)> values, List<string> errors) =>
            "<html><head><title>Configure " + WebUtility.HtmlEncode(kbName) + "</title></head><body><h1>Configure " + WebUtility.HtmlEncode(kbName) + "</h1>"
            + string.Concat(errors.Select(e => "<p>" + WebUtility.HtmlEncode(e) + "</p>"))
            + "<form method=\"post\" action=\"configure.do\"><input type=\"hidden\" name=\"kbName\" value=\"" + WebUtility.HtmlEncode(kbName) + "\">"
            + "<input type=\"hidden\" name=\"structure.hookurl\" value=\"" + WebUtility.HtmlEncode(hookUrl) + "\">"
            + string.Concat(values.Select(v => "<label>" + WebUtility.HtmlEncode(v.Item1) + "</label><input type=\"text\" name=\"CHARC-" + WebUtility.HtmlEncode(v.Item1) + "\" value=\"" + WebUtility.HtmlEncode(v.Item2) + "\">"))
            + "<input type=\"submit\" value=\"Done\"></form></body></html>";

        public void Dispose()
        {
            _listener.Stop();
            Directory.Delete(Path.GetDirectoryName(CertificateFile), true);
        }
    }
}
