using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace MiviNor.Tests
{
    /// <summary>
    /// The Android app as a person meets it: the built AndroidHost runs it against the web services stand-in
    /// (on a free 127.0.0.1 port, in this process) and carries out piped commands.
    /// </summary>
    public sealed class Host : IDisposable
    {
        private static readonly string Repo = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
        public MiviNorServer.StandInServer Server { get; }
        private readonly string _home = Directory.CreateTempSubdirectory("mivinor-host").FullName;
        /// <summary>The device's HOME, where the app keeps its settings and the files it saves.</summary>
        public string Home => _home;
        /// <summary>The device's proxy (its http_proxy setting) for the runs after it is set; none by default.</summary>
        public string Proxy { get; set; }

        public Host()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new MiviNorServer.StandInServer(port);
            Server.Start();
        }

        /// <summary>Starts the app, types the commands, quits, and returns what the screens showed.</summary>
        public string Run(params string[] commands)
        {
            var start = new ProcessStartInfo("dotnet", Path.Combine(Repo, "build/AndroidHost/bin/Debug/net10.0/AndroidHost.dll"))
            {
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            };
            start.Environment["MIVINOR_SERVER_URI"] = Server.BaseUri + "WebServices";
            start.Environment["ANDROID_RESOURCES_DIR"] = Path.Combine(Repo, "src/MiviNor.UI.Droid/Resources");
            start.Environment["HOME"] = _home;
            // The device reaches the custom tool configurator's host names on this machine and trusts its certificate.
            start.Environment["MIVINOR_WEB_HOSTS"] = Server.Configurator.Hosts;
            start.Environment["SSL_CERT_FILE"] = Server.Configurator.CertificateFile;
            if (Proxy != null)
                start.Environment["http_proxy"] = Proxy;
            using var host = Process.Start(start);
            host.ErrorDataReceived += (s, e) => { };
            host.BeginErrorReadLine();
            var output = host.StandardOutput.ReadToEndAsync();
            host.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
            host.StandardInput.Close();
            if (!host.WaitForExit(600000)) host.Kill(true);
            return output.Result;
        }

        /// <summary>The licence agreement the app asks for at its first start: three pages (the app's and each brand's).</summary>
        public static readonly string[] AcceptLicence = { "wait 3", "tap nextButton", "tap nextButton", "check checkBox", "tap okButton", "wait 3" };

        public static readonly string[] SignUp = AcceptLicence.Concat(new[]
        {
            "tap android:button_3", "wait 3", "type edit_firstName Ada", "type edit_lastName Lovelace",
            "type edit_yourEmail ada@example.com", "type edit_retypeEmail ada@example.com", "type edit_password secret1",
            "type edit_retypePassword secret1", "choose spinner_countryValue 0", "tap android:button_1", "wait 3"
        }).ToArray();

        /// <summary>
        /// Signs Ada up in one run; the test's own call then grants her a subscription (the stand-in sells none),
        /// and the next run signs her in, chooses the first brand and carries out the commands.
        /// </summary>
        public string SignedIn(params string[] commands)
        {
            Run(SignUp);
            Server.State.GrantSubscription("ada@example.com");
            return Run(new[] { "wait 3", "type edit_email ada@example.com", "type edit_password secret1", "tap android:button_1",
                "wait 5", "choose PartnersGrid 0", "wait 5" }.Concat(commands).ToArray());
        }

        /// <summary>An image file (PNG, width x height, a colour gradient) in the device's HOME, for the person to pick in a gallery.</summary>
        public string Picture(string name, int width, int height)
        {
            static byte[] Chunk(string type, byte[] data)
            {
                var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
                uint crc = 0xffffffff;
                foreach (var b in body)
                {
                    crc ^= b;
                    for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
                }
                return BigEndian(data.Length).Concat(body).Concat(BigEndian((int)~crc)).ToArray();
            }
            static byte[] BigEndian(int value) => new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
            using var pixels = new MemoryStream();
            using (var z = new System.IO.Compression.ZLibStream(pixels, System.IO.Compression.CompressionLevel.Optimal, true))
                for (int y = 0; y < height; y++)
                    z.Write(new byte[] { 0 }.Concat(Enumerable.Range(0, width).SelectMany(x => new[] { (byte)(x * 4), (byte)(y * 5), (byte)128 })).ToArray());
            var path = Path.Combine(_home, name);
            File.WriteAllBytes(path, new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }.Concat(Chunk("IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray()))
                .Concat(Chunk("IDAT", pixels.ToArray())).Concat(Chunk("IEND", new byte[0])).ToArray());
            return path;
        }

        /// <summary>What the screens showed for the nth (from 0) command of that text, up to the next command.</summary>
        public static string Shown(string screens, string command, int nth = 0)
        {
            var at = -1;
            for (var i = 0; i <= nth; i++)
                at = screens.IndexOf("> " + command + "\n", at + 1, StringComparison.Ordinal);
            Assert.True(at >= 0, command);
            var next = screens.IndexOf("\n> ", at + 1, StringComparison.Ordinal);
            return next < 0 ? screens.Substring(at) : screens.Substring(at, next - at);
        }

        public void Dispose()
        {
            Server.Dispose();
            Directory.Delete(_home, true);
        }
    }

    /// <summary>A test that drives the app through a <see cref="Host"/> of its own and touches no client state of this process.</summary>
    public sealed class HostFactAttribute : FactAttribute
    {
    }

    /// <summary>The test classes' collections (see AssemblyInfo.cs): one for all, and one for each class of host tests.</summary>
    public sealed class TestCollections : IXunitTestCollectionFactory
    {
        private readonly ITestAssembly _assembly;
        private readonly ITestCollection _shared;
        private readonly System.Collections.Concurrent.ConcurrentDictionary<string, ITestCollection> _hosts = new();

        public TestCollections(ITestAssembly testAssembly, IMessageSink diagnosticMessageSink)
        {
            _assembly = testAssembly;
            _shared = new TestCollection(testAssembly, null, "MiviNor.Tests", Guid.Empty);
        }

        public string DisplayName => "one collection, and one for each class of host tests";

        public ITestCollection Get(ITypeInfo testClass) =>
            testClass.GetMethods(false).Any(m => m.GetCustomAttributes(typeof(HostFactAttribute)).Any())
                ? _hosts.GetOrAdd(testClass.Name, name => new TestCollection(_assembly, null, name,
                    new Guid(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(name)))))
                : _shared;
    }

    [Collection("WebServices")]
    public class HostStartTests
    {
        [HostFact]
        public void AppAsksForTheLicenceThenOffersSignInAndSignUpThroughTheHost()
        {
            using var host = new Host();
            var start = host.Run(new[] { "wait 3", "tap okButton" }.Concat(Host.AcceptLicence).Concat(new[] { "tap android:button_3", "wait 3" }).ToArray());
            Assert.Contains("== MainActivity", start);
            var beforeAccepting = start.Substring(0, start.IndexOf("> check checkBox"));
            Assert.Contains("-- dialog AlertDialog \"Disclaimer\"", beforeAccepting);
            Assert.Contains("'okButton' is disabled", beforeAccepting);
            Assert.DoesNotContain("\"Sign in\"", beforeAccepting);
            Assert.Contains("-- dialog AlertDialog \"Sign in\"", start);
            Assert.Contains("-- dialog AlertDialog \"Create a new account\"", start);
            Assert.Contains("[spinner_countryValue] MvxSpinner (3 items)", start);
        }

        [HostFact]
        public void UnsubscribedUserIsNotLetIn()
        {
            using var host = new Host();
            host.Run(Host.SignUp);
            var screens = host.Run("wait 3", "type edit_email ada@example.com", "type edit_password secret1", "tap android:button_1", "wait 5");
            Assert.DoesNotContain("Welcome Ada Lovelace", screens);
            Assert.DoesNotContain("\"Welcome\"", screens);
        }
    }
}
